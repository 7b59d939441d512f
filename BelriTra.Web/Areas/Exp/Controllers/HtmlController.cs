/*
 * Serves the Exp area's index and two CSS3 menu demo pages, each as its default view without a
 * model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Exp.Controllers
{
    public class HtmlController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Css3Menu1()
        {
            return View();
        }
        public ActionResult Css3Menu2()
        {
            return View();
        }
    }
}
