/*
 * Runs once at application start. It registers routes, filters and the database initializer, in an
 * order that sets which route matches first.
 */
using System.Data.Entity;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using BelriTra.Core.Filters;

namespace BelriTra.Web
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // Area routes go in before the Default route. Otherwise a URL such as Exp/Home/Index
            // would match Default, with Exp taken as the controller.
            AreaRegistration.RegisterAllAreas();

            GlobalConfiguration.Configure(config =>
            {
                config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional });
                config.Filters.Add(new ValidationActionFilter());
            });

            GlobalFilters.Filters.Add(new NewHandleErrorAttribute());

            // Requests for .axd handlers bypass MVC routing.
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new[] { "BelriTra.Web.Controllers" });

            Database.SetInitializer(new IPServiceInitializer());
        }
    }
}
