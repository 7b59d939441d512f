/*
 * Registers the Tools area with one route: Tools/Export/Run/3 maps to controller Export, action
 * Run, id 3. The controller segment is required, action defaults to Index, and id may be left out.
 */
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Tools
{
    public class ToolsAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Tools";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Tools_default",
                "Tools/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
