using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace BelriTra.Core.Inet
{
    /// <summary>
    /// Launch modules from MopModule
    /// run only one template.  This will be the start of an MVC implementation.  It all comes down
    /// to ___Area/Controller/Action
    /// </summary>
    public class MopModule
    {
        [Key]
        public Guid MopModuleId { get; set; }

        [StringLength(256)]
        public string Title { get; set; }

        public Guid MopModuleGroupId { get; set; }

        /// <summary>
        /// AllowHtml lets model binding accept markup in Template without request validation
        /// rejecting it.
        /// </summary>
        [AllowHtml]
        [MaxLength()]
        public string Template { get; set; }
        public string Notes { get; set; }
        [StringLength(64)]
        public string CreatedBy { get; set; }
        [StringLength(64)]
        public string UpdatedBy { get; set; }

        /// <summary>
        /// key/values should include: 
        /// MaxInput - max imput that can be processed
        /// IsMessageCreator - can generate message templates
        /// CanHaveSubModule - can this module have sub modules?
        /// DisplayColumnLabels - for forms, list the columns or let webstation do it
        /// </summary>
        [MaxLength()]
        public string Attributes { get; set; }

        public DateTime DateCreated { get; set; }
        public DateTime DateUpdated { get; set; }

        /// <summary>
        /// Computed on every read: Template is reparsed for "[{" … "}]" markers each time, so cache
        /// the result when looping.
        /// </summary>
        public List<string> ParsedVariables { get { return (StringConfigExtensions.KeyParser(Template, "[{", "}]")); } }

        public virtual MopModuleGroup MopModuleGroup { get; set; }
        public virtual ICollection<MopInputData> MopInputData { get; set; }
    }
}
