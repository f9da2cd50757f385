/*
 * At application start, adds the URL routes to the global route table before any request is
 * routed.
 */
using System.Web;
using System.Web.Routing;

namespace PelviRenFrame.WebUI
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
