/*
 * xUnit tests that drive the running site over HTTP as an admin, seeding rows with the sqlite3
 * tool where needed. They check the sign-in guard, adding and listing students and teachers,
 * payments by month, and attendance lists. Each test signs in on its own client, whose cookies
 * carry the session between requests. Names built from Run keep rows left by earlier runs from
 * matching the asserted rows.
 */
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
    /// <summary>
    /// Static, so every test in one run shares this prefix: "t" followed by the current tick count
    /// in hex.
    /// </summary>
    static readonly string Run = "t" + DateTime.Now.Ticks.ToString("x");
    /// <summary>
    /// A day from 2000-01-01 up to 29999 days later; Date(0) is this day and Date(1) is the next.
    /// </summary>
    static readonly DateTime Day = new DateTime(2000, 1, 1).AddDays(new Random().Next(30000));
    /// <summary>
    /// xUnit builds a new instance per test, so each test has its own client and must sign in
    /// itself; the cookie container keeps the session cookie between that test's requests.
    /// </summary>
    readonly HttpClient site = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    Task<string> Get(string path) => site.GetStringAsync(path);

    /// <summary>
    /// Takes alternating names and values, e.g. ("Month", "3") posts Month=3; an odd count throws,
    /// and a repeated name keeps its last value. It returns the body whatever the status, while Get
    /// throws on an error status.
    /// </summary>
    async Task<string> Post(string path, params string[] pairs)
    {
        var form = new Dictionary<string, string>();
        for (int i = 0; i < pairs.Length; i += 2)
            form[pairs[i]] = pairs[i + 1];
        return await (await site.PostAsync(path, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
    }

    Task<string> SignIn(string password = "ADMIN_PASSWORD") => Post("Home/Index", "Username", "Galdaren", "password", password);

    /// <summary>
    /// Row("a", "b") gives &lt;tr&gt;&lt;td&gt;a&lt;/td&gt;&lt;td&gt;b&lt;/td&gt; with no closing
    /// &lt;/tr&gt;, so a row with more cells still matches.
    /// </summary>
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

    [Fact]
    public async Task StudentsAreAddedListedAndChecked()
    {
        await SignIn();
        foreach (var name in new[] { Run + "a", Run + "b" })
            await Post("Admin/Add_Std", "Username", name, "F_name", "Ann", "L_name", "Lee", "Password", "pw", "CPassword", "pw", "Class", "5");
        var all = await Get("Admin/All_Students");
        Assert.Contains(Row(Run + "a", "Ann", "Lee", "5"), all);
        Assert.Contains(Row(Run + "b", "Ann", "Lee", "5"), all);
        Assert.Equal("true", await Get("Admin/CheckUserName?Username=" + Run + "a"));
        Assert.Equal("false", await Get("Admin/CheckUserName?Username=" + Run + "c"));
    }

    [Fact]
    public async Task StudentWithAnotherConfirmPasswordIsNotStored()
    {
        await SignIn();
        Assert.Contains("Validation failed", await Post("Admin/Add_Std", "Username", Run + "x", "F_name", "Ann", "L_name", "Lee",
            "Password", "pw", "CPassword", "other", "Class", "5"));
        Assert.Equal("false", await Get("Admin/CheckUserName?Username=" + Run + "x"));
    }

    [Fact]
    public async Task TeachersAreAddedListedAndChecked()
    {
        await SignIn();
        foreach (var name in new[] { Run + "a", Run + "b" })
            await Post("Admin/Add_Teacher", "username", name, "fname", "Tom", "lname", "Hu", "teacherpass", "pw");
        var all = await Get("Admin/All_Teachers");
        Assert.Contains(Row(Run + "a", "Tom", "Hu"), all);
        Assert.Contains(Row(Run + "b", "Tom", "Hu"), all);
        Assert.Equal("true", await Get("Admin/CheckUserName_T?Student_Username=" + Run + "a"));
        Assert.Equal("false", await Get("Admin/CheckUserName_T?Student_Username=" + Run + "c"));
    }

    [Theory]
    [InlineData("Students", "Add_Fee", "View_Fee", "View_All_Std")]
    [InlineData("Teachers", "Save_Salary", "Salary_View", "View_All_Salaries")]
    public async Task PaymentsComeBackByMonthAndAll(string table, string save, string month, string all)
    {
        // Puts a Students or Teachers row holding only the run's username in place, bound through
        // sqlite3's .param, before payments are saved for it.
        Sql($".param set @u {Run}\nINSERT INTO {table}(Username) VALUES(@u);\n");
        await SignIn();
        await Post("Admin/" + save, "Username", Run, "rb", "Paid", "datepicker", "2026-03-05");
        await Post("Admin/" + save, "Username", Run, "rb", "Unpaid", "datepicker", "2026-04-05");
        var march = await Post("Admin/" + month, "Username", Run, "Month", "3");
        Assert.Contains(Row("2026-03-05", "Paid"), march);
        Assert.DoesNotContain("2026-04-05", march);
        var every = await Get("Admin/" + all);
        Assert.Contains(Row(Run, "2026-03-05", "Paid"), every);
        Assert.Contains(Row(Run, "2026-04-05", "Unpaid"), every);
    }

    [Theory]
    [InlineData("Attendences", "View_Attendence")]
    [InlineData("T_Attendence", "View_TAttendence")]
    public async Task AttendanceShowsRowsOfThatDateOrUser(string table, string action)
    {
        foreach (var (user, day) in new[] { ("a", 0), ("b", 0), ("a", 1), ("b", 1) })
            Sql($".param set @u {Run + user}\n.param set @d '{Date(day)} 00:00:00'\nINSERT INTO {table} VALUES(NULL, @u, 'P', @d);\n");
        await SignIn();
        var page = await Post("Admin/" + action, "Username", Run + "a", "datepicker", Date(0));
        Assert.Contains(Row(Run + "a", Date(0), "P"), page);
        Assert.Contains(Row(Run + "b", Date(0), "P"), page);
        Assert.Contains(Row(Run + "a", Date(1), "P"), page);
        // Asking for user a on Date(0) gives both users' Date(0) rows and a's Date(1) row, but not
        // b's Date(1) row, so a row shows when either its date or its user matches.
        Assert.DoesNotContain(Row(Run + "b", Date(1)), page);
    }

    static void Sql(string script)
    {
        // Runs sqlite3 on the file named by SCHOOL_DB, closes standard input after the script so
        // sqlite3 finishes, and fails the test unless it exits with 0.
        var sqlite = Process.Start(new ProcessStartInfo("sqlite3", Environment.GetEnvironmentVariable("SCHOOL_DB")) { RedirectStandardInput = true });
        sqlite.StandardInput.Write(script);
        sqlite.StandardInput.Close();
        sqlite.WaitForExit();
        Assert.Equal(0, sqlite.ExitCode);
    }
}
