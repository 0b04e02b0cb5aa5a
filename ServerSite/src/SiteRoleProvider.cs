/*
 * Role provider that keeps the provider's configuration collection and reads each of its keys as a
 * role name. A role's value lists its members' e-mail addresses, separated by commas.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Security;

namespace ServerSite
{
    /// <summary>
    /// Roles (the DefinedRole names) from the provider's settings in web.config: each attribute
    /// names a role and lists its users' e-mail addresses, comma-separated. Read only.
    /// </summary>
    public class SiteRoleProvider : RoleProvider
    {
        /// <summary>
        /// This holds the whole configuration collection, so any key left in it after
        /// base.Initialize is read as a role.
        /// </summary>
        private NameValueCollection _roles;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(name, config);
            _roles = config;
        }

        public override string[] GetRolesForUser(string username)
        {
            // Each role is tested against the user separately. The result follows the key order of
            // the configuration.
            return _roles.AllKeys.Where(role => IsUserInRole(username, role)).ToArray();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return (_roles[roleName] ?? "").Split(',').Any(u => string.Equals(u.Trim(), username, StringComparison.OrdinalIgnoreCase));
        }

        public override string ApplicationName { get; set; }
        public override string[] GetAllRoles() => _roles.AllKeys;
        /// <summary>
        /// A role exists whenever its key is present, even when the key's value lists no users.
        /// </summary>
        public override bool RoleExists(string roleName) => _roles[roleName] != null;
        public override string[] GetUsersInRole(string roleName) => throw new NotSupportedException();
        public override void CreateRole(string roleName) => throw new NotSupportedException();
        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole) => throw new NotSupportedException();
        public override void AddUsersToRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames) => throw new NotSupportedException();
        public override string[] FindUsersInRole(string roleName, string usernameToMatch) => throw new NotSupportedException();
    }
}
