using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.Inet
{

    /// <summary>
    /// Mop is "main options panel" and responsible for
    /// navigation between modules of every web site section
    /// this is Categories of modules
    /// like news, content, debates, tickets, etc.
    /// </summary>
    public class MopModuleCategory
    {

        /// <summary>
        /// Primary key. Nothing in this class assigns it, so the caller sets it.
        /// </summary>
        [Key]
        public Guid MopModuleCategoryId { get; set; }

        [StringLength(128)]
        public string Name { get; set; }

        [StringLength(256)]
        public string Details { get; set; }


        /// <summary>
        /// Virtually connected to MopModuleCategories table
        /// </summary>
        public virtual ICollection<MopModuleCategory> MopModuleCategories { get; set; }
    }

    /// <summary>
    /// Simple key and value pair
    /// </summary>
    public class KeyValueModel
    {
        /// <summary>
        /// Plain pair with no key attribute or length limits, unlike the stored KeyValue entity.
        /// </summary>
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
