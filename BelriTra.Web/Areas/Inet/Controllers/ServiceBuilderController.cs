/*
 * Serves the service builder page of the Inet area; Index, the only action, returns its default
 * view with no model.
 */
#region Using
using System;
using System.Data.Entity;

using System.Web.Mvc;

using BelriTra.Core.Account;
using BelriTra.Core.Repository;

using BelriTra.Core.Screen;
using BelriTra.Core.Helpers;
using BelriTra.Core.Extensions;

#endregion

namespace BelriTra.Web.Areas.Inet.Controllers
{
    public class ServiceBuilderController : Controller
    {

        public ActionResult Index()
        {
            return View();
        }

    }
}
