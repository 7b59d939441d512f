/*
 * Entity Framework entity for a business: a Guid key, the owning user's id, two category ids,
 * length-limited text and logo URL fields, and the business's addresses.
 */
namespace BelriTra.Core.Account
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity;
    using System.Collections.Generic;

    public class Business
    {
        [Key]
        public Guid BusinessId { get; set; }

        public Guid UserId { get; set; }

        [StringLength(256)]
        public string BusinessName { get; set; }

        [StringLength(256)]
        public string Slogan { get; set; }

        [StringLength(1000)]
        public string ShortProfile { get; set; }

        [StringLength(256)]
        public string SmallLogoUrl { get; set; }

        [StringLength(256)]
        public string LargeLogoUrl { get; set; }

        public Guid CategoryId { get; set; }

        public Guid CategeoryId2 { get; set; }

        /// <summary>
        /// Virtual so that Entity Framework can override it in a proxy class that loads the
        /// addresses when they are first read.
        /// </summary>
        public virtual ICollection<BusinessAddress> Address { get; set; }


    }

}
