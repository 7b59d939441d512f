/*
 * Serves the Dashboard area's MyAccount page as its default view without a model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Dashboard.Controllers
{
    public class MyAccountController : Controller
    {
        //
        // GET: /Dashboard/MyAccount/

        public ActionResult Index()
        {
            return View();
        }

    }
}
