using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.ECommerce
{
    public class OrderDetail
    {
        [Key]
        public int OrderDetailId { get; set; }

        /// <summary>
        /// OrderId and the Order navigation below point at the same order.
        /// </summary>
        public int OrderId { get; set; }
        public string ProductId { get; set; }
        public int Quantity { get; set; }
        /// <summary>
        /// The price is stored on each line, separate from Product.ListPrice.
        /// </summary>
        public decimal UnitPrice { get; set; }

        //virtual key are special in EF , for navigation to other tables
        public virtual Product Product { get; set; }
        public virtual Order Order { get; set; }
    }
}
