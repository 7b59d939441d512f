/*
 * Runs the web site through its start.sh script on two free loopback ports and hands tests an
 * HttpClient for it, plus helpers that assert status codes, read the site's log files and pull
 * form fields out of HTML. The constructor finds the repository root, clears the SQLite databases,
 * starts the script and polls until a stylesheet is served. Dispose runs the same script with
 * "stop" under the same environment, so both calls act on the same run directory and ports.
 * Through SiteCollection, xUnit builds one instance for all test classes in the "Site" collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Linq;
using Xunit;

namespace BelriTra.Tests.Site
{
    /// <summary>
    /// The site as the README starts it (start.sh: nginx and fastcgi-mono-server4), on free loopback ports
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Variables passed to every start.sh call; RUN_DIR carries the web port in its name, so
        /// runs on different ports get different directories.
        /// </summary>
        private readonly Dictionary<string, string> environment;
        /// <summary>
        /// The start.sh process launched without an argument; Dispose waits on it after the stop
        /// call.
        /// </summary>
        private readonly Process site;

        public SiteFixture()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one directory at a time from the test binaries until a folder holds start.sh.
            while (!File.Exists(Path.Combine(dir, "start.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            Root = dir;
            WebRoot = Path.Combine(Root, "BelriTra.Web");
            // Deleting every *.sqlite file in App_Data makes each fixture start from fresh
            // databases.
            foreach (string database in Directory.GetFiles(Path.Combine(WebRoot, "App_Data"), "*.sqlite"))
                File.Delete(database);

            int port = FreePort();
            environment = new Dictionary<string, string>
            {
                { "PORT", port.ToString() },
                { "FCGI_PORT", FreePort().ToString() },
                { "RUN_DIR", Path.Combine(Path.GetTempPath(), "belritra-test-" + port) }
            };
            // A null argument leaves only a trailing space after the script path, so start.sh gets
            // no arguments.
            site = Start(null);
            Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + port), Timeout = TimeSpan.FromMinutes(3) };

            var deadline = DateTime.Now.AddMinutes(2);
            // Polls every 500 ms until the stylesheet returns 200; failing the request throws
            // AggregateException from .Result, which only means "not up yet".
            while (true)
            {
                try
                {
                    if (Client.GetAsync("/content/site.css").Result.StatusCode == HttpStatusCode.OK)
                        break;
                }
                catch (AggregateException)
                {
                }
                // Gives up after two minutes, or at once if the script process has already exited.
                if (DateTime.Now > deadline || site.HasExited)
                    throw new InvalidOperationException("the site did not start");
                Thread.Sleep(500);
            }
        }

        public string Root { get; private set; }

        public string WebRoot { get; private set; }

        public HttpClient Client { get; private set; }

        public string Get(string url, HttpStatusCode status = HttpStatusCode.OK)
        {
            return Read(Client.GetAsync(url).Result, status);
        }

        public string Post(string url, Dictionary<string, string> form, HttpStatusCode status = HttpStatusCode.OK)
        {
            return Read(Client.PostAsync(url, new FormUrlEncodedContent(form)).Result, status);
        }

        /// <summary>
        /// Today's log of the kind (Access, Dos, Error) that the site wrote; empty when there is none
        /// </summary>
        public string Log(string kind, string prefix)
        {
            // For example, kind "Error" and prefix "err" give
            // App_Data/DataStore/Logging/<year>/Error/err_<yyyyMMdd>.txt, both parts taken from
            // the local clock.
            string file = Path.Combine(WebRoot, string.Format("App_Data/DataStore/Logging/{0}/{1}/{2}_{3:yyyyMMdd}.txt", DateTime.Now.Year, kind, prefix, DateTime.Now));
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        /// <summary>
        /// The fields of the page's forms with the values they would post
        /// </summary>
        public static Dictionary<string, string> Fields(string html)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match field in Regex.Matches(html, "<(input|textarea|select)([^>]*)>"))
            {
                // Only name="value" pairs in double quotes are read; a tag repeating an attribute
                // name makes ToDictionary throw.
                var attributes = Regex.Matches(field.Groups[2].Value, "(\\w+)=\"([^\"]*)\"").Cast<Match>()
                    .ToDictionary(p => p.Groups[1].Value, p => WebUtility.HtmlDecode(p.Groups[2].Value));
                if (!attributes.ContainsKey("name") || attributes.ContainsKey("type") && attributes["type"] == "submit")
                    continue;
                // The text after the tag, used below to find a textarea's content or a select's
                // options.
                string rest = html.Substring(field.Index + field.Length);
                if (field.Groups[1].Value == "textarea")
                    attributes["value"] = WebUtility.HtmlDecode(rest.Substring(0, rest.IndexOf("</textarea>")).TrimStart('\r', '\n'));
                if (field.Groups[1].Value == "select")
                    attributes["value"] = Regex.Match(rest, "<option selected=\"selected\" value=\"([^\"]*)\"|<option value=\"([^\"]*)\"").Groups.Cast<Group>().Skip(1).First(p => p.Success).Value;
                // A later field with the same name overwrites an earlier one; fields without a
                // value post an empty string.
                fields[attributes["name"]] = attributes.ContainsKey("value") ? attributes["value"] : "";
            }
            return fields;
        }

        private static string Read(HttpResponseMessage response, HttpStatusCode status)
        {
            // The body is read before the assert so a wrong status reports the URL, status and
            // page together.
            string body = response.Content.ReadAsStringAsync().Result;
            Assert.True(status == response.StatusCode, response.RequestMessage.RequestUri + ": " + response.StatusCode + "\n" + body);
            return body;
        }

        public void Dispose()
        {
            Start("stop").WaitForExit();
            site.WaitForExit(10000);
            Directory.Delete(environment["RUN_DIR"], true);
            Client.Dispose();
        }

        private Process Start(string argument)
        {
            var info = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh") + " " + argument) { UseShellExecute = false };
            foreach (var pair in environment)
                info.EnvironmentVariables[pair.Key] = pair.Value;
            return Process.Start(info);
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read back and then released for
            // the site.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// All classes marked [Collection("Site")] share this one fixture and do not run in parallel
    /// with each other.
    /// </summary>
    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
