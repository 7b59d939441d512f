/*
 * Serves demo pages in the Exp area. Every action except ShowDialogString returns the view of the
 * same name with no model. ShowDialogString returns plain text instead of a view, so a script can
 * load it directly into a dialog.
 */
#region Using
using System;
using System.Web.Mvc;

using BelriTra.Core.Account;
using BelriTra.Core.Repository;
using BelriTra.Core.Extensions;
using BelriTra.Core.Helpers;
using System.Data.Entity;

#endregion

namespace BelriTra.Web.Areas.Exp.Controllers
{
    public class jQueryController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult VerticalMenuSlide()
        {
            return View();
        }

        public ActionResult HorizontalMenuSlide()
        {
            return View();
        }

        public ActionResult PictureSlide()
        {
            return View();
        }

        public ActionResult VarParser()
        {
            return View();
        }

        public ActionResult HtmlEncoder()
        {
            return View();
        }

        public ActionResult Dialog()
        {
            return View();
        }

        public string ShowDialogString()
        {
            // Request["rnd"] looks the key up across the query string, form, cookies and server
            // variables, and the value is HTML-encoded before it is appended; rnd=0.42 gives
            // "...random number of 0.42".
            return "You hit the ShowDialogString with a random number of " + Server.HtmlEncode(Request["rnd"]);
        }
    }
}
