using System;
using System.ComponentModel.DataAnnotations;

using BelriTra.Core.Interfaces;

namespace BelriTra.Core.Models
{
    /// <summary>
    /// Stored entry: Key and Label are capped at 128 characters, Description at 256, and Value has
    /// no length limit.
    /// </summary>
    public class KeyValue : IKeyValue
    {

        /// <summary>
        /// Unique identifier for item
        /// </summary>
        [Key]
        public Guid Id { get; set; }


        /// <summary>
        /// Special naming key
        /// </summary>
        [StringLength(128)]
        public string Key { get; set; }


        /// <summary>
        /// Special name for someting
        /// </summary>
        [StringLength(128)]
        public string Label { get; set; }


        /// <summary>
        /// Special value for something
        /// </summary>
        [MaxLength]
        public string Value { get; set; }


        /// <summary>
        /// Additional description
        /// </summary>
        [StringLength(256)]
        public string Description { get; set; }
    }
}
