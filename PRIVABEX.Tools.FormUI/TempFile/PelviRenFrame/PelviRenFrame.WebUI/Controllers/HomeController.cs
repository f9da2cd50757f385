/*
 * Serves the start page by rendering the Index view that matches the action name.
 */
using System.Web.Mvc;

namespace PelviRenFrame.WebUI.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
