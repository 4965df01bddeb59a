/*
 * Serves three pages, each putting a message in ViewBag and returning the view matching the action
 * name.
 */
using System;
using System.Web.Mvc;
using System.Net.Mail;
using System.Net.Mime;
namespace MvcWriter.Controllers
{
    /// <summary>
    /// No action reads input or storage; output depends only on the view.
    /// </summary>
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            ViewBag.Message = "Modify this template to jump-start your ASP.NET MVC application.";

            return View();
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your app description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }
    }
}
