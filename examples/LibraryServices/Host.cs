using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Security;
using DRANEREL.Application;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.MVC.Filter;
using DRANEREL.Infrastructure.StaticHelpers;
using DRANEREL.Organization.Entity;
using log4net.ObjectRenderer;
using Microsoft.ApplicationInsights.Channel;

namespace LibraryServices
{
    // What the server's web application sets up around the library services, kept as small as the
    // example needs: its membership and role providers, the signed-in request, a clock,
    // Application Insights' channel, and controllers behind the role filters.

    /// <summary>
    /// Membership over the project's Users table: the user name is the e-mail address and the
    /// provider key the UserID, as UserService expects. The example has no password store: every
    /// user has the password the configuration names.
    /// </summary>
    public class UsersTableMembershipProvider : MembershipProvider
    {
        private string _password;

        public override void Initialize(string name, NameValueCollection config)
        {
            _password = config["password"];
            config.Remove("password");
            base.Initialize(name, config);
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            var user = new DranerelRepository<User>().FindByPredicate(u => u.EmailAddress == username);
            return user == null ? null : new MembershipUser(Name, user.EmailAddress, user.UserID, user.EmailAddress,
                null, null, true, false, user.CreateDate, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.MinValue);
        }

        public override bool ValidateUser(string username, string password) => password == _password && GetUser(username, false) != null;

        public override string ApplicationName { get; set; }
        public override bool EnablePasswordReset => false;
        public override bool EnablePasswordRetrieval => false;
        public override int MaxInvalidPasswordAttempts => 5;
        public override int MinRequiredNonAlphanumericCharacters => 0;
        public override int MinRequiredPasswordLength => 1;
        public override int PasswordAttemptWindow => 10;
        public override MembershipPasswordFormat PasswordFormat => MembershipPasswordFormat.Clear;
        public override string PasswordStrengthRegularExpression => null;
        public override bool RequiresQuestionAndAnswer => false;
        public override bool RequiresUniqueEmail => true;
        public override bool ChangePassword(string username, string oldPassword, string newPassword) => throw new NotSupportedException();
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string question, string answer) => throw new NotSupportedException();
        public override MembershipUser CreateUser(string username, string password, string email, string question, string answer, bool isApproved, object providerUserKey, out MembershipCreateStatus status) => throw new NotSupportedException();
        public override bool DeleteUser(string username, bool deleteAllRelatedData) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) => throw new NotSupportedException();
        public override int GetNumberOfUsersOnline() => 0;
        public override string GetPassword(string username, string answer) => throw new NotSupportedException();
        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline) => throw new NotSupportedException();
        public override string GetUserNameByEmail(string email) => email;
        public override string ResetPassword(string username, string answer) => throw new NotSupportedException();
        public override bool UnlockUser(string userName) => false;
        public override void UpdateUser(MembershipUser user) { }
    }

    /// <summary>
    /// Roles from the configuration: each further attribute of the provider entry is a role name
    /// whose value lists its users, comma-separated.
    /// </summary>
    public class ConfiguredRoleProvider : RoleProvider
    {
        private readonly Dictionary<string, string[]> _roles = new Dictionary<string, string[]>();

        public override void Initialize(string name, NameValueCollection config)
        {
            foreach (var role in config.AllKeys.Where(k => k != "type" && k != "description"))
            {
                _roles[role] = config[role].Split(',').Select(u => u.Trim()).ToArray();
            }
            base.Initialize(name, new NameValueCollection());
        }

        public override string[] GetRolesForUser(string username) => _roles.Where(r => r.Value.Contains(username)).Select(r => r.Key).ToArray();
        public override bool IsUserInRole(string username, string roleName) => GetRolesForUser(username).Contains(roleName);
        public override string[] GetAllRoles() => _roles.Keys.ToArray();
        public override string[] GetUsersInRole(string roleName) => _roles.TryGetValue(roleName, out var users) ? users : new string[0];
        public override bool RoleExists(string roleName) => _roles.ContainsKey(roleName);
        public override string ApplicationName { get; set; }
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override void CreateRole(string roleName) => throw new NotSupportedException();
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => throw new NotSupportedException();
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) => throw new NotSupportedException();
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
    }

    public static class Host
    {
        /// <summary>
        /// Makes the current thread act for the given user (null: nobody), as a host does outside
        /// a request: Membership then takes the user of the thread's principal.
        /// </summary>
        public static void SignIn(string userName)
        {
            Thread.CurrentPrincipal = userName == null ? new GenericPrincipal(new GenericIdentity(""), new string[0])
                : new GenericPrincipal(new GenericIdentity(userName, "Forms"), Roles.GetRolesForUser(userName));
        }

        /// <summary>A request to the host's root, signed in as the given user with the user's roles.</summary>
        public static HttpContext Request(string userName) => new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(TextWriter.Null))
        {
            User = new GenericPrincipal(new GenericIdentity(userName, "Forms"), Roles.GetRolesForUser(userName))
        };
    }

    /// <summary>
    /// Writes an exception logged as the message by its message only, for a short console log.
    /// </summary>
    public class ExceptionMessageRenderer : IObjectRenderer
    {
        public void RenderObject(RendererMap rendererMap, object obj, TextWriter writer) => writer.Write($"{obj.GetType().Name}: {((Exception)obj).Message}");
    }

    public class Clock : IDateTime
    {
        public DateTime Now => DateTime.Now;
    }

    /// <summary>
    /// Application Insights' channel, keeping the items instead of sending them anywhere.
    /// </summary>
    public class TelemetryRecorder : ITelemetryChannel
    {
        public List<ITelemetry> Items { get; } = new List<ITelemetry>();
        public bool? DeveloperMode { get; set; }
        public string EndpointAddress { get; set; }
        public void Send(ITelemetry item) => Items.Add(item);
        public void Flush() { }
        public void Dispose() { }
    }

    public class WellsController : ApiController
    {
        [AuthorizeRoleApi(DefinedRole.Admin, DefinedRole.SuperUser)]
        public string Get() => $"wells for {User.Identity.Name}";

        [AuthorizeRoleApi(DefinedRole.Admin, DefinedRole.SuperUser)]
        public string Get(int id) => throw new InvalidOperationException($"well {id} is not there");
    }

    public class ReportsController : Controller
    {
        [AuthorizeRole(DefinedRole.Admin)]
        public ActionResult Index() => Content($"reports for {User.Identity.Name}");
    }
}
