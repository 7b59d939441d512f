/*
 * Entity row for one product line in a cart, keyed by RecordId, with a virtual Product navigation
 * that Entity Framework can override for lazy loading.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.ECommerce
{
    public class Cart
    {
        [Key]
        public int RecordId { get; set; }
        public string CartId { get; set; }
        public string UserId { get; set; }
        public string ProductId { get; set; }
        public int Count { get; set; }
        public DateTime DateCreated { get; set; }
        public virtual Product Product { get; set; }
    }
}
