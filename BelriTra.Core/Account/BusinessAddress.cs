/*
 * Holds one business's postal address and contact numbers as a data-annotated entity, with a Guid
 * key and length, required and pattern attributes that drive validation and form labels.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Account
{
    public class BusinessAddress
    {
        /// <summary>
        /// Stamps DateUpdated with the current UTC time on construction; when Entity Framework
        /// loads a row, it assigns the stored value afterwards and replaces this stamp.
        /// </summary>
        public BusinessAddress()
        {
            DateUpdated = DateTime.UtcNow;
        }

        [Key]
        public Guid BusinessAddressId { get; set; }

        [StringLength(64)]
        public String Name { get; set; }

        [StringLength(30)]
        [Display(Name = "Street No")]
        public String StreetNo { get; set; }

        [Display(Name = "Street Name")]
        [StringLength(64)]
        public String StreetName { get; set; }

        [StringLength(30)]
        [Display(Name = "Suite No")]
        public String SuiteNo { get; set; }

        [StringLength(64)]
        [Display(Name = "City")]
        public String City { get; set; }

        /// <summary>
        /// This is the only required field, limited to two characters, and validation fails with
        /// the given message when it is missing.
        /// </summary>
        [Required(ErrorMessage = "Your country is required")]
        [Display(Name = "Country")]
        [StringLength(2)]
        public String Country { get; set; }

        [Display(Name = "State or Province")]
        [StringLength(4)]
        public String State { get; set; }

        [StringLength(12)]
        [Display(Name = "Postal Code")]
        public String PostalCode { get; set; }

        /// <summary>
        /// The pattern accepts digits only, so spaces, dashes or a leading plus fail; an empty
        /// value passes because the field is not required.
        /// </summary>
        [Display(Name = "Cell Phone")]
        [StringLength(20)]
        [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
        public String MobilePhone { get; set; }

        [StringLength(256)]
        [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
        [Display(Name = "Business Phone")]
        public String BusinessNo { get; set; }

        [Display(Name = "Fax No")]
        [StringLength(256)]
        [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
        public String FaxNo { get; set; }

        [StringLength(256)]
        [Display(Name = "Toll Free")]
        [RegularExpression("^[0-9]+$", ErrorMessage = "Not valid")]
        public String TollFree { get; set; }

        [StringLength(1000)]
        public String OtherContact { get; set; }

        public DateTime DateUpdated { get; set; }



    }
}
