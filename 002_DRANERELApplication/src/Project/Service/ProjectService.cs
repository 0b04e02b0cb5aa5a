/*
 * Manages project membership links and answers whether a user may access wells, offsets and
 * laterals. The static helpers each build their own repositories and session, join a link table
 * (ProjectWell, ProjectFormation, ProjectOffset, ProjectUser) to its entity table, and load the
 * results into memory before the session is disposed. Instance access checks pass IDs to
 * CheckSecurity, which runs an ordered list of ISecurityChecker objects only on IDs missing from
 * the user's set of already-granted IDs. That set lives in a process-wide MemoryCache. Lateral
 * checks first map each lateral to its well and offset IDs, which are also cached, and then check
 * those owners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Runtime.Caching;
using System.Threading.Tasks;
using DRANEREL.Application.Organization.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;
using log4net;
using Offset = DRANEREL.Well.Entity.Offset;

namespace DRANEREL.Application.Project.Service
{
    public class ProjectService
    {
        private static ILog Logger = LogManager.GetLogger(typeof(ProjectService));

        /// <summary>
        /// Lifetime of entries in both caches. Expiry is absolute and is computed from DateTime.Now
        /// when an entry is added, so a cached grant can outlast a later change to project
        /// membership by up to this long.
        /// </summary>
        private const int CacheSeconds = 60;
        /// <summary>
        /// Static, so it is shared by every ProjectService instance. It is keyed by the user ID
        /// string, and each value is a mutable ISet&lt;Guid&gt; of granted well and offset IDs
        /// mixed together.
        /// </summary>
        private static readonly MemoryCache AuthorizedMemoryCache = new MemoryCache("AuthorizedMemoryCache");
        /// <summary>
        /// Keyed by the lateral ID string, and holds the LateralIDHolder rows read in
        /// GetLateralWellAndOffsetIDs.
        /// </summary>
        private static readonly MemoryCache LateralIDMemoryCache = new MemoryCache("LateralIDMemoryCache");
        /// <summary>
        /// These repositories serve the instance methods and are handed to the security checkers;
        /// the static helpers create their own instead.
        /// </summary>
        private readonly IEntityRepository<DRANEREL.Project.Entity.Project> _projectRepository;
        private readonly IEntityRepository<ProjectOffset> _projectOffsetRepository;
        private readonly IEntityRepository<ProjectUser> _projectUserRepository;
        private readonly UserService _userService;
        private readonly IEntityRepository<ProjectWell> _projectWellRepository;
        private readonly IEntityRepository<Lateral> _lateralRepository;
        private readonly IEntityRepository<Clone> _cloneRepository;
        private readonly IEntityRepository<WellOffset> _wellOffsetRepository;

        public ProjectService(IEntityRepository<DRANEREL.Project.Entity.Project> projectRepository, IEntityRepository<ProjectUser> projectUserRepository,
            UserService userService, IEntityRepository<ProjectWell> projectWellRepository, IEntityRepository<Lateral> lateralRepository,
            IEntityRepository<ProjectOffset> projectOffsetRepository, IEntityRepository<Clone> cloneRepository, IEntityRepository<WellOffset> wellOffsetRepository)
        {
            _projectRepository = projectRepository;
            _projectUserRepository = projectUserRepository;
            _userService = userService;
            _projectWellRepository = projectWellRepository;
            _lateralRepository = lateralRepository;
            _projectOffsetRepository = projectOffsetRepository;
            _cloneRepository = cloneRepository;
            _wellOffsetRepository = wellOffsetRepository;
        }

        /// <summary>
        /// Returns the project's wells, newest CreateDate first, with operator, laterals and
        /// assigned users eager-loaded. ToList runs inside the using block, so everything is
        /// fetched before the session closes.
        /// </summary>
        public static IEnumerable<DRANEREL.Well.Entity.Well> GetWells(Guid projectID)
        {
            DranerelRepository<DRANEREL.Well.Entity.Well> wellRepository = new DranerelRepository<DRANEREL.Well.Entity.Well>();
            DranerelRepository<ProjectWell> projectWellRepository = new DranerelRepository<ProjectWell>();

            using (IEntitySession session = wellRepository.CreateEntitySession())
            {
                // Both queries use one session, so the join is composed into a single database
                // query.
                var wells = wellRepository.QueryAll(session);
                var wellsProject = projectWellRepository.QueryAll(session).Where(p => p.ProjectID == projectID);

                return (wells.Join(wellsProject, well => well.WellID,
                    project => project.WellID, (well, project) => well)
                    .Include(w => w.OperatorContact.Operator)
                    .Include(w => w.Laterals)
                    .Include(w => w.WellAssignments.Select(wa => wa.AssignedUser))
                    .OrderByDescending(w => w.CreateDate).ToList());
            }
        }

        public static IEnumerable<string> GetFormationNames(Guid projectID)
        {
            DranerelRepository<Formation> formationRepository = new DranerelRepository<Formation>();
            DranerelRepository<ProjectFormation> projectFormationRepository = new DranerelRepository<ProjectFormation>();

            using (IEntitySession session = formationRepository.CreateEntitySession())
            {
                var formations = formationRepository.QueryAll(session);
                var formationsProject = projectFormationRepository.QueryAll(session).Where(p => p.ProjectID == projectID);

                return (formations.Join(formationsProject, formation => formation.FormationID,
                    project => project.FormationID, (formation, project) => formation).Select(f => f.Name)
                    .ToList());
            }
        }

        /// <summary>
        /// ToList runs the join while the session is open, and the sort by QualifiedName then
        /// happens in memory each time the result is enumerated.
        /// </summary>
        public static IEnumerable<Offset> GetOffsets(Guid projectID)
        {
            DranerelRepository<Offset> offsetRepository = new DranerelRepository<Offset>();
            DranerelRepository<ProjectOffset> projectOffsetRepository = new DranerelRepository<ProjectOffset>();

            using (IEntitySession session = offsetRepository.CreateEntitySession())
            {
                var offsets = offsetRepository.QueryAll(session);
                var offsetsProject = projectOffsetRepository.QueryAll(session).Where(p => p.ProjectID == projectID);

                return (offsets.Join(offsetsProject, o => o.OffsetID,
                    project => project.OffsetID, (offset, project) => offset).ToList().OrderBy(o => o.QualifiedName));
            }
        }

        /// <summary>
        /// Returns the users linked to the project, ordered by EmailAddress.
        /// </summary>
        public static IEnumerable<User> GetUsers(Guid projectID)
        {
            DranerelRepository<User> userRepository = new DranerelRepository<User>();
            DranerelRepository<ProjectUser> projectUserRepository = new DranerelRepository<ProjectUser>();

            using (IEntitySession session = userRepository.CreateEntitySession())
            {
                var users = userRepository.QueryAll(session);
                var usersProject = projectUserRepository.QueryAll(session).Where(p => p.ProjectID == projectID);

                return (users.Join(usersProject, u => u.UserID,
                    project => project.UserID, (user, project) => user)
                    .OrderBy(u => u.EmailAddress).ToList());
            }
        }

        /// <summary>
        /// Unlike AddOffset and AddFormation, this does not look for an existing link, so each call
        /// creates and saves a new ProjectWell.
        /// </summary>
        public static void AddWell(Guid projectID, Guid wellID, DbContextTransaction txn = null)
        {
            DranerelFactory<ProjectWell> projectWellFactory = new DranerelFactory<ProjectWell>();
            // When txn is given, the save takes part in the caller's transaction; otherwise txn
            // stays null.
            DranerelRepository<ProjectWell> projectWellRepository = new DranerelRepository<ProjectWell> { DbContextTransaction = txn };

            var projectWell = projectWellFactory.Create();
            projectWell.WellID = wellID;
            projectWell.ProjectID = projectID;
            projectWellRepository.Save(projectWell);
        }

        public void AddWellToProject(Guid projectID, Guid wellID, DbContextTransaction txn = null)
        {
            AddWell(projectID, wellID, txn);
        }

        /// <summary>
        /// Creates or updates the user's membership in projectID. It loads all of the user's
        /// ProjectUser rows and saves them with a single SaveAll. Example: the user is current in A
        /// and also in B, and AddUser(B, u, true) is called; A is set false and Modified, B is set
        /// true and Modified, and both are saved. When isCurrentProject is false, the other rows
        /// are passed through unchanged.
        /// </summary>
        public static void AddUser(Guid projectID, Guid userID, bool isCurrentProject = false, DbContextTransaction txn = null)
        {
            DranerelFactory<ProjectUser> projectUserFactory = new DranerelFactory<ProjectUser>();
            DranerelRepository<ProjectUser> projectUserRepository = new DranerelRepository<ProjectUser> { DbContextTransaction = txn };

            var projectUsers = projectUserRepository.FindAllByPredicate(pu => pu.UserID == userID).ToList();

            if (isCurrentProject)
            {
                foreach (var projectUser in projectUsers.Where(pu => pu.ProjectID != projectID))
                {
                    projectUser.IsCurrentProject = false;
                    projectUser.ChangeState = ChangeState.Modified;
                }
            }

            // At most one row per project is updated here; if several rows share projectID, only
            // the first one is touched.
            var projectUserToSave = projectUsers.FirstOrDefault(pu => pu.ProjectID == projectID);
            if (projectUserToSave == null)
            {
                projectUserToSave = projectUserFactory.Create();
                projectUserToSave.UserID = userID;
                projectUserToSave.ProjectID = projectID;
                projectUserToSave.IsCurrentProject = isCurrentProject;
                // The new row joins the list so that the single SaveAll persists it together with
                // the flag changes.
                projectUsers.Add(projectUserToSave);
            }
            else
            {
                projectUserToSave.ChangeState = ChangeState.Modified;
                projectUserToSave.IsCurrentProject = isCurrentProject;
            }

            projectUserRepository.SaveAll(projectUsers);
        }

        public static void AddOffset(Guid projectID, Guid offsetID, DbContextTransaction txn = null)
        {
            DranerelRepository<ProjectOffset> projectOffsetRepository = new DranerelRepository<ProjectOffset> { DbContextTransaction = txn };
            // Makes the call idempotent: an existing link for this pair returns early without
            // saving.
            var existing = projectOffsetRepository.FindByPredicate(po => po.ProjectID == projectID && po.OffsetID == offsetID);
            if (existing != null) { return; }

            DranerelFactory<ProjectOffset> projectOffsetFactory = new DranerelFactory<ProjectOffset>();

            var projectOffset = projectOffsetFactory.Create();
            projectOffset.ProjectID = projectID;
            projectOffset.OffsetID = offsetID;
            projectOffsetRepository.Save(projectOffset);
        }

        public static void AddFormation(Guid projectID, Guid formationID, DbContextTransaction txn = null)
        {
            DranerelRepository<ProjectFormation> projectFormationRepository = new DranerelRepository<ProjectFormation> { DbContextTransaction = txn };
            // Same idempotence as AddOffset, for formation links.
            var existing = projectFormationRepository.FindByPredicate(po => po.ProjectID == projectID && po.FormationID == formationID);
            if (existing != null) { return; }

            DranerelFactory<ProjectFormation> projectFormationFactory = new DranerelFactory<ProjectFormation>();

            var projectFormation = projectFormationFactory.Create();
            projectFormation.ProjectID = projectID;
            projectFormation.FormationID = formationID;
            projectFormationRepository.Save(projectFormation);
        }

        public void AddOffsetToProject(Guid projectID, Guid offsetID, DbContextTransaction txn = null)
        {
            AddOffset(projectID, offsetID, txn);
        }

        /// <summary>
        /// Returns the projects the user is a member of, with Company loaded. The await stays
        /// inside the using block so the session lives until the query completes.
        /// </summary>
        public async Task<IEnumerable<DRANEREL.Project.Entity.Project>> GetProjectsForUserAsync(Guid userID)
        {
            using (var session = _projectRepository.CreateEntitySession())
            {
                return await _projectRepository.QueryAll(session)
                    .Include(p => p.Company)
                    .Where(p => p.ProjectUsers.Any(pu => pu.UserID == userID))
                    .ToListAsync();
            }
        }

        public IEnumerable<User> GetAllUsersForWell(Guid wellID)
        {
            using (var session = _projectUserRepository.CreateEntitySession())
            {
                // A user who belongs to several projects containing the well appears once,
                // deduplicated by UserID.
                return _projectUserRepository.QueryAll(session).
                    Where(pu => pu.Project.ProjectWells.Any(pw => pw.WellID == wellID))
                    .Select(pu => pu.User)
                    .DistinctBy(u => u.UserID)
                    .ToList();
            }
        }
        /// <summary>
        /// A null userID falls back to the current user; if that is also null, the method returns
        /// false without matching rows.
        /// </summary>
        public bool GetProjectHasUser(Guid projectID, Guid? userID = null)
        {
            if (!userID.HasValue)
                userID = _userService.GetCurrentUserID();
            using (var session = _projectUserRepository.CreateEntitySession())
            {
                return userID != null && _projectUserRepository.QueryAll(session)
                    .Any(pu => pu.UserID == userID && pu.ProjectID == projectID);
            }
        }

        /// <summary>
        /// Checks direct project membership only, with no cache, unlike the well and offset checks
        /// below.
        /// </summary>
        public bool CheckUserCanAccessProject(Guid projectID, Guid? userID = null)
        {
            var id = userID ?? _userService.GetCurrentUserID();

            return _projectUserRepository.FindAllByPredicate((pu => pu.UserID == id && pu.ProjectID == projectID)).Any();
        }

        public bool CheckUserCanAccessWell(Guid wellID, Guid? userID = null)
        {
            return CheckUserCanAccessWells(new[] { wellID }, userID);
        }


        public bool CheckUserCanAccessLateral(Guid lateralID, Guid? userID = null)
        {
            return CheckUserCanAccessLaterals(new[] { lateralID }, userID);
        }

        /// <summary>
        /// Example: L1 belongs to well W1 and L2 to offset O1. If W1 passes the well checkers and
        /// O1 fails the offset checkers, only L1 is authorized, so the method logs L2 and returns
        /// false. An empty input returns true.
        /// </summary>
        public bool CheckUserCanAccessLaterals(IEnumerable<Guid> lateralIDs, Guid? userID = null)
        {
            if (!userID.HasValue)
                userID = _userService.GetCurrentUserID();

            if (userID == null)
                return false;

            var wellCheckers = BuildWellCheckers();
            var offsetCheckers = BuildOffsetCheckers();

            // Materializes once so the list is not re-enumerated by the cache lookup and by the
            // final All/Where.
            var ids = lateralIDs as IList<Guid> ?? lateralIDs.ToList();

            // A lateral ID with no row in the database yields no holder, so it is never authorized
            // and makes the result false.
            var lateralOwners = GetLateralWellAndOffsetIDs(ids).ToList();

            // A lateral may carry both a WellID and an OffsetID; it is authorized if either owner
            // passes its check.
            var wellIDs = lateralOwners.Where(l => l.WellID.HasValue).Select(l => l.WellID.Value).Distinct().ToList();

            var offsetIDs = lateralOwners.Where(l => l.OffsetID.HasValue).Select(l => l.OffsetID.Value).Distinct().ToList();

            var authorized = new List<Guid>();

            if (wellIDs.Any())
            {
                IEnumerable<Guid> authorizedWells;
                // The boolean result is ignored; only the authorized well IDs are used, to map
                // back to their laterals.
                CheckSecurity(wellCheckers, wellIDs, out authorizedWells, userID);
                authorized.AddRange(lateralOwners.Where(l => l.WellID.HasValue && authorizedWells.Contains(l.WellID.Value))
                    .Select(l => l.LateralID));
            }

            if (offsetIDs.Any())
            {
                IEnumerable<Guid> authorizedOffsets;
                CheckSecurity(offsetCheckers, offsetIDs, out authorizedOffsets, userID);
                authorized.AddRange(lateralOwners.Where(l => l.OffsetID.HasValue && authorizedOffsets.Contains(l.OffsetID.Value))
                    .Select(l => l.LateralID));
            }

            // Duplicates in authorized are harmless, because only membership is tested.
            if (ids.All(authorized.Contains))
                return true;

            var offenders = ids.Where(id => !authorized.Contains(id));

            Logger.WarnFormat("User {0} does not have access to laterals ({1}).", userID, string.Join(", ", offenders));

            return false;
        }

        /// <summary>
        /// Returns holders for the requested laterals, reading the cache first and querying the
        /// database only for the misses. IDs found in neither place are simply absent from the
        /// result.
        /// </summary>
        private IEnumerable<LateralIDHolder> GetLateralWellAndOffsetIDs(IEnumerable<Guid> lateralIDs)
        {
            var ids = lateralIDs as IList<Guid> ?? lateralIDs.ToList();

            var cached = ids.Select(id => LateralIDMemoryCache.Get(id.ToString())).OfType<LateralIDHolder>()
                .ToList();

            var cachedIDs = cached.Select(l => l.LateralID);
            var search = ids.Where(id => !cachedIDs.Contains(id)).ToList();

            // When every ID is cached, no session is opened.
            if (!search.Any())
                return cached;

            using (var session = _lateralRepository.CreateEntitySession())
            {
                var found = _lateralRepository.QueryAll(session).Where(l => search.Contains(l.LateralID))
                    .Select(l => new LateralIDHolder { LateralID = l.LateralID, WellID = l.WellID, OffsetID = l.OffsetID })
                    .ToList();

                foreach (var lid in found)
                    LateralIDMemoryCache.Add(lid.LateralID.ToString(), lid, new DateTimeOffset(DateTime.Now.AddSeconds(CacheSeconds)));

                cached.AddRange(found);
            }

            return cached;
        }

        /// <summary>
        /// Checkers run in this order, and CheckSecurity stops as soon as no IDs are left, so the
        /// order affects how many checks run but not which IDs end up granted.
        /// </summary>
        private IEnumerable<ISecurityChecker> BuildOffsetCheckers()
        {
            return new List<ISecurityChecker>()
            {
                new OffsetSecurityChecker(_projectOffsetRepository),
                new OffsetCloneSecurityChecker(_projectOffsetRepository, _cloneRepository),
                new OffsetWellSecurityChecker(_projectWellRepository, _wellOffsetRepository),
                new OffsetWellCloneSecurityChecker(_projectWellRepository, _wellOffsetRepository, _cloneRepository)
            };
        }

        private IEnumerable<ISecurityChecker> BuildWellCheckers()
        {
            return new List<ISecurityChecker>()
            {
                new WellSecurityChecker(_projectWellRepository),
                new WellCloneSecurityChecker(_projectWellRepository, _cloneRepository)
            };
        }

        /// <summary>
        /// Returns true only if every offset is granted; the list of granted IDs is discarded.
        /// </summary>
        public bool CheckUserCanAccessOffsets(IEnumerable<Guid> offsetIDs, Guid? userID = null)
        {
            var checkers = BuildOffsetCheckers();
            IEnumerable<Guid> unused;
            return CheckSecurity(checkers, offsetIDs, out unused, userID);
        }

        public bool CheckUserCanAccessWells(IEnumerable<Guid> wellIDs, Guid? userID = null)
        {
            var checkers = BuildWellCheckers();
            IEnumerable<Guid> unused;
            return CheckSecurity(checkers, wellIDs, out unused, userID);
        }

        /// <summary>
        /// Example: the request is {A, B, C} and the user's cached set holds {A}. unauthorized
        /// starts as {B, C} and authorized as {A}. If the first checker returns {B}, authorized
        /// becomes {A, B} and unauthorized {C}. If no later checker grants C, the cache becomes {A,
        /// B}, authorizedIDs is {A, B}, and the result is false.
        /// </summary>
        private bool CheckSecurity(IEnumerable<ISecurityChecker> checkers, IEnumerable<Guid> objectIDs, out IEnumerable<Guid> authorizedIDs, Guid? userID)
        {
            // The out value must be assigned before the early return, which leaves callers an
            // empty list when there is no user.
            authorizedIDs = new List<Guid>();

            if (!userID.HasValue)
                userID = _userService.GetCurrentUserID();

            if (userID == null)
                return false;

            // The cached set is shared across threads and requests, so every read and write of it
            // below locks on the set itself.
            var memCached = AuthorizedMemoryCache.Get(userID.ToString()) as ISet<Guid>;

            if (memCached == null)
            {
                memCached = new HashSet<Guid>();
                // Expiry is fixed when the set is created; IDs added to it later expire together
                // with it.
                AuthorizedMemoryCache.Add(userID.ToString(), memCached, new DateTimeOffset(DateTime.Now.AddSeconds(CacheSeconds)));
            }

            // Distinct lets a duplicated ID count once; an empty request makes the method return
            // true.
            var ids = objectIDs.Distinct().ToList();

            var unauthorized = new HashSet<Guid>(ids);
            var authorized = new HashSet<Guid>(ids);
            lock (memCached)
            {
                unauthorized.ExceptWith(memCached);
                authorized.IntersectWith(memCached);
            }

            // TakeWhile re-evaluates unauthorized.Any() before each checker, so the remaining
            // checkers are skipped once everything is granted.
            foreach (var checker in checkers.TakeWhile(checker => unauthorized.Any()))
            {
                // Each checker sees only the IDs still unauthorized, and whatever it grants is
                // removed from that set before the next checker runs.
                authorized.UnionWith(checker.Check(unauthorized, userID.Value));
                unauthorized.ExceptWith(authorized);
            }

            lock (memCached)
            {
                // Only grants are cached; denied IDs are checked against the checkers again on
                // every call.
                memCached.UnionWith(authorized);
            }
            authorizedIDs = authorized.ToList();

            // True only when every distinct requested ID was granted, either from the cache or by
            // a checker.
            return !unauthorized.Any();
        }


        /// <summary>
        /// Returns the subset of wellIDs the user may access, or an empty list when no user ID can
        /// be resolved.
        /// </summary>
        public IEnumerable<Guid> FindUserCanAccessWells(IEnumerable<Guid> wellIDs, Guid? userID = null)
        {
            var checkers = BuildWellCheckers();
            IEnumerable<Guid> authorized;
            CheckSecurity(checkers, wellIDs, out authorized, userID);
            return authorized;
        }

        /// <summary>
        /// Loads every project, with Company included, without any user filter.
        /// </summary>
        public async Task<IEnumerable<DRANEREL.Project.Entity.Project>> GetAllProjectsAsync()
        {
            using (var session = _projectRepository.CreateEntitySession())
            {
                return await _projectRepository.QueryAll(session).Include(p => p.Company).ToListAsync();
            }
        }

        public bool CheckUserCanAccessOffset(Guid offsetID, Guid? userID = null)
        {
            return CheckUserCanAccessOffsets(new[] { offsetID }, userID);
        }
    }
}
