/*
 * Exercises the site's network and search tools over HTTP through the shared SiteFixture: IPv4 and
 * IPv6 analysis, the tool index pages, and the JGrep search with its file views. Each request goes
 * through Get or Post, which fail the test when the status differs from the expected one, so a
 * bare Get also asserts success. Several tests check error paths: an invalid mask yields a 500
 * page and an entry in the site's error log, and paths outside the web root are refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace BelriTra.Tests.Site
{
    [Collection("Site")]
    public class ToolsTests
    {
        private readonly SiteFixture site;

        public ToolsTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void IPv4PagesShowTheClientAddress()
        {
            // The client connects over loopback, so the address the site reports for it is
            // 127.0.0.1.
            Assert.Contains("127.0.0.1", site.Get("/Tools/Inet/IPv4"));
            Assert.Contains("127.0.0.1", site.Get("/Tools/Inet/IPconverter"));
        }

        [Fact]
        public void IPv4NetworkAndSubnetsAsJson()
        {
            string network = site.Post("/Tools/Inet/pvGetIPDetails", new Dictionary<string, string> { { "id", "192.168.1.77" }, { "ipMask", "255.255.255.0" } });
            string subnets = site.Post("/Tools/Inet/pvGetIPSubnets", new Dictionary<string, string> { { "id", "10.0.7.9" }, { "ipMask", "16" }, { "subnetMask", "18" } });

            Assert.Contains("\"IPV4Address_Net\":\"192.168.1.0\"", network);
            Assert.Contains("\"IPV4Address_Broadcast\":\"192.168.1.255\"", network);
            Assert.Contains("\"NumberOfHosts\":254", network);
            Assert.Contains("\"IPV4Address_Hex\":\"::ffff:C0A8:014D\"", network);
            Assert.StartsWith("[{", subnets);
            // Splitting /16 into /18 subnets gives 2^(18-16) = 4 networks, counted as the
            // occurrences of the IPV4Address_Net key in the JSON array.
            Assert.Equal(4, subnets.Split(new[] { "\"IPV4Address_Net\"" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void MaskOverThirtyTwoBitsIsRefusedAndTheErrorLogged()
        {
            // A 33-bit mask is expected to come back as a 500 error page rather than a result.
            string page = site.Post("/Tools/Inet/pvGetIPDetails", new Dictionary<string, string> { { "id", "10.0.0.1" }, { "ipMask", "33" } },
                HttpStatusCode.InternalServerError);

            Assert.Contains("<h2>Error</h2>", page);
            // The error log is read from today's file, so the entry must be written on the same
            // day the test runs.
            Assert.Contains("\"Action\":\"pvGetIPDetails\"", site.Log("Error", "err"));
        }

        [Fact]
        public void IPv6AnalyzerReportsFormsAndMalformedAddresses()
        {
            Assert.Contains("<input name=\"ipAddress\"", site.Get("/Tools/Inet/IPv6"));

            // A Teredo address: the page should show it fully expanded, with a /64 prefix, and the
            // IPv4 address that this format carries in the groups after 2001:0.
            string teredo = site.Post("/Tools/Inet/IPv6", new Dictionary<string, string> { { "ipAddress", "2001:0:4136:e378:8000:63bf:3fff:fdd2" } });
            Assert.Contains("2001:0000:4136:e378:8000:63bf:3fff:fdd2", teredo);
            Assert.Contains("2001:0:4136:e378:8000:63bf:3fff:fdd2/64", teredo);
            Assert.Contains("65.54.227.120", teredo);

            string multicast = site.Post("/Tools/Inet/IPv6", new Dictionary<string, string> { { "ipAddress", "ff02::2" } });
            Assert.Contains("2 = Link-local", multicast);
            Assert.Contains("Link-local scope all-routers multicast address", multicast);

            // Three groups with no "::" cannot fill eight, so the analyzer reports a format error.
            string malformed = site.Post("/Tools/Inet/IPv6", new Dictionary<string, string> { { "ipAddress", "2001:db8:1" } });
            Assert.Contains("Invalid IPV6 address format! Please enter a valid IPv6 Address!", malformed);
        }

        [Fact]
        public void ToolPages()
        {
            // Get asserts 200 for each page, so the loop fails on the first page that does not
            // load.
            foreach (string url in new[] { "/Tools/Inet", "/Tools/Inet/Decryptor", "/Tools/Inet/pvToolsIndex", "/Tools/Web", "/Tools/Web/HtmlEncoder", "/Tools/Web/Browser", "/Tools/JGrep/pvEpcTable" })
                site.Get(url);
            Assert.Contains("/Tools/Inet/IPv6", site.Get("/Tools/Inet"));
        }

        [Fact]
        public void JGrepFindsNarrowsAndShowsFiles()
        {
            Assert.Contains("name=\"kw\"", site.Get("/Tools/JGrep"));
            var form = new Dictionary<string, string> { { "kw", "interface and description >1" }, { "pattern", "*.txt" }, { "folder", "App_Data\\DataStore\\Templates" } };

            string found = site.Post("/Tools/JGrep", form);

            // Assertions look only at the text from the Demo1.txt result heading on, so matches in
            // other files do not count.
            string result = found.Substring(found.IndexOf("Demo1.txt</a></h3>"));
            Assert.Contains("&nbsp;<span style=\"color:Red\">description</span> [{<span style=\"color:Red\">Description</span>}]<br />/* the next hop", result);
            Assert.DoesNotContain("hostname", result);

            string path = Path.Combine(site.WebRoot, "App_Data\\DataStore\\Templates/Demo1.txt");
            // DisplayFile gets the absolute path of the template and highlights each key in it.
            string file = site.Get("/Tools/JGrep/DisplayFile?keys=route&path=" + WebUtility.UrlEncode(path));
            Assert.Contains("<span style=\"background-color:Yellow; font-weight:bold\">route</span> 0.0.0.0", file);
            string words = site.Get("/Tools/JGrep/GetWordInFile?partial=partial&keys=shutdown&path=" + WebUtility.UrlEncode(path));
            // With partial set, the result is a fragment: a heading and code block without an html
            // element.
            Assert.Contains("<h2>Templates/Demo1.txt</h2><pre><code> no <span style='background-color:Yellow;font-weight:bold'>shutdown</span><br /></code></pre>", words);
            Assert.DoesNotContain("<html>", words);

            string markup = Path.Combine(site.WebRoot, "App_Data/DataStore/Templates/Markup.txt");
            // A temporary file with angle brackets and a quoted word, checking that search and
            // both views escape < and > while still highlighting the keyword; it is deleted
            // afterwards.
            File.WriteAllText(markup, "vlan <vlan-id> name \"users\"\n");
            form = new Dictionary<string, string> { { "kw", "vlan" }, { "pattern", "Markup.txt" }, { "folder", "App_Data\\DataStore\\Templates" } };
            Assert.Contains("<span style=\"color:Green\">vlan</span> &lt;<span style=\"color:Green\">vlan</span>-id&gt; name <span style=\"color:#0066FF\" >\"users\"</span>", site.Post("/Tools/JGrep", form));
            Assert.Contains("&lt;<span style=\"background-color:Yellow; font-weight:bold\">vlan</span>-id&gt;", site.Get("/Tools/JGrep/DisplayFile?keys=vlan&path=" + WebUtility.UrlEncode(markup)));
            Assert.Contains("&lt;<span style='background-color:Yellow;font-weight:bold'>vlan</span>-id&gt;", site.Get("/Tools/JGrep/GetWordInFile?keys=vlan&path=" + WebUtility.UrlEncode(markup)));
            File.Delete(markup);

            string outside = WebUtility.UrlEncode(Path.Combine(site.Root, "README.md"));
            // A folder of ".." and the README path both lie above the web root, and all three
            // endpoints must refuse them with a 500 page.
            form["folder"] = "..";
            foreach (string page in new[] { site.Post("/Tools/JGrep", form, HttpStatusCode.InternalServerError),
                site.Get("/Tools/JGrep/DisplayFile?keys=Mono&path=" + outside, HttpStatusCode.InternalServerError),
                site.Get("/Tools/JGrep/GetWordInFile?keys=Mono&path=" + outside, HttpStatusCode.InternalServerError) })
                Assert.Contains("is outside the web root", page);
        }
    }
}
