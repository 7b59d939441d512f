/*
 * Registers the Screen area with a route that puts id before action.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Screen
{
    public class ScreenAreaRegistration : AreaRegistration
    {
        public override string AreaName
        {
            get
            {
                return "Screen";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // For example, Screen/Report/5/Edit calls ReportController.Edit with id 5.
            // Screen/Report/Edit binds Edit as the id and runs Index.
            context.MapRoute("Screen_default", "Screen/{controller}/{id}/{action}", new { action = "Index", id = UrlParameter.Optional });
        }
    }
}
