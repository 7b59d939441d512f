/*
 * Defines a product entity keyed by a string ProductId. It holds a name, details, a list price, an
 * image URL, and a navigation list of the order details that reference it.
 */
using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.ECommerce
{
    public class Product
    {
        [Key]
        public string ProductId { get; set; }
        public string Name { get; set; }
        public string Details { get; set; }

        [Required(ErrorMessage = "Price is required")]
        public decimal ListPrice { get; set; }

        public string ImageUrl { get; set; }

        public virtual System.Collections.Generic.List<OrderDetail> OrderDetails { get; set; }

    }
}
