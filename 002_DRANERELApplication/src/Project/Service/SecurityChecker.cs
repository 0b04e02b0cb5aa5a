/*
 * Decides which requested offset IDs a user may access, with each class testing a different route
 * from an offset to a project whose ProjectUsers include that user. Every Check opens one entity
 * session, builds its queries inside it, and turns the distinct accessible IDs into a list before
 * the session is disposed. The result is the caller's objectIDs filtered by that list, so it keeps
 * the input order and any duplicates. objectIDs is enumerated both in the query and in the final
 * filter, so it must yield the same values each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.Application.Project.Service
{
    public class OffsetCloneSecurityChecker : ISecurityChecker
    {
        private readonly IEntityRepository<ProjectOffset> _projectOffsetRepository;
        private readonly IEntityRepository<Clone> _cloneRepository;
        public OffsetCloneSecurityChecker(IEntityRepository<ProjectOffset> projectOffsetRepository, IEntityRepository<Clone> cloneRepository)
        {
            _projectOffsetRepository = projectOffsetRepository;
            _cloneRepository = cloneRepository;
        }

        public IEnumerable<Guid> Check(IEnumerable<Guid> objectIDs, Guid userID)
        {
            using (var entitySession = _projectOffsetRepository.CreateEntitySession())
            {
                // Selects the clone rows whose ClonedID was requested, keeping the original ID so
                // it can be matched to a project below.
                var clones = _cloneRepository.QueryAll(entitySession).Where(c => objectIDs.Contains(c.ClonedID)).Select(c => new { ClonedID = c.ClonedID, OriginalID = c.OriginalID });
                // An ID passes when its original is an offset in one of the user's projects. For
                // example, if A and B are requested, A was cloned from O, and O is in the user's
                // project, the result is [A]. B fails because it has no clone row.
                var accessibleObjectIDs = _projectOffsetRepository.QueryAll(entitySession)
                    .Where(po => po.Project.ProjectUsers.Any(pu => pu.UserID == userID))
                    .Join(clones, po => po.OffsetID, p => p.OriginalID, (pw, p) => p.ClonedID)
                    .Distinct().ToList();
                // ToList ran the query while the session was open, so this lazy filter only reads
                // in-memory data after disposal.
                return objectIDs.Where(accessibleObjectIDs.Contains);
            }
        }
    }

    public class OffsetSecurityChecker : ISecurityChecker
    {
        private readonly IEntityRepository<ProjectOffset> _projectOffsetRepository;
        public OffsetSecurityChecker(IEntityRepository<ProjectOffset> projectOffsetRepository)
        {
            _projectOffsetRepository = projectOffsetRepository;
        }

        public IEnumerable<Guid> Check(IEnumerable<Guid> objectIDs, Guid userID)
        {
            using (var entitySession = _projectOffsetRepository.CreateEntitySession())
            {
                // This is the direct case: an offset passes only if it is itself linked to a
                // project of the user. Clone rows are not consulted.
                var accessibleObjectIDs = _projectOffsetRepository.QueryAll(entitySession)
                    .Where(po => objectIDs.Contains(po.OffsetID) && po.Project.ProjectUsers.Any(pu => pu.UserID == userID))
                    .Select(po => po.OffsetID).Distinct().ToList();
                return objectIDs.Where(accessibleObjectIDs.Contains);
            }
        }
    }

    public class OffsetWellCloneSecurityChecker : ISecurityChecker
    {
        private readonly IEntityRepository<ProjectWell> _projectWellRepository;
        private readonly IEntityRepository<WellOffset> _wellOffsetRepository;
        private readonly IEntityRepository<Clone> _cloneRepository;
        public OffsetWellCloneSecurityChecker(IEntityRepository<ProjectWell> projectWellRepository, IEntityRepository<WellOffset> wellOffsetRepository, IEntityRepository<Clone> cloneRepository)
        {
            _projectWellRepository = projectWellRepository;
            _wellOffsetRepository = wellOffsetRepository;
            _cloneRepository = cloneRepository;
        }

        public IEnumerable<Guid> Check(IEnumerable<Guid> objectIDs, Guid userID)
        {
            using (var entitySession = _projectWellRepository.CreateEntitySession())
            {
                // Maps each requested offset to its well; an offset with no WellOffset row drops
                // out and can never pass.
                var wellOffsets = _wellOffsetRepository.QueryAll(entitySession).Where(wo => objectIDs.Contains(wo.OffsetID)).Select(wo => new { OffsetID = wo.OffsetID, WellID = wo.WellID });
                // Keeps the clone rows whose cloned well is one of those wells, carrying the
                // offset ID so the result is reported per offset.
                var clones = _cloneRepository.QueryAll(entitySession).Join(wellOffsets, c => c.ClonedID, w => w.WellID, (c, w) => new { OffsetID = w.OffsetID , ClonedID = c.ClonedID, OriginalID = c.OriginalID});
                // The join is on OriginalID, so an offset passes when its well was cloned from a
                // well in one of the user's projects. The cloned well itself need not belong to
                // any project.
                var accessibleObjectIDs = _projectWellRepository.QueryAll(entitySession)
                    .Where(pw => pw.Project.ProjectUsers.Any(pu => pu.UserID == userID))
                    .Join(clones, pw => pw.WellID, p => p.OriginalID, (pw, p) => p.OffsetID)
                    .Distinct().ToList();
                return objectIDs.Where(accessibleObjectIDs.Contains);
            }
        }
    }

    public class OffsetWellSecurityChecker : ISecurityChecker
    {
        private readonly IEntityRepository<ProjectWell> _projectWellRepository;
        private readonly IEntityRepository<WellOffset> _wellOffsetRepository;
        public OffsetWellSecurityChecker(IEntityRepository<ProjectWell> projectWellRepository, IEntityRepository<WellOffset> wellOffsetRepository)
        {
            _projectWellRepository = projectWellRepository;
            _wellOffsetRepository = wellOffsetRepository;
        }

        public IEnumerable<Guid> Check(IEnumerable<Guid> objectIDs, Guid userID)
        {
            using (var entitySession = _projectWellRepository.CreateEntitySession())
            {
                var wellOffsets = _wellOffsetRepository.QueryAll(entitySession).Where(wo => objectIDs.Contains(wo.OffsetID)).Select(wo => new {OffsetID = wo.OffsetID, WellID = wo.WellID});
                // An offset passes when its well sits directly in one of the user's projects.
                // Distinct reports an offset once even if it reaches several such wells.
                var accessibleObjectIDs = _projectWellRepository.QueryAll(entitySession)
                    .Where(pw => pw.Project.ProjectUsers.Any(pu => pu.UserID == userID))
                    .Join(wellOffsets, pw => pw.WellID, w => w.WellID, (pw, w) => w.OffsetID)
                    .Distinct().ToList();
                return objectIDs.Where(accessibleObjectIDs.Contains);
            }
        }
    }

    /// <summary>
    /// Holds a lateral ID together with a well ID and an offset ID, either of which may be null.
    /// </summary>
    class LateralIDHolder
    {
        public Guid LateralID { get; set; }

        public Guid? WellID { get; set; }

        public Guid? OffsetID { get; set; }
    }
}
