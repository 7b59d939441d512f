// Stand-in for the membership provider (machine.config's default, SqlMembershipProvider, needs SQL Server):
// GetUser reads the project's own DefaultConnection context, Users with their Memberships; the rest is not supported.
using System;
using System.Linq;
using System.Web.Security;
using BelriTra.Core.Repository;

namespace BelriTra.Stubs
{
    public class DefaultConnectionMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// userIsOnline is ignored, so the user's last-activity date is never refreshed here,
        /// whereas SqlMembershipProvider updates it when the flag is true; the lookup also matches
        /// the name across all users, unlike SqlMembershipProvider, which looks only within its
        /// ApplicationName.
        /// </summary>
        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            using (var db = new DefaultConnection())
            {
                var user = db.Users.SingleOrDefault(p => p.UserName == username);
                if (user == null)
                    return null;
                var membership = db.Memberships.Find(user.UserId) ?? new BelriTra.Core.Account.Memberships();
                return new MembershipUser(Name, user.UserName, user.UserId, membership.Email, membership.PasswordQuestion, membership.Comment,
                    membership.IsApproved, membership.IsLockedOut, membership.CreateDate, membership.LastLoginDate, user.LastActivityDate,
                    membership.LastPasswordChangedDate, membership.LastLockoutDate);
            }
        }

        public override string ApplicationName { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override bool EnablePasswordReset { get { throw new NotSupportedException(); } }
        public override bool EnablePasswordRetrieval { get { throw new NotSupportedException(); } }
        public override int MaxInvalidPasswordAttempts { get { throw new NotSupportedException(); } }
        public override int MinRequiredNonAlphanumericCharacters { get { throw new NotSupportedException(); } }
        public override int MinRequiredPasswordLength { get { throw new NotSupportedException(); } }
        public override int PasswordAttemptWindow { get { throw new NotSupportedException(); } }
        public override MembershipPasswordFormat PasswordFormat { get { throw new NotSupportedException(); } }
        public override string PasswordStrengthRegularExpression { get { throw new NotSupportedException(); } }
        public override bool RequiresQuestionAndAnswer { get { throw new NotSupportedException(); } }
        public override bool RequiresUniqueEmail { get { throw new NotSupportedException(); } }
        public override bool ChangePassword(string username, string oldPassword, string newPassword) { throw new NotSupportedException(); }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
        public override bool ValidateUser(string username, string password) { throw new NotSupportedException(); }
    }
}
