/*
 * Serves the pages of the WAPI area with no model. Index renders a full view, while BlogPosts,
 * BlogPost and TagCloud render partial views, which are meant to be embedded in another page.
 */
#region Using
using System;
using System.Data.Entity;
using System.Web.Mvc;

using BelriTra.Core.Account;
using BelriTra.Core.Repository;
using BelriTra.Core.Screen;

#endregion

namespace BelriTra.Web.Areas.WAPI.Controllers
{
    public class PageController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult BlogPosts()
        {
            return PartialView();
        }

        public ActionResult BlogPost(string id)
        {
            return PartialView();
        }

        public ActionResult TagCloud(string id)
        {
            return PartialView();
        }
    }
}
