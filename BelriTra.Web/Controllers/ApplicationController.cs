/*
 * Base controller that, while each request is initialised, resolves a screen context through a
 * cache. It uses the route id, or the configured default user name when there is no id. It exposes
 * the context in the public scx field and sets ViewBag.Id and ViewBag.Action, the view path that
 * derived controllers render. Derived actions rely on Initialize having run first.
 */
#region Using
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

using BelriTra.Core.Account;
using BelriTra.Core.Helpers;
using BelriTra.Core.Repository;
using BelriTra.Core.Screen;
#endregion

namespace BelriTra.Web.Controllers
{
    public abstract class ApplicationController : Controller
    {
        public ScreenContext scx;
        private InMemoryCache cache;

        private string defaultUserName;

        protected override void Initialize(RequestContext ctx)
        {
            base.Initialize(ctx);

            cache = new InMemoryCache();

            defaultUserName = ConfigurationManager.AppSettings["DefaultApplicationUserName"];

            string userKey = System.Web.HttpContext.Current.User.Identity.Name;

            string id = (string)ctx.RouteData.Values["id"];

            if (!String.IsNullOrEmpty(id))
            {
                // For id "Alice" the cache key is "alice.screen.ctx".
                scx = cache.Get<ScreenContext>(id.ToLower() + ".screen.ctx", () => ScreenHelper.GetScreenContext(id));
                                
                ViewBag.Id = id;

                // These checks run in order and a later match overwrites ViewBag.Action. If both
                // flags are true the not-activated view wins, and if neither is true the
                // not-registered view is used, so Action is always set.
                if (scx.IsValid)
                {
                    ViewBag.Action = "/Views/Home/Start.cshtml";
                }

                if (scx.IsMemberNotActivated)
                {
                    ViewBag.Action = "/Views/Home/ScreenNotActivated.cshtml";
                }

                if (!scx.IsMemberNotActivated && !scx.IsValid)
                {
                    ViewBag.Action = "/Views/Home/ScreenNotRegistered.cshtml";

                    return;
                }
            }
            else
            {
                // The DefaultApplicationUserName app setting must exist, because ToLower is called
                // on it.
                scx = cache.Get<ScreenContext>(String.Format("{0}.screen.ctx", defaultUserName.ToLower()) , () => ScreenHelper.GetScreenContext(defaultUserName));

                ViewBag.Id = defaultUserName;

                ViewBag.Action = "/Views/Home/Index.cshtml";
            }
        }
    }
}
