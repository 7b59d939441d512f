/*
 * An admin controller for MopModuleGroup records, backed by one IPServiceDb context that lives as
 * long as the controller. Index passes paging and sort settings to its view, and GridData returns
 * one sorted page of rows. RowData, Create and Edit return a one-row GridData partial so a grid
 * can show or replace a single row. GET Create, GET Edit and invalid posts return the Edit partial
 * instead, and Delete removes a record by id without returning content.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using BelriTra.Core.Inet;

namespace BelriTra.Web.Areas.Inet.Controllers
{ 
    public class MopModuleGroupAdminController : Controller
    {
        /// <summary>
        /// All actions share this context, and Dispose releases it.
        /// </summary>
        private IPServiceDb db = new IPServiceDb();

        //
        // GET: /Inet/MopModuleGroupAdmin/

        public ViewResult Index(int start = 0, int itemsPerPage = 20, string orderBy = "MopModuleGroupId", bool desc = false)
        {   
            ViewBag.Count = db.MopModuleGroup.Count();
            ViewBag.Start = start;
            ViewBag.ItemsPerPage = itemsPerPage;
            ViewBag.OrderBy = orderBy;
            ViewBag.Desc = desc;
            return View();
        }

        public ActionResult GridData(int start = 0, int itemsPerPage = 20, string orderBy = "MopModuleGroupId", bool desc = false)
        {
            // The count covers the whole table regardless of start, so the client can work out how
            // many pages there are.
            Response.AppendHeader("X-Total-Row-Count", db.MopModuleGroup.Count().ToString());
            
            System.Data.Entity.Core.Objects.ObjectQuery<MopModuleGroup> set = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)db).ObjectContext.CreateObjectSet<MopModuleGroup>();

            // An unknown name falls back to the key, case ignored: "xyz" becomes
            // "MopModuleGroupId" if MopModuleGroup has no public property of that name.
            if (typeof(MopModuleGroup).GetProperty(orderBy ?? "", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) == null)
            {
                orderBy = "MopModuleGroupId";
            }

            // This builds an Entity SQL ordering on the alias "it": orderBy "MopModuleGroupId"
            // with desc true gives "it.MopModuleGroupId desc".
            set = set.OrderBy("it." + orderBy + (desc ? " desc" : ""));

            // With start 40 and itemsPerPage 20, this returns rows 41 to 60 in sort order.
            return PartialView(set.Skip(start).Take(itemsPerPage));
        }

        public ActionResult RowData(Guid id)
        {
            MopModuleGroup mopmodulegroup = db.MopModuleGroup.Find(id);
            return PartialView("GridData", new MopModuleGroup[] { mopmodulegroup });
        }

        //
        // GET: /Inet/MopModuleGroupAdmin/Create

        public ActionResult Create()
        {
            return PartialView("Edit");
        } 

        //
        // POST: /Inet/MopModuleGroupAdmin/Create

        [HttpPost]
        public ActionResult Create(MopModuleGroup mopmodulegroup)
        {
            if (ModelState.IsValid)
            {
                // The key is always set here, replacing any id that was posted.
                mopmodulegroup.MopModuleGroupId = Guid.NewGuid();
                
                db.MopModuleGroup.Add(mopmodulegroup);
                db.SaveChanges();
                return PartialView("GridData", new MopModuleGroup[] { mopmodulegroup });
            }
            return PartialView("Edit", mopmodulegroup);
        }
        
        //
        // GET: /Inet/MopModuleGroupAdmin/Edit/5
 
        public ActionResult Edit(Guid id)
        {
            MopModuleGroup mopmodulegroup = db.MopModuleGroup.Find(id);
            return PartialView(mopmodulegroup);
        }

        //
        // POST: /Inet/MopModuleGroupAdmin/Edit/5

        [HttpPost]
        public ActionResult Edit(MopModuleGroup mopmodulegroup)
        {
            if (ModelState.IsValid)
            {
                // Marking the posted object Modified makes SaveChanges update all of its columns
                // without loading the row first.
                db.Entry(mopmodulegroup).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return PartialView("GridData", new MopModuleGroup[] { mopmodulegroup });
            }
            return PartialView(mopmodulegroup);
        }

        //
        // POST: /Inet/MopModuleGroupAdmin/Delete/5

        [HttpPost]
        public void Delete(Guid id)
        {            
            MopModuleGroup mopmodulegroup = db.MopModuleGroup.Find(id);
            db.MopModuleGroup.Remove(mopmodulegroup);
            db.SaveChanges();
        }

        protected override void Dispose(bool disposing)
        {
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
