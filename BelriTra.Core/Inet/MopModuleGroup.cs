/*
 * Entity for a named group of modules inside one category; MopModuleCategoryId is the foreign key
 * behind the category navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Inet
{
    public class MopModuleGroup
    {
        #region Properties

        [Key]
        public Guid MopModuleGroupId { get; set; }
        public Guid MopModuleCategoryId { get; set; }

        [StringLength(128)]
        public String Name { get; set; }

        [StringLength(256)]
        public String Details { get; set; }

        #endregion Properties

        #region Navigation Properties
        /// <summary>
        /// Virtual navigations let Entity Framework build proxies that lazy-load related modules
        /// and the category.
        /// </summary>
        public virtual ICollection<MopModule> MopModules { get; set; }
        public virtual MopModuleCategory MopModuleCategory { get; set; }

        #endregion Navigation Properties
    }
}
