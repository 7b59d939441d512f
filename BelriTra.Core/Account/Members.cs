/*
 * Defines the member account entity that is keyed by UserId. Both constructors set the same audit
 * defaults, so each new member starts disabled and not inactive. Its expiry is set three years
 * ahead, and DateInactiveSet is set one hour before creation. The parameterless constructor
 * generates a fresh Guid, and the other one keeps the caller's id. The optional one-to-one link to
 * ScreenSetting is configured in MembershipDb.OnModelCreating.
 */
using System;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Xml.Serialization;


namespace BelriTra.Core.Account
{
    public class Members
    {
        public Members()
        {
            DateCreated = System.DateTime.UtcNow;
            // All of these timestamps come from separate DateTime.UtcNow calls, so they can differ
            // by a few ticks.
            DateExpire = System.DateTime.UtcNow.AddYears(3);
            DateInactiveSet = System.DateTime.UtcNow.AddHours(-1);
            DateLastUpdated = System.DateTime.UtcNow;
            UserId = Guid.NewGuid();
            // Starting with IsDisabled true means a new member is disabled until some other code
            // clears the flag.
            IsDisabled = true;
            IsInactive = false;
        }

        public Members(Guid userId)
        {
            DateCreated = System.DateTime.UtcNow;
            DateExpire = System.DateTime.UtcNow.AddYears(3);
            DateInactiveSet = System.DateTime.UtcNow.AddHours(-1);
            DateLastUpdated = System.DateTime.UtcNow;
            UserId = userId;
            IsDisabled = true;
            IsInactive = false;

        } 


        [Key]
        public Guid UserId { get; set; }

        [Display(Name="Screen Name")]
        [StringLength(64)]
        public string ScreenName { get; set; }

        [Display(Name = "Display Name")]
        [StringLength(64)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Attributes.Email resolves to BelriTra.Core.Attributes.EmailAttribute, whose pattern
        /// requires a final domain label of two or more letters.
        /// </summary>
        [Attributes.Email(ErrorMessage="Not a valid email address!")]
        public string Email { get; set; }
        

        // Audit fileds
        public DateTime DateCreated { get; set; }
        public DateTime DateLastUpdated { get; set; }
        public DateTime DateInactiveSet { get; set; }
        public DateTime DateExpire { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsInactive { get; set; }

        public Guid ScreenRoleId { get; set; }
        public virtual ScreenRole ScreenRoles { get; set; }
        public virtual ScreenSetting ScreenSetting { get; set; }

    }


}
