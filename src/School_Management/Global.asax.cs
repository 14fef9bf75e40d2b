/*
 * At startup, maps the default {controller}/{action}/{id} route, which starts at Home/Index, and
 * installs a resolver that builds AdminController with a new StudentData. Every other type
 * resolves to null, so MVC falls back to creating it itself.
 */
using Management_Entity.Models;
using School_Management.Controllers;
using System.Web.Mvc;
using System.Web.Routing;

namespace School_Management
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
            DependencyResolver.SetResolver(t => t == typeof(AdminController) ? new AdminController(new StudentData()) : null,
                t => new object[0]);
        }
    }
}
