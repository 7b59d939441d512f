/*
 * Entity for one tag: a Guid key, a Base64Id string, a name, a slug and a URL, each length-capped.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Journal
{
    public class Taxonomy
    {
        [Key]
        public Guid TaxonomyId { get; set; }

        [StringLength(128)]
        public String Base64Id { get; set; }

        [StringLength(50)]
        public String TagName { get; set; }

        [StringLength(256)]
        public String TagSlug { get; set; }

        [StringLength(256)]
        public String Url { get; set; }
    }
}
