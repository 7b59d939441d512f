/*
 * Serves an admin area for MopModule records, each holding a title, a group and a template text
 * with bracketed placeholder keys. Index hands paging and sort settings to a grid view, and
 * GridData returns one sorted page of rows as a partial. Create, Edit and RowData answer with
 * one-row GridData partials so a single grid row can be redrawn. FullEdit saves the template to
 * the database and to a text file, and can rebuild the Attributes JSON from the template's
 * variables. CreateMOP, RestoreMOP and GenerateMOP merge a template with entered values into
 * highlighted HTML, and SaveMOP writes such HTML to disk; all actions share the one context field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Mvc;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.Reflection;
using System.IO;
using BelriTra.Core.Inet;

using BelriTra.Core.Models;
using BelriTra.Core.Extensions;
using BelriTra.Core.Attributes;

namespace BelriTra.Web.Areas.Inet.Controllers
{ 
    public class MopModuleController : Controller
    {
		/// <summary>
		/// One context per controller instance, released in Dispose.
		/// </summary>
		private IPServiceDb db = new IPServiceDb();
		
        //
        // GET: /Inet/MopModule/
        
        public ViewResult Index(
			int start = 0,
			int itemsPerPage = 20,
			string orderBy = "MopModuleId",
			bool desc = false)
        {
            // No rows are loaded here; only the total count and the paging and sort settings reach
            // the view, and GridData returns the rows.
            ViewBag.Count = db.MopModule.Count();
            ViewBag.Start = start;
            ViewBag.ItemsPerPage = itemsPerPage;
            ViewBag.OrderBy = orderBy;
            ViewBag.Desc = desc;
            return View();
        }
		
        //
        // GET: /Inet/MopModule/GridData

        public ActionResult GridData(
			int start = 0,
			int itemsPerPage = 20,
			string orderBy = "MopModuleId",
			bool desc = false)
        {
            // The total row count travels in a response header, apart from the page slice in the
            // body.
            Response.AppendHeader("X-Total-Row-Count", db.MopModule.Count().ToString());

            // The sort name must match a public MopModule property exactly; an empty or unknown
            // name falls back to the key, e.g. orderBy "Foo" sorts by MopModuleId.
            if (string.IsNullOrEmpty(orderBy) || typeof(MopModule).GetProperty(orderBy) == null)
            {
                orderBy = "MopModuleId";
            }

            // An ObjectQuery is used because its OrderBy takes an Entity SQL string, where "it" is
            // the row alias; orderBy "Title" with desc true gives "it.Title desc".
            System.Data.Entity.Core.Objects.ObjectQuery<MopModule> query  = ((IObjectContextAdapter)db).ObjectContext.CreateObjectSet<MopModule>();
            query  = query .OrderBy("it." + orderBy + (desc? " desc" : ""));
			
			// start is a row offset, not a page number: start 40 with itemsPerPage 20 returns rows
			// 41 to 60.
			var model = query .Skip(start).Take(itemsPerPage);
            return PartialView(model);
        }

		public ActionResult RowData(Guid id)
        {      
			MopModule mopmodule = db.MopModule.Find(id);
			// Wrapping the one entity in an array lets it render through the same GridData partial
			// as a full page.
			var model = new MopModule[] { mopmodule };
            return PartialView("GridData", model);
        }
		

		//
        // GET: /Inet/MopModule/Create/

        public ActionResult Create()
        {
            MopModule mopmodule = new MopModule();
            // Both timestamps get the current local time here and come back with the form post.
            mopmodule.DateCreated = DateTime.Now;
            mopmodule.DateUpdated = DateTime.Now;
            // The list shows every group, with MopModuleGroupId as value and Name as text, and
            // preselects the model's group; the blank entity is shown in the shared Edit partial.
            ViewBag.MopModuleGroupId = new SelectList(db.MopModuleGroup, "MopModuleGroupId", "Name", mopmodule.MopModuleGroupId);            return PartialView("Edit", mopmodule);
        }

        //
        // POST: /Inet/MopModule/Create

        [HttpPost]
        public ActionResult Create(MopModule mopmodule)
        {
            if (ModelState.IsValid)
            {
                // The key is assigned on the server after validation, so any posted MopModuleId is
                // replaced.
                mopmodule.MopModuleId = Guid.NewGuid();
                db.MopModule.Add(mopmodule);
                db.SaveChanges();
				var model = new MopModule[] { mopmodule };
                return PartialView("GridData", model);
            }

            // ViewBag does not carry over between requests, so the group list is rebuilt before
            // the form is shown again.
            ViewBag.MopModuleGroupId = new SelectList(db.MopModuleGroup, "MopModuleGroupId", "Name", mopmodule.MopModuleGroupId);        return PartialView("Edit", mopmodule);
        }
        
        //
        // GET: /Inet/MopModule/Edit/

        public ActionResult Edit(Guid id)
        {
            MopModule mopmodule = db.MopModule.Find(id);
			ViewBag.MopModuleGroupId = new SelectList(db.MopModuleGroup, "MopModuleGroupId", "Name", mopmodule.MopModuleGroupId);			return PartialView(mopmodule);
        }

        //
        // POST: /Inet/MopModule/Edit/

        [HttpPost]
        public ActionResult Edit(MopModule mopmodule)
        {
            if (ModelState.IsValid)
            {
                // Marking the posted entity Modified attaches it without reading the stored row,
                // and SaveChanges writes every mapped column from the posted values.
                db.Entry(mopmodule).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
				var model = new MopModule[] { mopmodule };
                return PartialView("GridData",model);
            }
            ViewBag.MopModuleGroupId = new SelectList(db.MopModuleGroup, "MopModuleGroupId", "Name", mopmodule.MopModuleGroupId);
            return PartialView(mopmodule);
        }

        /// <summary>
        /// Builds HTML from the title heading plus the template: "[{" and "}]" markers are wrapped
        /// in a bold red span first, then comment styling and ToHtml run on the result.
        /// </summary>
        public String display(Guid id)
        {            
             MopModule mopmodule = db.MopModule.Find(id);

             var op = "<h2><div id=\"mopTitle\"> " + mopmodule.Title + "</div></h2><br />" + mopmodule.Template;
             ViewBag.Title = mopmodule.Title;
             //for first pass render the variables
             op=op.Replace("[{", "<span style=\"color:Red;font-weight:bold;\">[{").Replace("}]", "}]</span>");
            string v =op.ColorizeCommentsWith(new string[]{"//","!","##"},"color:Green");

             op = v.ColorizeCommentsWith(new string[] { "/*" }, "color:#3399FF").ToHtml();                                      
             return op  ;
        }

        //
        // GET: /Inet/MopModule/FullEdit/

        public ActionResult FullEdit(Guid id)
        {
            MopModule mopmodule = db.MopModule.Find(id);
			ViewBag.MopModuleGroupId = new SelectList(db.MopModuleGroup, "MopModuleGroupId", "Name", mopmodule.MopModuleGroupId);			return View(mopmodule);
        }

        //
        // POST: /Inet/MopModule/FullEdit/

        [HttpPost]
        public ActionResult FullEdit(MopModule mopmodule, string submit)
        {
            if (ModelState.IsValid)
            {
                
                
                db.Entry(mopmodule).State = System.Data.Entity.EntityState.Modified;
                mopmodule.DateUpdated = DateTime.Now;
                // Any submit value other than "Save", null included, rebuilds Attributes: one
                // KeyValue per parsed variable with a new Id, the name as Key and Label, and the
                // literal "value", replacing the earlier JSON.
                if (submit != "Save")
                {

                    List<KeyValue> kvs = new List<KeyValue>();
                    KeyValue keyValue;  
                    foreach (var attr in mopmodule.ParsedVariables)
                    {
                        keyValue = new KeyValue();
                        keyValue.Id = System.Guid.NewGuid();
                        keyValue.Key = attr ;
                        keyValue.Value = "value";
                        keyValue.Label = attr;
                        kvs.Add(keyValue);
                    
                    }
                    mopmodule.Attributes = kvs.ToJsonString();
                }
                // The database is saved first, then the template goes to
                // App_Data\DataStore\Templates under the title with slashes turned to underscores,
                // e.g. "A/B" becomes "A_B.txt"; a file of that name is overwritten.
                db.SaveChanges();
                System.IO.File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + @"App_Data\DataStore\Templates\" + mopmodule.Title.Replace('\\', '_').Replace('/', '_') + ".txt" , mopmodule.Template);
                return RedirectToAction("Index");
            }
            ViewBag.MopModuleGroupId = new SelectList(db.MopModuleGroup, "MopModuleGroupId", "Name", mopmodule.MopModuleGroupId);            return View(mopmodule);
        }
        
        public ActionResult RestoreMOP(Guid id)
        {
            MopInputData mopData = db.MopInputData.Find(id);
            MopModule mopmodule = db.MopModule.Find(mopData.MopModuleId);
            var kvs = mopmodule.Template.KeyParserToJSONString();
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The stored Data JSON is turned back into the KeyDataModel list, so the CreateMOP
            // view reopens with the saved entries.
            var kds = serializer.Deserialize<List<KeyDataModel>>(mopData.Data);
            ViewBag.MopId = mopmodule.MopModuleId;
            ViewBag.MopTitle = mopmodule.Title;
            return View("CreateMOP", kds);
		}

        public ActionResult CreateMOP(Guid id)
        {
            var model = new object();

            MopModule mopmodule = db.MopModule.Find(id);

            var kvs = mopmodule.Template.KeyParserToJSONString();

            // Template keys are parsed to JSON and converted with the flag true to the models the
            // entry form shows.
            List<KeyDataModel> kds = StringConfigExtensions.ConvertKeyValueToKeyData(kvs,true);

            model = kds;
            ViewBag.MopId = id;
            ViewBag.MopTitle = mopmodule.Title;

            return View(model);
        }
     
        [HttpPost]
        public MvcHtmlString CreateMOP(Guid id, List<KeyDataModel> param )
        {
            // The button value and the save title come straight from the request, not from bound
            // parameters.
            string cmd = Request["submit"];
            string saveTitle = Request["saveTitle"];
            MopModule mopmodule = db.MopModule.Find(id);
            string mopTemplateValue=mopmodule.Template;
            string message = string.Empty;
            // Entries are stored only for the "Save Data Entries" button with a non-empty title;
            // the title gets "_" plus the local time as yyyyMMddHHmmss, so saves with the same
            // title differ down to the second.
            if (!string.IsNullOrEmpty(saveTitle) && cmd == "Save Data Entries")
            {
                try
                {
                    var mopInputData = new MopInputData();
                    mopInputData.MopInputDataId = Guid.NewGuid();
                    mopInputData.DateCreated = DateTime.Now;
                    mopInputData.Title = saveTitle + string.Format("_{0:yyyyMMddHHmmss}", DateTime.Now);
                    
                    var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                    mopInputData.Data = serializer.Serialize(param); ;
                    mopInputData.MopModuleId = id;
                    db.MopInputData.Add(mopInputData);
                    db.SaveChanges();
                    message = "<span style=\"Color:Green\">Saved Successfully on " + DateTime.Now.ToString() + " with title: " + mopInputData.Title + "</span><br />";
                }
                catch (Exception ex)
                {
                    // A failed save does not stop rendering; the error text is put in front of the
                    // output instead.
                    message = "<span style=\"Color:Red\">Error saving data on " + DateTime.Now.ToString() + ex.Message + "</span><br />";
                }
            }

            // Keys are parsed again from the stored template, with the flag false, and posted
            // values are matched to them by UniqueKey.
            var kvs = mopTemplateValue.KeyParserToJSONString();
            
            //move the values from the inputted to the key values
            List<KeyDataModel> kds = StringConfigExtensions.ConvertKeyValueToKeyData(kvs, false);
            
            foreach (var kd in kds)
            {

                // SingleOrDefault throws if two posted entries share a UniqueKey; a key with no
                // posted entry leaves its template text unchanged.
                KeyDataModel kdm = param.SingleOrDefault(p => p.UniqueKey == kd.UniqueKey);
                if (kdm != null)
                {
                    kd.InputValue = kdm.InputValue;
                    // InputValue is set before CalculatedValue is read; a non-empty result
                    // replaces every occurrence of UserKeyValue, key by key in list order.
                    if (!string.IsNullOrEmpty(kd.CalculatedValue))
                    {
                        mopTemplateValue=mopTemplateValue.Replace(kd.UserKeyValue, kd.CalculatedValue);
                    }                    
                }
            }
            mopTemplateValue=mopTemplateValue.Replace("[{", "<span style=\"color:Red;font-weight:bold;\">[{").Replace("}]", "}]</span>");
            // Unlike display, "##" is not styled here and the green style is bold.
            var formatted=mopTemplateValue.ColorizeCommentsWith(new string[]{"//","!"},"color:Green; font-weight:bold");

            mopTemplateValue = formatted.ColorizeCommentsWith(new string[] { "/*" }, "color:#3399FF");

            // The save status message comes before the title heading.
            mopTemplateValue = message + "<h2><div id=\"mopTitle\"> " + mopmodule.Title + "</div></h2><br />" + mopTemplateValue;
            
            return MvcHtmlString.Create(mopTemplateValue.ToHtml());
        }

        [HttpPost]
        [ValidateInput(false)]
        public string SaveMOP(string title,string mop)
        {
            var file = "Save Successfully ";
            // ValidateInput(false) lets posted markup through; the file name is the title's slug
            // plus a timestamp and "_mop.htm", and an empty title becomes "MOP".
            var filePath = AppDomain.CurrentDomain.BaseDirectory + @"App_Data\DataStore\MOPs\";
            if (string.IsNullOrEmpty(title))
            {
                title = "MOP";
            }
            var fileName = title.ToSlug() + string.Format("_{0:yyyyMMddHHmmss}_mop", DateTime.Now) + ".htm";

            try
            {
                System.IO.File.WriteAllText(filePath + fileName, mop);
            }
            catch
            {
                // Any write failure is swallowed and reported only through the returned text.
                file = "Unable to save! Error saving file!";
            }

            return file;
        }

		/// <summary>
		/// Uses "[(" and ")]" markers; each key from KeyParser(false) yields a variable name, whose
		/// value is read from the request's query or form.
		/// </summary>
		public MvcHtmlString GenerateMOP(Guid id)
        {
            MopModule mopmodule = db.MopModule.Find(id);

            var op = mopmodule.Template;

            ViewBag.Title = mopmodule.Title;

            //for first pass render the variables

            op=op.Replace("[(", "<span style=\"color:Red;font-weight:bold;\">[(").Replace(")]", ")]</span>");

            foreach (var s in op.KeyParser(false))
            {
                var kv=s.GetKeyVariable();
                var val = Request[kv];
                if (!string.IsNullOrEmpty(val))
                {
                    // A non-empty value replaces every occurrence of the key with the KeyEvaluator
                    // result in bold blue; keys without a value keep the red span from the first
                    // pass.
                    op=op.Replace(s, "<span style=\"font-weight:bold;color:Blue\">" + s.KeyEvaluator(val) + "</span>");
                }                
            }
            string v =op.ColorizeCommentsWith(new string[]{"//","!","##"},"color:Green");

            op = v.ColorizeCommentsWith(new string[] { "/*" }, "color:#3399FF").ToHtml();                            
            
            return MvcHtmlString.Create( op );
        }

        public BelriTra.Core.Helpers.ExcelResult ExportToExcel()
        {
            var mopmodule = db.MopModule;
            
            // Create gridview object and set its datasource
            GridView gridView = new GridView();
            // All rows bind to a GridView with generated columns, and its rendered HTML becomes
            // the ExcelResult content named MOP.xls.
            gridView.DataSource = mopmodule.ToList();
            gridView.DataBind();

            // Generate excel file from gridview rendered
            StringWriter sw = new StringWriter();
            HtmlTextWriter hw = new HtmlTextWriter(sw);
            gridView.RenderControl(hw);
            return new BelriTra.Core.Helpers.ExcelResult() { FileName = "MOP.xls", XMLStream = sw.ToString() };
            
        }

		/// <summary>
		/// Returns no content; the row is removed in the same request.
		/// </summary>
		[HttpPost]
		public void Delete(Guid id)
        {
            MopModule mopmodule = db.MopModule.Find(id);
            db.MopModule.Remove(mopmodule);
            db.SaveChanges();
        }
		
        protected override void Dispose(bool disposing)
        {
            // The context is disposed whatever the disposing flag is.
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
