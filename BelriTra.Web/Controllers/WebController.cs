/*
 * Index renders its default view with no model; the values that ApplicationController put into
 * ViewBag are available to that view.
 */
#region Using
using System;
using System.Data.Entity;
using System.Web.Mvc;
using BelriTra.Core.Account;
using BelriTra.Core.WS;
using BelriTra.Core.Screen;
using BelriTra.Core.Repository;
using BelriTra.Core.Extensions;
#endregion

namespace BelriTra.Web.Controllers
{
    public class WebController : ApplicationController
    {
        public ActionResult Index(string id)
        {
            return View();
        }
    }
}
