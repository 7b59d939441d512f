using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.ApplicationServices;
using System.Web.Security;

namespace BelriTra.Core.Account
{
    /// <summary>
    /// This makes a nice extension of the .Net User table combining number of post with the user
    /// works well to track activity
    /// </summary>
    public class Users
    {
        #region Basic MembershipUser Properties

        /// <summary>
        /// Applications the id.
        /// </summary>
        public Guid ApplicationId { get; set; }

        /// <summary>
        /// Unique User Id
        /// </summary>
        [Key]
        public Guid UserId { get; set; }

        /// <summary>
        /// User Name
        /// </summary>
        [StringLength(50)]
        public string UserName { get; set; }

        /// <summary>
        /// allows the admin to flag anonymous users
        /// </summary>
        public bool IsAnonymous { get; set; }

        /// <summary>
        /// Last Modified Date
        /// </summary>
        public DateTime LastActivityDate { get; set; }
        #endregion

        //membership data for this user
        public virtual Memberships Membership { get; set; }
        //collection of roles for this user (across modules)
        public virtual ICollection<Roles> roles { get; set; }
    }

    /// <summary>
    /// Form model for changing login details. All four fields are [Required], so model validation
    /// fails when any of them is missing or empty.
    /// </summary>
    public class LoginUpdateModel
    {
        /// <summary>
        /// Screen Name
        /// </summary>
        [Display(Name = "Screen Name")]
        [Required]
        public string UserName { get; set; }

        /// <summary>
        /// DataType.EmailAddress only hints at display and editor templates. It does not check the
        /// address format by itself.
        /// </summary>
        [Required]
        [DataType(DataType.EmailAddress)]
        [Display(Name = "Membership Email")]
        public string Email { get; set; }

        [Display(Name = "Password Question")]
        [Required]
        public string PasswordQuestion { get; set; }

        [Required]
        [Display(Name = "Password Answer")]
        public string PasswordAnswer { get; set; }
    }
}
