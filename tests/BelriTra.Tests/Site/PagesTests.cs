/*
 * Checks pages outside the MOP module editor. It covers the MOP expert page with its parameter bag
 * file and generated MOP, saving a MOP, the barcode page and image, the C# sample pages, and a
 * sweep of other pages that are only fetched. It shares the site fixture and deletes the files it
 * creates or reads, so earlier runs don't change the results.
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
    public class PagesTests
    {
        private readonly SiteFixture site;

        public PagesTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void MopExpertBagFormAndMop()
        {
            string bag = Path.Combine(site.WebRoot, "App_Data/Templates/text.txt");
            // Deleting the bag file first makes the GET recreate it. The recreated file holds two
            // copies of the default entry joined by ",\n".
            File.Delete(bag);
            site.Get("/Inet/MopExpert");
            Assert.Equal("{\"Bag\":{\"Key\":\"Value\"}},\n{\"Bag\":{\"Key\":\"Value\"}}", File.ReadAllText(bag));
            // The Param[0] names use the indexed list syntax of form binding.
            site.Post("/Inet/MopExpert", new Dictionary<string, string> { { "Param[0].Key", "VAR1" }, { "Param[0].Value", "x" } });

            string form = site.Get("/Inet/MopExpert/CreateMOP");
            var fields = SiteFixture.Fields(form);
            // The form offers three variables, and only the long-named one gets an input, set to
            // 10.
            Assert.Equal(3, fields.Keys.Count(p => p.EndsWith(".CalculatedUserKeyValue")));
            string longName = fields.First(p => p.Value == "{\"Very Long Parameter Name\":\"\"}").Key.Replace("CalculatedUserKeyValue", "InputValue");
            fields[longName] = "10";

            string mop = site.Post("/Inet/MopExpert/CreateMOP", fields);

            // Values derived from the single input 10 fill every slot.
            Assert.Contains("the quick brown <span style=\"font-weight:bold;color:Blue\">10</span> fox  <span style=\"font-weight:bold;color:Blue\">11</span> <span style=\"font-weight:bold;color:Blue\">12</span>  <span style=\"font-weight:bold;color:Blue\">8</span>", mop);
            // Comment lines end up in a green bold span after a <br />.
            Assert.Contains("<br /><span style=\"color:Green; font-weight:bold\">// this is a comment <br /></span>", mop);
        }

        [Fact]
        public void SaveMopWritesTheFile()
        {
            string title = "Saved " + Guid.NewGuid().ToString("N");

            Assert.Equal("Save Successfully ", site.Post("/Inet/MopExpert/SaveMOP", new Dictionary<string, string> { { "title", title }, { "mop", "<b>router</b>" } }));

            // The file name is the title lowercased with spaces as hyphens, then a variable part,
            // then _mop.htm. Single fails on zero matches or several.
            string file = Directory.GetFiles(Path.Combine(site.WebRoot, "App_Data/DataStore/MOPs"), title.ToLower().Replace(' ', '-') + "_*_mop.htm").Single();
            Assert.Equal("<b>router</b>", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void BarcodePageAndImage()
        {
            Assert.Contains("name=\"BarcodeText\"", site.Get("/Exp/CSharp/BarCode"));
            string page = site.Post("/Exp/CSharp/BarCode", new Dictionary<string, string> { { "BarcodeText", "AB12" }, { "ShowBarcodeText", "true" }, { "BarcodeThickness", "2" } });
            // The posted options are echoed into the Display image URL, with & encoded as &amp;.
            Assert.Contains("<img src=\"/Exp/csharp/Display?id=AB12&amp;ShowText=true&amp;Thickness=2\"", page);

            // The same code drawn with text and thicker bars must give a larger image.
            var thin = site.Client.GetAsync("/Exp/csharp/Display/AB12?ShowText=false&Thickness=1").Result;
            byte[] thick = site.Client.GetByteArrayAsync("/Exp/csharp/Display/AB12?ShowText=true&Thickness=2").Result;

            Assert.Equal("image/jpeg", thin.Content.Headers.ContentType.MediaType);
            byte[] image = thin.Content.ReadAsByteArrayAsync().Result;
            // The first two bytes are compared with a fixed signature.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, image.Take(2));
            Assert.True(thick.Length > image.Length);
        }

        [Fact]
        public void CSharpPages()
        {
            site.Get("/Exp/CSharp");
            Assert.Contains("<span id=\"mins\">0</span> minutes", site.Get("/Exp/CSharp/Countdown"));
            // InsertChar returns the letters A to G, each followed by <br />.
            Assert.Equal("A<br />B<br />C<br />D<br />E<br />F<br />G<br />", site.Get("/Exp/CSharp/InsertChar"));
            string zones = site.Get("/Exp/CSharp/TimeZoneList");
            // The list is expected to use America/New_York style ids and to show an offset of
            // -05:00:00.
            Assert.Contains("America/New_York", zones);
            Assert.Contains("offset= -05:00:00", zones);
        }

        [Fact]
        public void ExperimentAndOtherPages()
        {
            // These pages are only fetched, and their content is not checked.
            foreach (string url in new[] { "/Exp/Html", "/Exp/Html/Css3Menu1", "/Exp/Html/Css3Menu2", "/Exp/jQuery", "/Exp/jQuery/VerticalMenuSlide",
                "/Exp/jQuery/HorizontalMenuSlide", "/Exp/jQuery/PictureSlide", "/Exp/jQuery/VarParser", "/Exp/jQuery/HtmlEncoder", "/Exp/jQuery/Dialog",
                "/WAPI/Page", "/WAPI/Page/BlogPosts", "/WAPI/Page/BlogPost/3", "/WAPI/Page/TagCloud/net", "/Dashboard/MyAccount", "/Screen/Theme", "/Inet/ServiceBuilder" })
                site.Get(url);

            // rnd is echoed into the plain-text reply.
            Assert.Equal("You hit the ShowDialogString with a random number of 42", site.Get("/Exp/jQuery/ShowDialogString?rnd=42"));
        }
    }
}
