/*
 * Registers a single route that maps /controller/action URLs, falling back to Home and Index when
 * segments are missing.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace PelviRenFrame.WebUI
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.MapRoute("Default", "{controller}/{action}", new { controller = "Home", action = "Index" });
        }
    }
}
