/*
 * Sends requests through the site fixture to the TestApi routes. GET returns JSON, while POST, PUT
 * and DELETE answer 204. A route id that can't bind to an int comes back as 400 with the model
 * errors as a JSON object keyed by parameter name.
 */
using System.Net;
using System.Net.Http;
using Xunit;

namespace BelriTra.Tests.Site
{
    /// <summary>
    /// xUnit runs classes of the same named collection one after another, not in parallel.
    /// </summary>
    [Collection("Site")]
    public class ApiTests
    {
        private readonly SiteFixture site;

        public ApiTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void TestApiVerbs()
        {
            Assert.Equal("[\"value1\",\"value2\"]", site.Get("/api/TestApi"));
            Assert.Equal("\"value\"", site.Get("/api/TestApi/5"));
            // The value goes in the query string, and the empty StringContent only supplies a
            // request body.
            Assert.Equal(HttpStatusCode.NoContent, site.Client.PostAsync("/api/TestApi?value=a", new StringContent("")).Result.StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, site.Client.PutAsync("/api/TestApi/5?value=b", new StringContent("")).Result.StatusCode);
            Assert.Equal(HttpStatusCode.NoContent, site.Client.DeleteAsync("/api/TestApi/5").Result.StatusCode);
        }

        [Fact]
        public void InvalidModelGetsItsErrorsAsJson()
        {
            var response = site.Client.PutAsync("/api/TestApi/five?value=b", new StringContent("")).Result;

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Equal("application/json", response.Content.Headers.ContentType.MediaType);
            // The expected JSON has a space after the colon, so the text is compared exactly, not
            // as parsed JSON.
            Assert.Equal("{\"id\": \"The value 'five' is not valid for Int32.\"}", response.Content.ReadAsStringAsync().Result);
        }
    }
}
