/*
 * Drives the MOP pages of the Inet area through the running site. It covers first-use seeding,
 * module create, sort, paging, edit and delete, and the full editor that writes a template file
 * and its variable list. It also covers MOP creation from the demo module with save and restore,
 * direct MOP save, generation from query values, and the group and input-data admin pages. Forms
 * are posted from field values read out of a page fetched first, and new rows are found in grid
 * HTML by unique titles. All tests share one site and its data, so titles carry a Guid and created
 * files are deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace BelriTra.Tests.Site
{
    [Collection("Site")]
    public class InetTests
    {
        private readonly SiteFixture site;

        public InetTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string Id(string grid, string title)
        {
            // Finds the table cell holding exactly the title and takes the id from the next Edit/
            // link after it, matching across lines. If the title is absent it returns an empty
            // string, so the failure shows up in a later request.
            return Regex.Match(grid, "<td>" + Regex.Escape(title) + "</td>.*?Edit/([0-9a-f-]+)", RegexOptions.Singleline).Groups[1].Value;
        }

        private string DemoId()
        {
            // The seeded module's id is looked up in the grid each time, because the site assigns
            // it.
            return Id(site.Get("/Inet/MopModule/GridData"), "Feature Demo 1");
        }

        private string CreateModule(string title, string template)
        {
            // Starting from the rendered Create form keeps every other field at its default. The
            // new id is then read from the page the post returns, which must list the new title.
            var fields = SiteFixture.Fields(site.Get("/Inet/MopModule/Create"));
            fields["Title"] = title;
            fields["Template"] = template;
            return Id(site.Post("/Inet/MopModule/Create", fields), title);
        }

        [Fact]
        public void FirstUseSeedsCategoryGroupsAndDemoModule()
        {
            string groups = site.Get("/Inet/MopModuleGroupAdmin");
            string modules = site.Get("/Inet/MopModule");

            Assert.Contains("<td>Device Configurations</td>", groups);
            Assert.Contains("<td>Service Configurations</td>", groups);
            Assert.Contains("<td>Troubleshooting</td>", groups);
            Assert.Contains("<td>Feature Demo 1</td>", modules);
            // The display view wraps each variable's source text, format included, in a red bold
            // span.
            Assert.Contains("hostname <span style=\"color:Red;font-weight:bold;\">[{Host Name:\"{0:u}\"}]</span>", site.Get("/Inet/MopModule/display/" + DemoId()));
            // The text just after the Edit form's first selected marker must hold the Device
            // Configurations group's id, so the demo module belongs to that group.
            Assert.Contains("value=\"" + Id(site.Get("/Inet/MopModuleGroupAdmin/GridData"), "Device Configurations") + "\"",
                site.Get("/Inet/MopModule/Edit/" + DemoId()).Split(new[] { "selected=\"selected\"" }, StringSplitOptions.None)[1].Substring(0, 60));
        }

        [Fact]
        public void ModulesAreCreatedSortedPagedEditedAndDeleted()
        {
            // The AAA and zzz prefixes give the two new rows a known relative order under a Title
            // sort, whatever else is stored.
            string a = CreateModule("AAA sort " + Guid.NewGuid(), "a");
            string z = CreateModule("zzz sort " + Guid.NewGuid(), "z");

            Assert.Contains("<h2>MOP Modules (", site.Get("/Inet/MopModule?itemsPerPage=1"));
            // With one item per page, the list links to the next start with start=1.
            Assert.Contains("?start=1&amp;itemsPerPage=1", site.Get("/Inet/MopModule?itemsPerPage=1"));
            string byTitle = site.Get("/Inet/MopModule/GridData?orderBy=Title");
            string byTitleDesc = site.Get("/Inet/MopModule/GridData?orderBy=Title&desc=true");
            Assert.True(byTitle.IndexOf(a) < byTitle.IndexOf(z));
            Assert.True(byTitleDesc.IndexOf(z) < byTitleDesc.IndexOf(a));
            // An unknown orderBy column falls back to the default order.
            Assert.Equal(site.Get("/Inet/MopModule/GridData"), site.Get("/Inet/MopModule/GridData?orderBy=NoSuchColumn"));
            // Asking for one item per page gives exactly one plain <tr>.
            Assert.Equal(1, Regex.Matches(site.Get("/Inet/MopModule/GridData?start=1&itemsPerPage=1&orderBy=Title"), "<tr>").Count);

            var fields = SiteFixture.Fields(site.Get("/Inet/MopModule/Edit/" + a));
            fields["Notes"] = "edited notes";
            Assert.Contains("<td>edited notes</td>", site.Post("/Inet/MopModule/Edit", fields));
            Assert.Contains("<td>edited notes</td>", site.Get("/Inet/MopModule/RowData/" + a));
            // 257 characters is one over the 256 limit, so the edit is refused with the validation
            // message.
            fields["Title"] = new string('t', 257);
            Assert.Contains("The field Title must be a string with a maximum length of 256.", site.Post("/Inet/MopModule/Edit", fields));

            // Delete needs a POST, and an empty form is enough.
            site.Post("/Inet/MopModule/Delete/" + z, new Dictionary<string, string>());
            Assert.DoesNotContain(z, site.Get("/Inet/MopModule/GridData"));
            // The Excel export reflects the saved edit.
            Assert.Contains("<td>edited notes</td>", site.Get("/Inet/MopModule/ExportToExcel"));
        }

        [Fact]
        public void FullEditSavesTheTemplateAndItsVariables()
        {
            // The slash in the title becomes an underscore in the template's file name.
            string title = "Full TCP/IP " + Guid.NewGuid().ToString("N");
            string id = CreateModule(title, "old");
            var fields = SiteFixture.Fields(site.Get("/Inet/MopModule/FullEdit/" + id));
            fields["Template"] = "router [{Router Id}] area [{Area:\"(+1)\"}]";
            fields["submit"] = "Save";
            // Plain Save writes the template text to App_Data/DataStore/Templates and leaves
            // Attributes empty.
            site.Post("/Inet/MopModule/FullEdit", fields);

            string file = Path.Combine(site.WebRoot, "App_Data/DataStore/Templates/" + title.Replace('/', '_') + ".txt");
            Assert.Equal("router [{Router Id}] area [{Area:\"(+1)\"}]", File.ReadAllText(file));
            Assert.Equal("", SiteFixture.Fields(site.Get("/Inet/MopModule/FullEdit/" + id))["Attributes"]);

            // "Save with variables" also stores one JSON entry per placeholder. Key and Label hold
            // the placeholder text and Value holds "value".
            fields["submit"] = "Save with variables";
            site.Post("/Inet/MopModule/FullEdit", fields);

            string attributes = SiteFixture.Fields(site.Get("/Inet/MopModule/FullEdit/" + id))["Attributes"];
            // The format's quotes are escaped inside the stored JSON, hence the backslashes.
            Assert.Contains("\"Key\":\"[{Area:\\\"(+1)\\\"}]\"", attributes);
            Assert.Contains("\"Key\":\"[{Router Id}]\",\"Label\":\"[{Router Id}]\",\"Value\":\"value\"", attributes);
            File.Delete(file);
        }

        [Fact]
        public void MopIsCreatedSavedAndRestored()
        {
            string id = DemoId();
            var fields = SiteFixture.Fields(site.Get("/Inet/MopModule/CreateMOP/" + id));
            var values = new Dictionary<string, string> { { "Host Name", "core-r1" }, { "Interface", "0/1" }, { "Description", "uplink" }, { "IP Address", "10.1.1.1" }, { "Mask", "255.255.255.252" } };
            // Each .CalculatedUserKeyValue field holds a JSON object whose first quoted string is
            // the variable name. That name picks the input for the sibling .InputValue field.
            foreach (string key in fields.Keys.Where(p => p.EndsWith(".CalculatedUserKeyValue")).ToList())
                fields[key.Replace("CalculatedUserKeyValue", "InputValue")] = values[Regex.Match(fields[key], "\"([^\"]+)\"").Groups[1].Value];
            // All five demo variables must have received a value.
            Assert.Equal(5, fields.Keys.Count(p => p.EndsWith(".InputValue")));
            string title = "site " + Guid.NewGuid().ToString("N");
            fields["saveTitle"] = title;
            fields["submit"] = "Save Data Entries";

            // Save Data Entries stores the inputs under saveTitle and renders the MOP in the same
            // response.
            string mop = site.Post("/Inet/MopModule/CreateMOP/" + id, fields);

            Assert.Contains("<span style=\"Color:Green\">Saved Successfully on", mop);
            // The demo formats are applied: the host name is uppercased, 0/1 becomes a
            // GigabitEthernet port, and the route points one address above 10.1.1.1.
            Assert.Contains("hostname <span style=\"font-weight:bold;color:Blue\">CORE-R1</span>", mop);
            Assert.Contains("interface <span style=\"font-weight:bold;color:Blue\">GigabitEthernet0/1</span>", mop);
            Assert.Contains("ip route 0.0.0.0 0.0.0.0 <span style=\"font-weight:bold;color:Blue\">10.1.1.2</span>", mop);

            // The saved entry is listed as the title, an underscore and more text, followed by a
            // RestoreMOP link carrying its id.
            string inputId = Regex.Match(site.Get("/Inet/MopInputData/GridData"), Regex.Escape(title) + "_.*?RestoreMOP/([0-9a-f-]+)", RegexOptions.Singleline).Groups[1].Value;
            var restored = SiteFixture.Fields(site.Get("/Inet/MopModule/RestoreMOP/" + inputId));
            // Restoring refills the form with the inputs as typed, before any format was applied.
            Assert.Equal("core-r1", restored.First(p => p.Key.EndsWith(".InputValue") && p.Value.StartsWith("core")).Value);
            Assert.Contains("10.1.1.1", restored.Values);

            fields["submit"] = "Create MOP";
            // Create MOP renders without saving, so no success message appears.
            Assert.DoesNotContain("Saved Successfully", site.Post("/Inet/MopModule/CreateMOP/" + id, fields));
        }

        [Fact]
        public void MopIsSavedAndGeneratedFromOlderVariables()
        {
            string title = "mop " + Guid.NewGuid().ToString("N");
            // SaveMOP returns a fixed text and writes the MOP HTML with spaces in the title turned
            // to hyphens. The wildcard covers the middle part of the file name, which the test
            // does not predict.
            Assert.Equal("Save Successfully ", site.Post("/Inet/MopModule/SaveMOP", new Dictionary<string, string> { { "title", title }, { "mop", "<b>done</b>" } }));
            string saved = Directory.GetFiles(Path.Combine(site.WebRoot, "App_Data/DataStore/MOPs"), title.Replace(' ', '-') + "_*_mop.htm").Single();
            Assert.Equal("<b>done</b>", File.ReadAllText(saved));
            File.Delete(saved);

            string id = CreateModule("Generated " + Guid.NewGuid(), "interface [(port:\"(+1)\")] host [(hostname)] // ok");
            // Each [( )] variable takes the query parameter of the same name.
            string mop = site.Get("/Inet/MopModule/GenerateMOP/" + id + "?port=10&hostname=core");

            // port 10 with "(+1)" becomes 11, and each value span sits inside the red source span.
            // The // text is coloured green and the line ends with <br />.
            Assert.Equal("interface <span style=\"color:Red;font-weight:bold;\"><span style=\"font-weight:bold;color:Blue\">11</span></span> host " +
                "<span style=\"color:Red;font-weight:bold;\"><span style=\"font-weight:bold;color:Blue\">core</span></span> <span style=\"color:Green\">// ok</span><br />", mop);
        }

        [Fact]
        public void GroupsAreCreatedEditedAndDeleted()
        {
            // A seeded group's category id is borrowed so the new group can be valid.
            string category = SiteFixture.Fields(site.Get("/Inet/MopModuleGroupAdmin/Edit/" + Id(site.Get("/Inet/MopModuleGroupAdmin/GridData"), "Troubleshooting")))["MopModuleCategoryId"];
            string name = "Routing " + Guid.NewGuid().ToString("N");
            // The create form has no group id field.
            Assert.DoesNotContain("name=\"MopModuleGroupId\"", site.Get("/Inet/MopModuleGroupAdmin/Create"));

            string refused = site.Post("/Inet/MopModuleGroupAdmin/Create", new Dictionary<string, string> { { "Name", name }, { "Details", "d" }, { "MopModuleCategoryId", "" } });
            // An empty category is refused, and the Create form comes back with the typed values.
            // Those values are reused once the category is filled in.
            Assert.Contains("The MopModuleCategoryId field is required.", refused);
            Assert.Contains("action=\"/Inet/MopModuleGroupAdmin/Create\"", refused);
            var fields = SiteFixture.Fields(refused);
            fields["MopModuleCategoryId"] = category;
            string id = Id(site.Post("/Inet/MopModuleGroupAdmin/Create", fields), name);
            fields = SiteFixture.Fields(site.Get("/Inet/MopModuleGroupAdmin/Edit/" + id));
            fields["Details"] = "changed";
            site.Post("/Inet/MopModuleGroupAdmin/Edit", fields);

            Assert.Contains("<td>changed</td>", site.Get("/Inet/MopModuleGroupAdmin/RowData/" + id));
            site.Post("/Inet/MopModuleGroupAdmin/Delete/" + id, new Dictionary<string, string>());
            Assert.DoesNotContain(name, site.Get("/Inet/MopModuleGroupAdmin"));
        }

        [Fact]
        public void InputDataIsCreatedEditedAndDeleted()
        {
            string title = "input " + Guid.NewGuid().ToString("N");
            site.Get("/Inet/MopInputData/Create");
            // A module id that is not a Guid makes the create fail and return its form. The form's
            // fields are then posted again with the demo module's id.
            string refused = site.Post("/Inet/MopInputData/Create", new Dictionary<string, string>
            {
                { "Title", title }, { "MopModuleId", "not-a-guid" }, { "UserId", Guid.Empty.ToString() }, { "DateCreated", "12/10/2026 10:00:00" }, { "Data", "[]" }
            });
            Assert.Contains("action=\"/Inet/MopInputData/Create\"", refused);
            var fields = SiteFixture.Fields(refused);
            fields["MopModuleId"] = DemoId();
            string id = Id(site.Post("/Inet/MopInputData/Create", fields), title);
            fields = SiteFixture.Fields(site.Get("/Inet/MopInputData/Edit/" + id));
            fields["Title"] = title + " changed";
            site.Post("/Inet/MopInputData/Edit", fields);

            Assert.Contains("<td>" + title + " changed</td>", site.Get("/Inet/MopInputData/RowData/" + id));
            Assert.Contains("<h2>MOP Input Data (", site.Get("/Inet/MopInputData"));
            site.Post("/Inet/MopInputData/Delete/" + id, new Dictionary<string, string>());
            Assert.DoesNotContain(title, site.Get("/Inet/MopInputData/GridData"));
        }
    }
}
