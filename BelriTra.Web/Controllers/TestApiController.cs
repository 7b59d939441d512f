/*
 * Web API controller with fixed responses. Both Get overloads return constant strings whatever the
 * input, while Post, Put and Delete have empty bodies.
 */
#region Using
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using BelriTra.Core.Filters;
using BelriTra.Core.Account;
using BelriTra.Core.Repository;
#endregion

namespace BelriTra.Web.Controllers
{
    public class TestApiController : ApiController
    {
        public IEnumerable<string> Get()
        {
            return new string[] { "value1", "value2" };
        }

        /// <summary>
        /// Returns "value" for any id.
        /// </summary>
        public string Get(int id)
        {
            return "value";
        }

        public void Post(string value)
        {
        }

        public void Put(int id, string value)
        {
        }

        public void Delete(int id)
        {
        }
    }
}
