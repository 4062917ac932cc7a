/*
 * Runs once when the application starts. It brings the database up to the latest migration, then
 * sets up Web API: the Basic authentication handler, an exception logger and two API routes. Last
 * it adds the default MVC route, which points to Home/Index.
 */
using System.Data.Entity;
using System.Web.Http;
using System.Web.Http.ExceptionHandling;
using System.Web.Mvc;
using System.Web.Routing;
using DrameNo.App_Start;
using DrameNo.Models;

namespace DrameNo
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<ApplicationDbContext, Migrations.Configuration>());
            // Initialize runs the migrate initializer now instead of on a context's first use, so
            // the schema is current before any request arrives.
            ApplicationDbContext.Create().Database.Initialize(false);
            GlobalConfiguration.Configure(config =>
            {
                config.MessageHandlers.Add(new BasicAuthenticationHandler());
                config.Services.Add(typeof(IExceptionLogger), new TraceExceptionLogger());
                // The \d* constraint lets only a numeric or empty id match here. For example,
                // "api/checkin/getlistcheckin" fails this route and falls through to ActionApi as
                // controller checkin, action getlistcheckin.
                config.Routes.MapHttpRoute("DefaultApi", "api/{controller}/{id}", new { id = RouteParameter.Optional }, new { id = @"\d*" });
                config.Routes.MapHttpRoute("ActionApi", "api/{controller}/{action}/{id}", new { id = RouteParameter.Optional });
            });
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}", new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
