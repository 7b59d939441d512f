/*
 * Registers the Inet area under the name Inet, with one default route. That route maps
 * Inet/{controller}/{action}/{id}, defaulting the action to Index and leaving id optional, so the
 * controller must appear in the URL.
 */
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Inet
{
    public class InetAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Inet";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Inet_default",
                "Inet/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
