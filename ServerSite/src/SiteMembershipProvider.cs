/*
 * Membership provider that finds each member by e-mail address through UserService and checks
 * passwords against the forms credentials. GetUser builds a MembershipUser from the matching row,
 * and ValidateUser accepts a login only when GetUser finds the user and the credentials match. The
 * policy properties are fixed constants, and every other member throws NotSupportedException.
 */
using System;
using System.Web.Security;
using DRANEREL.Application.Organization.Service;

namespace ServerSite
{
    /// <summary>
    /// Membership over the Users table: a member is the user row with that e-mail address, and its
    /// UserID is the provider key, as UserService reads it. Passwords are the site's forms
    /// credentials in web.config. Only reading and validating users is supported.
    /// </summary>
    public class SiteMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// The e-mail address serves as both the user name and the e-mail; the provider key is the
        /// UserID. The member is approved and not locked out. Every date except CreateDate is
        /// DateTime.MinValue. Null is returned when no row has that address.
        /// </summary>
        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            var user = new UserService().GetUserByEmail(username);
            return user == null ? null : new MembershipUser(Name, user.EmailAddress, user.UserID, user.EmailAddress, null, null,
                true, false, user.CreateDate, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
        }

        public override bool ValidateUser(string username, string password)
        {
            // Because && short-circuits, the forms credentials are checked only for an address
            // that has a user row. A password that matches still fails when the row is missing.
            return GetUser(username, false) != null && FormsAuthentication.Authenticate(username, password);
        }

        public override string ApplicationName { get; set; }
        public override bool EnablePasswordRetrieval => false;
        public override bool EnablePasswordReset => false;
        public override bool RequiresQuestionAndAnswer => false;
        public override int MaxInvalidPasswordAttempts => 0;
        public override int PasswordAttemptWindow => 0;
        /// <summary>
        /// Unique e-mail addresses follow from the address being the user name.
        /// </summary>
        public override bool RequiresUniqueEmail => true;
        /// <summary>
        /// The password limits below are all zero or null, and the format is Clear.
        /// </summary>
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Clear;
        public override int MinRequiredPasswordLength => 0;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override string PasswordStrengthRegularExpression => null;
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) => throw new NotSupportedException();
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override void UpdateUser(MembershipUser user) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => throw new NotSupportedException();
        /// <summary>
        /// Looking a user up by its UserID key throws, like every other write or search member
        /// below.
        /// </summary>
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
    }
}
