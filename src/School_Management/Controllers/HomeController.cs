/*
 * On GET, shows the sign-in form. On POST, it looks for an Admin row whose username and password
 * both match; with no match it shows the form again with an error, otherwise it stores that Admin
 * in Session["User"] and redirects to Admin_Page on AdminController.
 */
using Management_Entity.Models;
using System.Linq;
using System.Web.Mvc;

namespace School_Management.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Index(string Username, string password)
        {
            Admin user = new StudentsEntities17().Admins.FirstOrDefault(x => x.Username == Username && x.password == password);
            if (user == null)
            {
                ViewBag.Message = "Wrong user name or password";
                return View();
            }
            Session["User"] = user;
            return RedirectToAction("Admin_Page", "Admin");
        }
    }
}
