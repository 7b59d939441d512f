/*
 * Entity for one user's membership record: the stored password with its format and salt, a
 * recovery question and answer, approval and lockout flags, and dates and counters for logins,
 * password changes and failed attempts.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Account
{
    public class Memberships
    {
        
        public Guid ApplicationId { get; set; }

        /// <summary>
        /// UserId is the primary key, so each user has at most one membership row.
        /// </summary>
        [Key]
        public Guid UserId { get; set; }

        [StringLength(128)]
        public string Password { get; set; }

        /// <summary>
        /// Nullable, unlike the date fields, so an unknown format stays null rather than becoming
        /// zero; the failed-attempt counts below follow the same pattern.
        /// </summary>
        public Nullable<int> PasswordFormat { get; set; }

        [StringLength(128)]
        public string PasswordSalt { get; set; }

        [StringLength(256)]
        public string Email { get; set; }

        [StringLength(256)]
        public string PasswordQuestion { get; set; }

        [StringLength(128)]
        public string PasswordAnswer { get; set; }

        public bool IsApproved { get; set; }

        public bool IsLockedOut { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime LastLoginDate { get; set; }

        public DateTime LastPasswordChangedDate { get; set; }

        public DateTime LastLockoutDate { get; set; }

        public Nullable<int> FailedPasswordAttemptCount { get; set; }

        public DateTime FailedPasswordAttemptWindowStart { get; set; }

        public Nullable<int> FailedPasswordAnswerAttemptCount { get; set; }

        public DateTime FailedPasswordAnswerAttemptWindowsStart { get; set; }

        [StringLength(256)]
        public string Comment { get; set; }

        /// <summary>
        /// Navigation to the owning user; it is virtual so a lazy-loading proxy can override it.
        /// </summary>
        public virtual Users User { get; set; }

        
    }
}
