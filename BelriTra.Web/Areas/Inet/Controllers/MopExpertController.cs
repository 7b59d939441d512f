/*
 * Builds a MOP document from a template whose placeholders look like [{name}] or
 * [{name:"default"}]. The GET CreateMOP parses the template into key models for the view to edit.
 * The POST parses the same placeholders again, matches the posted values by UniqueKey and
 * substitutes the calculated values. It then highlights leftover placeholders and comments and
 * returns HTML. SaveMOP writes the HTML it is sent to a time-stamped file under App_Data.
 */
using BelriTra.Core.Extensions;
using BelriTra.Core.Helpers;
using BelriTra.Core.Inet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BelriTra.Web.Areas.Inet.Controllers
{
	public class MopExpertController : Controller
	{
		//
		// GET: /Inet/MopExpert/
		public ActionResult Index()
		{
			string path = AppDomain.CurrentDomain.BaseDirectory + "App_Data\\Templates\\text.txt";
			var x = new KeyValueModel() { Key = "VAR1", Value = "" };
			var bag = new KeyBagModel();

			bag.Bag = new Dictionary<string, string>() { { "Key", "Value" } };
			var z = new List<KeyBagModel>() { bag, bag };
			JsonFileHelper.SaveJsonStringFile(path, z);

			return View();
		}

		[HttpPost]
		public ActionResult Index(List<KeyValueModel> Param)
		{
			var x = Param;
			return View();
		}

		public ActionResult CreateMOP(int id = 0)
		{

			var param = @"the quick brown [{Very Long Parameter Name}] fox  [{ Very Long Parameter Name:""(+1)""}] [{ Very Long Parameter Name:""(2)""}]  [{ Very Long Parameter Name:""(-2)""}]  jump [{var 2:""12345""}] another [{var3:""ip route {0} 21.1.1.""}]";
			var x1 = param.KeyParserToJSONString();
			var model = StringConfigExtensions.ConvertKeyValueToKeyData(x1);
			var param1 = new List<KeyDataModel>();
			return View(model);
		}
		[HttpPost]
		public MvcHtmlString CreateMOP(List<KeyDataModel> param)
		{
			var mop = string.Empty;
			mop = @"the quick brown [{Very Long Parameter Name}] fox  [{ Very Long Parameter Name:""(+1)""}] [{ Very Long Parameter Name:""(2)""}]  [{ Very Long Parameter Name:""(-2)""}]  jump [{var 2:""12345""}] another [{var3:""ip route {0} 21.1.1.""}] 
// this is a comment 
";
			var x2 = mop.KeyParserToJSONString();
			var model = StringConfigExtensions.ConvertKeyValueToKeyData(x2, false);
			foreach (var item in model)
			{
				// SingleOrDefault throws if two posted items share a UniqueKey. Items with no
				// posted match are skipped, and their placeholder text stays in the output.
				var x = param.SingleOrDefault(p => p.UniqueKey == item.UniqueKey);
				if (x != null)
				{
					item.InputValue = x.InputValue;
					if (!string.IsNullOrEmpty(item.CalculatedValue))
					{
						// Replace swaps every occurrence of the placeholder text, so identical
						// placeholders all get the same value.
						mop = mop.Replace(item.UserKeyValue, item.CalculatedValue);
					}
				}
			}


			// This runs after substitution, so only unfilled placeholders are wrapped in red.
			mop = mop.Replace("[{", @"<span style=""color:Red;font-weight:bold;"">[{").Replace("}]", "}]</span>");
			var x1 = mop.ColorizeCommentsWith(new[] { "//", "!" }, "color:Green; font-weight:bold");
			mop = x1.ColorizeCommentsWith(new[] { "/*" }, "color:#3399FF");
			mop = @"<h2><div id=""mopTitle"">MOP TITLE</div></h2>" + mop;
			return MvcHtmlString.Create(mop.ToHtml());
		}

		[HttpPost]
		[ValidateInput(false)]
		public string SaveMOP(string title, string mop)
		{
			var ret = "Save Successfully ";
			string path = AppDomain.CurrentDomain.BaseDirectory + "App_Data\\DataStore\\MOPs\\";

			if (string.IsNullOrEmpty(title))
			{
				title = "MOP";
			}

			// The name is the slugged title, then the local time to the second, then _mop.htm.
			// WriteAllText overwrites, so two saves of one title within the same second keep only
			// the last.
			var fileName = title.ToSlug() + String.Format("_{0:yyyyMMddHHmmss}_mop", DateTime.Now) + ".htm";

			try
			{
				
				System.IO.File.WriteAllText(path + fileName, mop);
			}
			catch (Exception ex)
			{
				ret = "Unable to save! Error saving file!";
			}

			return ret;
		}

	}
}
