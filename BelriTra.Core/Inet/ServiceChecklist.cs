/*
 * Entity Framework entity for a named service checklist keyed by a Guid, with virtual collections
 * linking it to MopModule and ServiceProduct records.
 */
namespace BelriTra.Core.Inet
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Security;

    public class ServiceChecklist
    {
        [Key]
        public Guid ServiceChecklistId { get; set; }
        public string Name { get; set; }

        public virtual ICollection<MopModule> ServiceModules{get;set;}
        public virtual ICollection<ServiceProduct> ServiceProducts { get; set; }

    }
}
