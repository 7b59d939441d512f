/*
 * Registers the Account area with one route: Account/Profile/Edit/5 maps to controller Profile,
 * action Edit, id 5. The controller segment is required, action defaults to Index, and id may be
 * left out.
 */
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Account
{
    public class AccountAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Account";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Account_default",
                "Account/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
