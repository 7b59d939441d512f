/*
 * Serves a paged grid of MopInputData records. Index renders the page shell with its paging state,
 * and GridData returns one sorted page of rows plus the total count in a response header. Create
 * and Edit return the Edit form; after a valid save they render the saved record through the
 * GridData partial as a single row, and on invalid input they re-render the form. All actions
 * share one database context, which is released when the controller is disposed.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Inet;

namespace BelriTra.Web.Areas.Inet.Controllers
{
    public class MopInputDataController : Controller
    {
        /// <summary>
        /// Every action reads and writes through this one instance, and Dispose releases it.
        /// </summary>
        private IPServiceDb db = new IPServiceDb();

        public ViewResult Index(int start = 0, int itemsPerPage = 20, string orderBy = "MopInputDataId", bool desc = false)
        {
            // Only the total and the paging state go to the view; the rows themselves are loaded
            // through GridData.
            ViewBag.Count = db.MopInputData.Count();
            ViewBag.Start = start;
            ViewBag.ItemsPerPage = itemsPerPage;
            ViewBag.OrderBy = orderBy;
            ViewBag.Desc = desc;
            return View();
        }

        public ActionResult GridData(int start = 0, int itemsPerPage = 20, string orderBy = "MopInputDataId", bool desc = false)
        {
            Response.AppendHeader("X-Total-Row-Count", db.MopInputData.Count().ToString());
            // A name that isn't a property of MopInputData, such as "Foo", falls back to sorting
            // by MopInputDataId.
            if (orderBy == null || typeof(MopInputData).GetProperty(orderBy) == null)
                orderBy = "MopInputDataId";
            ObjectQuery<MopInputData> query = ((IObjectContextAdapter)db).ObjectContext.CreateObjectSet<MopInputData>();
            // Builds an Entity SQL ordering: orderBy "MopInputDataId" with desc true gives
            // "it.MopInputDataId desc". Ordering comes before Skip, which LINQ to Entities
            // requires.
            query = query.OrderBy("it." + orderBy + (desc ? " desc" : ""));
            // With start 40 and itemsPerPage 20, rows 41 to 60 are returned.
            return PartialView(query.Skip(start).Take(itemsPerPage));
        }

        public ActionResult RowData(Guid id)
        {
            var mopinputdata = db.MopInputData.Find(id);
            return PartialView("GridData", new[] { mopinputdata });
        }

        public ActionResult Create()
        {
            return PartialView("Edit");
        }

        [HttpPost]
        public ActionResult Create(MopInputData mopinputdata)
        {
            if (ModelState.IsValid)
            {
                // The key is assigned here, replacing any posted id.
                mopinputdata.MopInputDataId = Guid.NewGuid();
                db.MopInputData.Add(mopinputdata);
                db.SaveChanges();
                return PartialView("GridData", new[] { mopinputdata });
            }

            return PartialView("Edit", mopinputdata);
        }

        public ActionResult Edit(Guid id)
        {
            var mopinputdata = db.MopInputData.Find(id);
            return PartialView(mopinputdata);
        }

        [HttpPost]
        public ActionResult Edit(MopInputData mopinputdata)
        {
            if (ModelState.IsValid)
            {
                // The posted entity is attached as fully modified, so all of its columns overwrite
                // the stored row without loading it first.
                db.Entry(mopinputdata).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return PartialView("GridData", new[] { mopinputdata });
            }

            return PartialView(mopinputdata);
        }

        [HttpPost]
        public void Delete(Guid id)
        {
            var mopinputdata = db.MopInputData.Find(id);
            db.MopInputData.Remove(mopinputdata);
            db.SaveChanges();
        }

        protected override void Dispose(bool disposing)
        {
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
