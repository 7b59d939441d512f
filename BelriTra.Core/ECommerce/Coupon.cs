/*
 * Holds one coupon record: its owner, texts, category data, discount amounts, validity window,
 * view and print counters, and a status with an optional deletion time. Data annotations cap the
 * string lengths and mark CouponId as the key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BelriTra.Core.ECommerce
{
  /// <summary>
  /// Coupon
  /// </summary>
  public class Coupon
  {
    [Key]
    public Guid CouponId { get; set;}

    public Guid UserId { get; set;}

    [StringLength(255)]
    public string Title { get; set; }

    public string CategoryId { get; set; }
    public string CategoryTags { get; set; }

    [StringLength(255)]
    public string CouponLogoUrl { get; set; }

    [StringLength(1000)]
    public string Info { get; set; }

    [StringLength(1000)]
    public string Terms { get; set; }

    /// <summary>
    /// A fixed discount and a percentage are both stored as whole numbers, and nothing here links
    /// or checks them against each other.
    /// </summary>
    public int DiscountPrice { get; set; }
    public int DiscountPercent { get; set; }

    public DateTime DateCreated { get; set; }
    public DateTime DateCouponValidStart { get; set; }
    public DateTime DateCouponValidExpire { get; set; }

    /// <summary>
    /// Statistics for page views
    /// </summary>
    public long Views { get; set; }
    /// <summary>
    /// This is a second counter beside Views, and like it a long.
    /// </summary>
    public long Print { get; set; }

    /// <summary>
    /// Status
    /// </summary>
    [StringLength(30)]
    public string Status { get; set; }

    /// <summary>
    /// Time of deletion, if deleted
    /// </summary>
    public DateTime?  DateDeleted { get; set; }
  }
}
