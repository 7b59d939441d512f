/*
 * Stops a Web API action from running when model binding failed. It builds a JSON object holding
 * the first error message of each model-state key that has errors, and sets it as a UTF-8
 * application/json 400 Bad Request response. Setting actionContext.Response here ends the request
 * before the action runs.
 */
#region Using
using System.Json;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
#endregion

namespace BelriTra.Core.Filters
{
    public class ValidationActionFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            var modelState = actionContext.ModelState;

            if (!modelState.IsValid)
            {
                dynamic errors = new JsonObject();

                foreach (string key in modelState.Keys)
                {
                    var state = modelState[key];

                    if (state.Errors.Any())
                    {
                        // Only the first error per key is kept, and keys with no errors are left
                        // out; a key "Name" with two errors gives {"Name":"<first message>"}.
                        errors[key] = state.Errors.First().ErrorMessage;
                    }
                }

                actionContext.Response = new HttpResponseMessage(HttpStatusCode.BadRequest) { Content = new StringContent((string)errors.ToString(), System.Text.Encoding.UTF8, "application/json") };
            }

            return;
        }
    }
}
