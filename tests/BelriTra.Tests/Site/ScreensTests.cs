/*
 * Tests the home page's screen lookup, theme CSS, visit logging and request limiting. The tests
 * run against the site and its two SQLite databases in App_Data. Screen and user rows are inserted
 * directly with Insert under random suffixes, so reruns and other tests don't collide, and pages
 * are then requested by name. GetAsBrowser sends a browser user agent for requests whose logging
 * or limiting matters, and the log files are read back through the fixture.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace BelriTra.Tests.Site
{
    [Collection("Site")]
    public class ScreensTests
    {
        // a browser: LogFilterAttribute logs a crawler's visits only once an hour
        private const string Browser = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36";

        private readonly SiteFixture site;

        public ScreensTests(SiteFixture site)
        {
            this.site = site;
        }

        private void Insert(string database, string sql, params object[] values)
        {
            // A new connection is opened to the named database file for each call, and the
            // connection and command are disposed after the single statement.
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(site.WebRoot, "App_Data", database)))
            using (var command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                // Values bind in order as @p0, @p1 and so on, so the SQL must use those names.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
                command.ExecuteNonQuery();
            }
        }

        private string GetAsBrowser(string url)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.UserAgent.ParseAdd(Browser);
            // The body is returned whatever the status, so a cut-off request shows up as an empty
            // string.
            var response = site.Client.SendAsync(request).Result;
            return response.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void HomeShowsTheDefaultScreenAndLogsTheVisit()
        {
            string home = GetAsBrowser("/");

            // With no name the home page shows the default "application" screen, which is marked
            // not valid.
            Assert.Contains("<h2>Home: application</h2>", home);
            Assert.Contains("<dt>Screen</dt><dd>application</dd>", home);
            Assert.Contains("<dt>Valid</dt><dd>False</dd>", home);
            // The visit should appear in the Access log as JSON naming the controller and action.
            Assert.Contains("\"Controller\":\"Home\",\"Action\":\"Index\"", site.Log("Access", "log"));
        }

        [Fact]
        public void AScreenByNameIsStartedNotActivatedOrNotRegistered()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Get("/Home/Index/nobody" + suffix);
            // An active screen row is stored under a fresh user id. A Users row with a different
            // name and no screen stands for a member who has not activated one.
            Insert("ScreenDb.sqlite", "INSERT INTO ScreenDatas (UserId, ScreenName, CountryCode, SiteName, IsActive, IsPriority) VALUES (@p0, @p1, 'ca', 'Screen Site', 1, 0)",
                Guid.NewGuid(), "screen" + suffix);
            Insert("DefaultConnection.sqlite", "INSERT INTO Users (UserId, ApplicationId, UserName, IsAnonymous, LastActivityDate) VALUES (@p0, @p1, @p2, 0, @p3)",
                Guid.NewGuid(), Guid.NewGuid(), "member" + suffix, DateTime.Now);

            // The screen is stored as "screen" but requested as "Screen", so the lookup must
            // ignore case while the heading shows the name as requested.
            string started = site.Get("/Home/Index/Screen" + suffix);
            string notActivated = site.Get("/Home/Index/member" + suffix);
            string notRegistered = site.Get("/Home/Index/nobody" + suffix);

            Assert.Contains("<h2>Start: Screen" + suffix + "</h2>", started);
            Assert.Contains("<dt>Country</dt><dd>ca</dd>", started);
            Assert.Contains("<dt>Site</dt><dd>Screen Site</dd>", started);
            Assert.Contains("<h2>Screen not activated: member" + suffix + "</h2>", notActivated);
            Assert.Contains("<dt>Member not activated</dt><dd>True</dd>", notActivated);
            Assert.Contains("<h2>Screen not registered: nobody" + suffix + "</h2>", notRegistered);
        }

        [Fact]
        public void HomeAndWebPages()
        {
            Assert.Contains("Your quintessential app description page.", site.Get("/Home/About"));
            Assert.Contains("Your quintessential contact page.", site.Get("/Home/Contact"));
            Assert.Contains("<h2>Start: application</h2>", site.Get("/Home/Start"));
            Assert.Contains("<h2>Screen not registered: application</h2>", site.Get("/Home/ScreenNotRegistered"));
            Assert.Contains("<h2>Screen not activated: application</h2>", site.Get("/Home/ScreenNotActivated"));
            string context = site.Get("/Home/ScreenContext");
            // These two return bare fragments, so the element itself begins the response.
            Assert.StartsWith("<dl class=\"screen-context\">", context.Trim());
            Assert.StartsWith("<div class=\"site-header\">", site.Get("/Home/SiteHeader"));
            Assert.Contains("<h2>Web</h2>", site.Get("/Web/Index"));
        }

        [Fact]
        public void ThemeCssIsTheScreensOwnOrTheSiteCss()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            site.Get("/Home/Index/themed" + suffix);
            // One screen has its own CSS, with a comment, line breaks and a script rule, and the
            // other has none.
            Insert("ScreenDb.sqlite", "INSERT INTO ScreenDatas (UserId, ScreenName, Css, IsActive, IsPriority) VALUES (@p0, @p1, @p2, 1, 0)",
                Guid.NewGuid(), "styled" + suffix, "body {\n  /* mine */ color: red; }\nscript {}");
            Insert("ScreenDb.sqlite", "INSERT INTO ScreenDatas (UserId, ScreenName, IsActive, IsPriority) VALUES (@p0, @p1, 1, 0)",
                Guid.NewGuid(), "plain" + suffix);

            var styled = site.Client.GetAsync("/Screen/Theme/styled" + suffix + "/site.css").Result;

            Assert.Equal("text/css", styled.Content.Headers.ContentType.MediaType);
            // Own CSS is served as text/css, minified, with "script" replaced by "text".
            Assert.Equal("body { color: red; } text {}", styled.Content.ReadAsStringAsync().Result);
            string siteCss = site.Get("/Screen/Theme/plain" + suffix + "/site.css");
            // A screen without CSS gets the site stylesheet minified, so it starts with a space
            // and loses the default theme comment. An unknown screen gets the same text.
            Assert.StartsWith(" body { font-family: Verdana", siteCss);
            Assert.DoesNotContain("BelriTra default theme", siteCss);
            Assert.Equal(siteCss, site.Get("/Screen/Theme/unknown" + suffix + "/site.css"));
        }

        [Fact]
        public void AClientComingBackTooFastIsCutOffAndLogged()
        {
            GetAsBrowser("/Home/About");

            // Thirty back-to-back requests after the first must include at least one empty cut-off
            // response and at least one full page.
            var pages = Enumerable.Range(0, 30).Select(p => GetAsBrowser("/Home/About")).ToList();
            // The pause lets the limit lapse, so the final plain request is served normally.
            Thread.Sleep(1500);

            Assert.Contains(pages, p => p.Length == 0);
            Assert.Contains(pages, p => p.Contains("<h2>About</h2>"));
            // The cut-off should be recorded in the Dos log with the About action.
            Assert.Contains("\"Controller\":\"Home\",\"Action\":\"About\"", site.Log("Dos", "dos"));
            Assert.Contains("<h2>About</h2>", site.Get("/Home/About"));
        }
    }
}
