/*
 * Renders the site's main pages on top of ApplicationController, which has already set scx and
 * ViewBag.Action before any action runs. Index renders whatever view path Initialize chose, with
 * scx as the model. ScreenNotRegistered, ScreenNotActivated and ScreenContext pass scx to their
 * own views. The controller owns a UnitOfWorkAccount for member data and releases it in Dispose.
 */
#region Using
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using BelriTra.Core.Account;
using BelriTra.Core.Repository;
using BelriTra.Core.WS;
using BelriTra.Core.Filters;
using BelriTra.Core.Extensions;

using BelriTra.Core.Screen;
#endregion

namespace BelriTra.Web.Controllers
{
    /// <summary>
    /// HomeController class generates the views that will be rendered as WebPage views
    /// The id coming in the request identifies the user
    /// the application set a ScreenData as default to include all views user might need  to
    /// interact with the system.
    /// </summary>
    [LogFilterAttribute]
    public class HomeController : ApplicationController
    {
        /// <summary>
        /// One unit of work is created per controller instance and is released in Dispose.
        /// </summary>
        private UnitOfWorkAccount unit = new UnitOfWorkAccount();

        public ActionResult Index(string id)
        {
            var mbrs = unit.MemberRepository.Get();

            ViewBag.Message = "Modify this template to jump-start your ASP.NET MVC application.";

            string ss = @"hellow world           /* this is coment */ another     line /*comment again      */ end";
            string nn = ss.Minify();

            string li = AppDomain.CurrentDomain.BaseDirectory + @"App\App1\App_data\DataStore\ca\Screen\p\peterpan";
            var lf = li.GetFiles( "ctx.screen.peterpan.txt", false, true);

            if (lf.Count() > 0)
            {
                nn = lf[0];                            
            }

            string tt = WebStringExtensions.GetDomain();

            string tt2 = "http://www.testsite.example".DomainLocation() + ", DDD";

            // ViewBag.Action is dynamic, so this overload is chosen at run time. For id "alice"
            // with a valid screen the path is /Views/Home/Start.cshtml, so that view is rendered
            // instead of Index.cshtml.
            return View(ViewBag.Action, scx);
        }

        /// <summary>
        /// Renders the Start view with no model; scx reaches it only through Index.
        /// </summary>
        public ActionResult Start(string id)
        {
            return View();
        }

        public ActionResult ScreenNotRegistered(string id)
        {
            return View("ScreenNotRegistered", scx);
        }

        public ActionResult ScreenNotActivated(string id)
        {
            return View("ScreenNotActivated" ,scx);
        }

        public ActionResult About()
        {
            ViewBag.Message = "Your quintessential app description page.";

            return View();
        }

        public ActionResult Contact()
        {
            ViewBag.Message = "Your quintessential contact page.";

            return View();
        }

        public ActionResult ScreenContext()
        {
            return PartialView(scx);
        }

        /// <summary>
        /// The header partial is cached for 7200 seconds (two hours), so changes to it appear only
        /// after the entry expires.
        /// </summary>
        [OutputCache(Duration = 7200)]
        public ActionResult SiteHeader()
        {
            return PartialView();
        }

        protected override void Dispose(bool disposing)
        {
            // The unit of work is released before the base controller is disposed.
            unit.Dispose();
            base.Dispose(disposing);
        }
    }
}
