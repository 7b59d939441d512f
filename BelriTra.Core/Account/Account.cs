using System;
using System.ComponentModel.DataAnnotations;


namespace BelriTra.Core.Account
{
    /// <summary>
    /// Account information.
    /// </summary>
    public class Registry : IRegistry
    {
        /// <summary>
        /// Identifies user account (the same as MembershipUser.ProviderUserKey)
        /// </summary>
        [Key]
        public Guid UserId { get; set; }

        /// <summary>
        /// displayed to a user as a link to their user account... display ScreenName in a hyper link to that user's profile display name, like: dersu21 or iScreenName
        /// </summary>
        [StringLength(128)]
        public string ScreenName { get; set; }

        /// <summary>
        /// User's residence country
        /// </summary>
        [StringLength(2)]
        public string CountryCode { get; set; }

        /// <summary>
        /// css Layout context
        /// </summary>
        [StringLength(30)]
        public string LayOut { get; set; }

        /// <summary>
        /// made account not active (ban)
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// marks the account as priority
        /// </summary>
        public bool IsPriority { get; set; }
    }

    /// <summary>
    /// contains user's profile personal information
    /// </summary>
    public class Personal
    {

        /// <summary>
        /// indentifies user account (the same as MembershipUser.ProviderUserKey)
        /// </summary>
        [Key]
        public Guid UserId { get; set; }


        /// <summary>
        /// most sites require a first name.
        /// </summary>
        [StringLength(64)]
        [Required(ErrorMessage = "First Name is required")]
        [Display(Name = "First Name")]
        public string FirstName { get; set; }


        /// <summary>
        /// most sites require a last name.
        /// </summary>
        [Display(Name = "Last Name")]
        [Required(ErrorMessage = "Last Name is required")]
        [StringLength(64)]
        public string LastName { get; set; }


        /// <summary>
        /// some sites like FaceBook like to ask for it.
        /// </summary>
        [StringLength(64)]
        [Display(Name = "Father LastName")]
        public string FatherLastName { get; set; }


        /// <summary>
        /// some sites like FaceBook like to ask for it.
        /// </summary>
        [StringLength(128)]
        [Display(Name = "Mother LastName")]
        public string MotherLastName { get; set; }


        /// <summary>
        /// some sites like FaceBook like to ask for it.
        /// </summary>
        [Display(Name = "Husband LastName")]
        [StringLength(128)]
        public string HusbandLastName { get; set; }


        /// <summary>
        /// user's gender as a single character code.
        /// </summary>
        [Display(Name = "Gender")]
        [StringLength(1)]
        public string Gender { get; set; }

        /// <summary>
        /// most sites require a DOB.
        /// </summary>
        [Display(Name = "Birth Month")]
        [StringLength(2)]
        public string BirthMonth { get; set; }


        /// <summary>
        /// Some services require a detailed DOB.
        /// </summary>
        [Display(Name = "Birth Day")]
        [StringLength(2)]
        public string BirthDay { get; set; }


        /// <summary>
        /// Some services require a detailed DOB.
        /// </summary>
        [Display(Name = "Birth Year")]
        [StringLength(4)]
        public string BirthYear { get; set; }


        /// <summary>
        /// most sites have a place for you to describe yourself.
        /// </summary>
        [StringLength(2000)]
        public string ShortBio { get; set; }


        /// <summary>
        /// date the profile was created (UTC)
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// date the profile was last updated (UTC)
        /// </summary>
        public DateTime DateLastUpdated { get; set; }


        /// <summary>
        /// contain information about address Address ID 
        /// </summary>
        public Guid AddressId { get; set; }


        /// <summary>
        /// Virtually connected to Address table
        /// </summary>
        public virtual Address Address { get; set; }

        /// <summary>
        /// Generates a fresh random UserId, so the profile is not tied to any existing account. Use
        /// the Guid overload to share an account's key.
        /// </summary>
        public Personal()
        {
            // Both stamps are taken in UTC from separate clock reads, so DateLastUpdated can be a
            // tick later than DateCreated.
            DateCreated = DateTime.UtcNow;
            DateLastUpdated = DateTime.UtcNow;
            UserId = Guid.NewGuid();
        }

        /// <summary>
        /// Use this overload when the profile belongs to an existing account, so that Personal and
        /// Registry share the same UserId.
        /// </summary>
        public Personal(Guid userId)
        {
            // These set the same UTC timestamps as the parameterless constructor. Callers that
            // update the profile must set DateLastUpdated themselves, because nothing here
            // refreshes it.
            this.DateCreated = DateTime.UtcNow;
            this.DateLastUpdated = DateTime.UtcNow;
            // The given id is stored as is, with no check for an existing account.
            this.UserId = userId;
        }
    }
}
