using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

// Drives the site that ./run.sh test started on 127.0.0.1:8080; names and dates are new on each run.
public class AdminTests
{
    static readonly string Run = "t" + DateTime.Now.Ticks.ToString("x");
    static readonly DateTime Day = new DateTime(2000, 1, 1).AddDays(new Random().Next(30000));
    readonly HttpClient site = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    Task<string> Get(string path) => site.GetStringAsync(path);

    async Task<string> Post(string path, params string[] pairs)
    {
        var form = new Dictionary<string, string>();
        for (int i = 0; i < pairs.Length; i += 2)
            form[pairs[i]] = pairs[i + 1];
        return await (await site.PostAsync(path, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
    }

    Task<string> SignIn(string password = "ADMIN_PASSWORD") => Post("Home/Index", "Username", "Galdaren", "password", password);

    static string Row(params string[] cells) => "<tr><td>" + string.Join("</td><td>", cells) + "</td>";

    static string Date(int days) => Day.AddDays(days).ToString("yyyy-MM-dd");

    [Fact]
    public async Task AdminPagesSendVisitorsToSignIn()
    {
        Assert.Contains("name=\"password\"", await Get("Admin/Admin_Page"));
    }

    [Fact]
    public async Task SignInOpensTheAdminMenuAndAWrongPasswordDoesNot()
    {
        Assert.Contains("Wrong user name or password", await SignIn("wrong"));
        Assert.Contains("name=\"password\"", await Get("Admin/Student"));
        Assert.Contains("href=\"/Admin/Salary\"", await SignIn());
    }

    static void Sql(string script)
    {
        var sqlite = Process.Start(new ProcessStartInfo("sqlite3", Environment.GetEnvironmentVariable("SCHOOL_DB")) { RedirectStandardInput = true });
        sqlite.StandardInput.Write(script);
        sqlite.StandardInput.Close();
        sqlite.WaitForExit();
        Assert.Equal(0, sqlite.ExitCode);
    }
}
