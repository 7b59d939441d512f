using System;
using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.Journal
{
    /// <summary>
    /// contain information about FAQ (Faq is a question and an answel to that question)
    /// with IDentifier
    /// </summary>
    public class Faq
    {

        [Key]
        public long FaqId { get; set; }

        /// <summary>
        /// Required never fails on a non-nullable Guid, because it always has a value.
        /// </summary>
        [Required]
        public Guid FaqGroupId { get; set; }

        [Required]
        [StringLength(500)]
        public string Question { get; set; }

        [Required]
        [StringLength(1024)]
        public string Answer { get; set; }
        
        /// <summary>
        /// No length attribute, so this is unbounded, unlike Answer, which is capped at 1024.
        /// </summary>
        public string LongAnswer { get; set; }
        
        /// <summary>
        /// Not set by this class. The caller assigns it.
        /// </summary>
        public DateTime DateUpdated { get; set; }


        /// <summary>
        /// Virtually connected to FaqGroup table
        /// </summary>
        public virtual FaqGroup FaqGroup { get; set; }
    }
}
