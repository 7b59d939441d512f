using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace BelriTra.Core.Account
{
  /// <summary>
  /// Types would will inherit from by base Address type
  /// </summary>
  public abstract class Address
  {
    /// <summary>
    /// Key
    /// </summary>
    [Key]
    public Guid AddressId { get; set; }
    
    /// <summary>
    /// Connect the Address to the UserAccount
    /// </summary>
    public Guid UserId { get; set; }  

    /// <summary>
    /// Optional - Name Person of Contact or Business
    /// </summary>
    [StringLength(50)]
    public string Name { get; set; }

    /// <summary>
    /// Street number
    /// </summary>
    [StringLength(80)]
    [Display(Name = "Street No")]
    public string StreetNo { get; set; }

    /// <summary>
    /// Street name
    /// </summary>
    [StringLength(80)]
     [Display(Name = "Street Name")]
    public string StreetName { get; set; }

    /// <summary>
    /// Optional
    /// </summary>
    [StringLength(30)]
    [Display(Name = "Suite No")]
    public string SuiteNo { get; set; }

    /// <summary>
    /// City
    /// </summary>
    [StringLength(80)]
    [Display(Name = "City")]
    public string City { get; set; }


    /// <summary>
    /// Required
    /// </summary>
    [Required(ErrorMessage = "Your country is required")]
    [Display(Name = "Country")]
    [StringLength(2)]
    public string Country { get; set; }

    /// <summary>
    /// State or province code
    /// </summary>
    [StringLength(4)]
    [Display(Name = "State or Province")]
    public string State { get; set; }

    /// <summary>
    /// Postal code
    /// </summary>
    [StringLength(12)]
    [Display(Name = "Postal Code")]
    public string PostalCode { get; set; }


    /// <summary>
    /// Cell Phone
    /// </summary>
    [Display(Name = "Cell Phone")]
    [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
    [StringLength(20)]
    public string MobilePhone { get; set; }

    /// <summary>
    /// Time of the last update
    /// </summary>
    public DateTime DateUpdated { get; set; }

  }

  /// <summary>
  /// Home Address
  /// </summary>
  public class HomeAddress : Address
  {
    /// <summary>
    /// Default Ctor
    /// </summary>
    public HomeAddress() 
    {
      // DateUpdated is stored in UTC. Code that compares or displays it must convert from UTC, not
      // from local time.
      this.DateUpdated = DateTime.UtcNow;
      // Each new instance gets its own key here, before any binding or save. This constructor
      // leaves UserId as Guid.Empty until a caller sets it.
      this.AddressId = Guid.NewGuid();
    }

    /// <summary>
    ///  Ctor
    /// </summary>
    public HomeAddress(Guid userId) 
    {
      // Ties the address to its owning user account. The update time and key are set the same way
      // as in the parameterless constructor.
      this.UserId = userId;
      // Stamped in UTC at construction. Any later edit has to set it again, because nothing here
      // updates it.
      this.DateUpdated = DateTime.UtcNow;
      // A fresh key for every instance, so two addresses built for the same user never share an
      // id.
      this.AddressId = Guid.NewGuid();
    }

    /// <summary>
    /// Home Phone
    /// </summary>
    [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
    [Display(Name = "Phone No")]
    [StringLength(256)]
    public string LandLine { get; set; }
  }

  /// <summary>
  /// Work Address
  /// </summary>
  public class WorkAddress : Address
  {
    /// <summary>
    /// Work Site Phone
    /// </summary>
    [Display(Name = "Business Phone")]
    [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
    [StringLength(256)]
    public string BusinessNo { get; set; }

    /// <summary>
    /// Work Site Fax
    /// </summary>
    [Display(Name = "Fax No")]
    [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
    [StringLength(256)]
    public string FaxNo { get; set; }
  }


}
