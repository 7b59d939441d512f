using System;
using System.ComponentModel.DataAnnotations;

namespace BelriTra.Core.Account
{
    /// <summary>
    /// Role of a member's screen (Members.ScreenRoleId)
    /// </summary>
    public class ScreenRole
    {
        [Key]
        public Guid ScreenRoleId { get; set; }
    }

    /// <summary>
    /// Settings of a member's screen, keyed by the member's UserId
    /// </summary>
    public class ScreenSetting
    {
        /// <summary>
        /// Because the key is the member's UserId, each member has at most one settings row.
        /// </summary>
        [Key]
        public Guid UserId { get; set; }
    }

    /// <summary>
    /// Carries only its Guid key here.
    /// </summary>
    public class AccountAttribute
    {
        [Key]
        public Guid AccountAttributeId { get; set; }
    }
}
