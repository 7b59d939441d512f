/*
 * Serves the Tools area's web utility pages (index, HTML encoder and browser), each as its default
 * view without a model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Tools.Controllers
{
    public class WebController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

		public ActionResult HtmlEncoder()
		{
			return View();
		}

		public ActionResult Browser(){
			return View();
		}
    }
}
