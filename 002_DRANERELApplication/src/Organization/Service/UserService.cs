using System;
using System.Linq;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.WebMembership;
using DRANEREL.Organization.Entity;
using DRANEREL.Project.Entity;
using CurrentProject = DRANEREL.Rest.Model.Project.CurrentProject;

namespace DRANEREL.Application.Organization.Service
{
    /// <summary>
    /// The signed-in user of the request. Membership knows who is signed in; the membership
    /// user's provider key is the UserID of the user's row in the User table, and roles are the
    /// DefinedRole names.
    /// </summary>
    public class UserService
    {
        private readonly IMembershipApi _membershipApi;
        private readonly IRolesApi _rolesApi;
        private readonly IEntityRepository<User> _userRepository;
        private readonly IEntityRepository<ProjectUser> _projectUserRepository;

        public UserService()
            : this(new MembershipApi(), new RolesApi(), new DranerelRepository<User>(), new DranerelRepository<ProjectUser>())
        {
        }

        public UserService(IMembershipApi membershipApi, IRolesApi rolesApi, IEntityRepository<User> userRepository,
            IEntityRepository<ProjectUser> projectUserRepository)
        {
            _membershipApi = membershipApi;
            _rolesApi = rolesApi;
            _userRepository = userRepository;
            _projectUserRepository = projectUserRepository;
        }

        /// <summary>
        /// Null when nobody is signed in. The user's last activity is not updated.
        /// </summary>
        public Guid? GetCurrentUserID()
        {
            return _membershipApi.GetUser(false)?.ProviderUserKey as Guid?;
        }

        /// <summary>
        /// The membership user name, or null when nobody is signed in.
        /// </summary>
        public string GetCurrentUserName()
        {
            return _membershipApi.GetUser(false)?.UserName;
        }

        /// <summary>
        /// False when nobody is signed in.
        /// </summary>
        public bool IsUserInRole(DefinedRole role)
        {
            var userName = GetCurrentUserName();
            return !string.IsNullOrEmpty(userName) && _rolesApi.IsUserInRole(userName, role.ToString());
        }

        /// <summary>
        /// The User row of the signed-in user, or null when nobody is signed in or no row has that
        /// ID.
        /// </summary>
        public User GetCurrentUser()
        {
            var userID = GetCurrentUserID();
            if (!userID.HasValue)
            {
                return null;
            }

            return _userRepository.FindById(userID.Value);
        }

        /// <summary>
        /// The project the signed-in user has marked current, or null when there is none. It is
        /// read from the database on every call, so refresh changes nothing.
        /// </summary>
        public CurrentProject GetCurrentProject(bool refresh)
        {
            var userID = GetCurrentUserID();
            if (!userID.HasValue)
            {
                return null;
            }

            using (var session = _projectUserRepository.CreateEntitySession())
            {
                return _projectUserRepository.QueryAll(session)
                    .Where(pu => pu.UserID == userID.Value && pu.IsCurrentProject)
                    .Select(pu => new CurrentProject { ProjectID = pu.ProjectID, Name = pu.Project.Name })
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Matches the address without regard to case; deleted users are not found.
        /// </summary>
        public User GetUserByEmail(string emailAddress)
        {
            if (string.IsNullOrEmpty(emailAddress))
            {
                return null;
            }

            var address = emailAddress.Trim().ToLower();
            return _userRepository.FindByPredicate(u => !u.Deleted && u.EmailAddress.ToLower() == address);
        }
    }
}
