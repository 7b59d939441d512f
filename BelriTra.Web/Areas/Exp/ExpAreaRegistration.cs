/*
 * Registers the Exp area under the name Exp, with one default route. That route maps
 * Exp/{controller}/{action}/{id}, defaulting the action to Index and leaving id optional, so the
 * controller must appear in the URL.
 */
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Exp
{
    public class ExpAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Exp";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Exp_default",
                "Exp/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
