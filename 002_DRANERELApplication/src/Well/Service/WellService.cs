/*
 * Manages well records through entity repositories. It checks and forces check-out state, creates
 * a default lateral, and removes an offset with its variance, graph and label rows. It also clones
 * wells and sidetracks, undoes clone links, purges a well with its clones, reports missing data
 * and searches wells. Methods that take a DbContextTransaction write through repositories bound to
 * the caller's transaction. Methods that open their own session begin a transaction, do all
 * database work, commit, and only then delete blobs. Clone rows link a cloned well to its original
 * through OriginalID and ClonedID, and link nested clones through ParentClonedID.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using DRANEREL.Application.Cloning;
using DRANEREL.Application.Organization.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Infrastructure.Strings;
using DRANEREL.Logging.Entity;
using DRANEREL.Logging.Service;
using DRANEREL.Messaging.Entity;
using DRANEREL.Project.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Service;
using LinqKit;

namespace DRANEREL.Application.Well.Service
{
    /// <summary>
    /// All repositories, factories and helper services are built inline as fields, so each
    /// WellService instance owns its own set and opens short-lived sessions from them per call.
    /// </summary>
    public class WellService
    {
        /// <summary>
        /// Check whether a well is checked out
        /// </summary>
        /// <param name="wellID"></param>
        /// <returns></returns>
        public bool IsCheckedOut(Guid wellID)
        {
            // The session is disposed when the block exits, so the Any query must run inside it.
            using (var context = _wellAssignmentRepository.CreateEntitySession())
            {
                // Returns true if any assignment row for the well is CheckedOut. A well with no
                // assignment rows returns false.
                return _wellAssignmentRepository.QueryAll(context).Any(wa => wa.WellID == wellID && wa.AssignmentStatus == AssignmentStatus.CheckedOut);
            }
        }

        /// <summary>
        /// Saves one root lateral inside the caller's transaction. It gets Sequence 1, no parent
        /// and no kickoff depth or survey. IsPostDrill is set twice, and the isPostDrill argument
        /// is the value saved.
        /// </summary>
        public void CreateDefaultLateral(Guid wellID, double proposedAzimuth, string name, string apiCode, bool isPostDrill, 
            DbContextTransaction txn)
        {
            try
            {
                // create default Lateral
                var lateralRepository = new DranerelRepository<Lateral>{ DbContextTransaction = txn };
                var lateral = _lateralFactory.Create();
                lateral.KickoffDepth = null;
                lateral.KickoffSurveyID = null;
                lateral.ParentLateralID = null;
                lateral.Sequence = 1;
                lateral.WellID = wellID;
                lateral.IsPostDrill = false;
                lateral.DataChangedFlag = false;
                lateral.DataPresentFlag = "1";
                lateral.Name = name;
                lateral.APICode = apiCode;
                lateral.IsPostDrill = isPostDrill;
                lateral.ProposedAzimuth = proposedAzimuth;
                lateralRepository.Save(lateral);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // On any failure the caller's transaction is rolled back before rethrowing. Any
                // earlier work the caller did in txn is therefore lost, and the caller must not
                // commit it afterwards.
                txn.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Remove the offset from the current well, including deleting all the offsets variance records, and offset graph/label
        /// </summary>
        /// <param name="wellID"></param>
        /// <param name="offsetID"></param>
        /// <param name="txn"></param>
        public void RemoveOffset(Guid wellID, Guid offsetID, DbContextTransaction txn)
        {
            // At most one WellOffset link is looked up. A missing link is not an error, and the
            // remaining cleanup still runs.
            var woRepository = new DranerelRepository<WellOffset> {DbContextTransaction = txn};
            var wo = woRepository.FindByPredicate(wo2 => wo2.WellID == wellID && wo2.OffsetID == offsetID);
            if (wo != null)
            {
                woRepository.Delete(wo, txn);
            }

            var varRepository = new DranerelRepository<Variance> { DbContextTransaction = txn };
            // Every matching variance for the offset and well is deleted.
            var variance = varRepository.FindAllByPredicate(v => (v.OffsetID == offsetID && v.Lateral.WellID == wellID)).ToList();
            if (variance.Any())
            {
                varRepository.DeleteAll(variance);
            }

            var graphRepository = new DranerelRepository<Graph> { DbContextTransaction = txn };
            // The graph is matched by the offset ID's string form appearing anywhere in its
            // Extensions text, and only a single graph is fetched.
            var graph = graphRepository.FindByPredicate(g => g.Extensions.Contains(offsetID.ToString()));
            if (graph != null)
            {
                graphRepository.Delete(graph);
            }

            var labelRepository = new DranerelRepository<GraphLabel> { DbContextTransaction = txn };
            // Labels are collected from two sources: those tied through formation penetrations to
            // a lateral of the offset, and, when a graph was found, those on that graph. The graph
            // row was deleted above, but its GraphID is still used to find its labels within the
            // same transaction.
            var labelList = labelRepository.FindAllByPredicate(gl => gl.GraphLabelFormationPenetrations.Any(glfp => glfp.FormationPenetration.Lateral.OffsetID == offsetID)).ToList();
            if (graph != null)
            {
                labelList.AddRange(labelRepository.FindAllByPredicate(gl => gl.GraphID == graph.GraphID).ToList());
            }

            // With no labels there are no penetration links to delete either, so the method ends
            // here.
            if (!labelList.Any())
            {
                return;
            }

            // The join rows that reference the labels are deleted before the labels themselves.
            var labelIds = labelList.Select(l => l.GraphLabelID);
            var glfpRepository = new DranerelRepository<GraphLabelFormationPenetration> { DbContextTransaction = txn };
            var penetrations = glfpRepository.FindAllByPredicate(glfp => labelIds.Contains(glfp.GraphLabelID));
            glfpRepository.DeleteAll(penetrations);

            labelRepository.DeleteAll(labelList);
        }

        /// <summary>
        /// Returns false instead of throwing when anything fails. The transaction is not rolled
        /// back here, so the caller holding txn decides what happens to it.
        /// </summary>
        public bool ForceCheckin(Guid wellID, DbContextTransaction txn = null)
        {
            try
            {
                // The assigned user is cleared before the assignment is inspected, even when the
                // well is already checked in.
                _wellAssignmentService.RemoveAssignedUser(wellID, txn);
                var wa = _wellAssignmentService.GetAssignmentByWellID(wellID, txn);
                if (wa == null)
                {
                    // A well without an assignment row counts as successfully checked in.
                    return true; //nothing  to check in its ok 
                }

                var dataInterpreted = CheckForInterpretation(wellID, txn);
                if (wa.AssignmentStatus == AssignmentStatus.CheckedIn) return true;
                // DataStatusFlags becomes 32 when the well has a WB_Dip_TSP curve, otherwise 1.
                wa.DataStatusFlags = dataInterpreted ? 32 : 1;
                wa.ChangeState = ChangeState.Modified;
                wa.AssignmentStatus = AssignmentStatus.CheckedIn;
                new DranerelRepository<WellAssignment>() { DbContextTransaction = txn }.Save(wa);
                // An audit entry naming the current user and the well ID is written only when the
                // status actually changed.
                _logEntryService.AuditLog(_userService.GetCurrentUserName(), " force checked in a well.", new AuditLogID("WellID", wellID));
                return true;
            }
            catch(Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// True when any curve on any lateral of the well has type WB_Dip_TSP. The query runs
        /// through a session from a repository bound to txn when one is given.
        /// </summary>
        public bool CheckForInterpretation(Guid wellID, DbContextTransaction txn = null)
        {
            var repository = new DranerelRepository<Curve>
            {
                DbContextTransaction = txn
            };
            
            using (var session = repository.CreateEntitySession())
            {
                return repository.QueryAll(session).Any(c => c.Lateral.WellID == wellID && c.CurveType == CurveType.WB_Dip_TSP);
            }
        }

        /// <summary>
        /// Runs the clone inside its own transaction. If Execute throws, the transaction is
        /// disposed without a commit. The returned ID comes from the clone context's mapping for
        /// wellID.
        /// </summary>
        public Guid CloneWell(Guid wellID, string wellName, string wellNumber, string wellVersion, IBlobStore blobStore)
        {
            // update Clone
            using (var context = (DranerelContext) _wellRepository.CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                var cloneContext = new CloneContext(blobStore) {DbContextTransaction = txn, IsSideTrack = false};
                var cloneWell = new CloneWell(cloneContext, wellID, wellName, wellNumber, wellVersion);
                cloneWell.Execute();
                txn.Commit();
                return cloneContext.GetNewIdOrOriginalId(wellID);
            }
        }

        public Guid CreateSideTrack(Guid wellID, string wellName, string wellNumber, string wellVersion, string stLateralName,
            double kickoffDepth, IBlobStore blobStore)
        {
            // The sidetrack number gets the lateral name appended unless it already ends with it,
            // then MaxLength(25) is applied. For example, "12H" with "ST1" gives "12H - ST1",
            // while "12H - ST1" stays the same.
            var stWellNumber = (wellNumber.EndsWith(stLateralName) ? wellNumber : $"{wellNumber} - {stLateralName}").MaxLength(25);

            // update Clone
            using (var context = (DranerelContext)_wellRepository.CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                // EndDepth carries the kickoff depth into the clone context, and IsSideTrack marks
                // this run as a sidetrack rather than a plain clone.
                var cloneContext = new CloneContext(blobStore) {DbContextTransaction = txn, EndDepth = kickoffDepth, IsSideTrack = true};
                var cloneWell = new CloneWell(cloneContext, wellID, wellName, stWellNumber, wellVersion);
                cloneWell.Execute();
                txn.Commit();
                return cloneContext.GetNewIdOrOriginalId(wellID);
            }
        }

        /// <summary>
        /// Each row comes from joining wells with WellClone rows on ClonedID. The joined rows are
        /// then kept only where the clone's original well belongs to the given project. Lateral and
        /// assignment fields come from the first lateral and first assignment of the cloned well.
        /// </summary>
        public IEnumerable<ClonedWellAssignmentStatus> GetClonedWellsByProject(Guid? projectID)
        {
            using (var context = _cloneRepository.CreateEntitySession())
            {
                var well = _wellRepository.QueryAll(context);
                var clone = _cloneRepository.QueryAll(context).Where(c => c.CloneType == CloneType.WellClone);
                var wc = well.Join(clone, w => w.WellID, c => c.ClonedID, (w, c) => new ClonedWellAssignmentStatus
                    {
                        OriginalID = c.OriginalID, WellID = w.WellID, Operator = w.OperatorContact.Operator.Name, Name = w.Name, Number = w.Number, 
                        Version = w.Version, Lateral = w.Laterals.FirstOrDefault().Name, 
                        AssignmentEmail = w.WellAssignments.FirstOrDefault().AssignedUser.EmailAddress,
                        AssignmentStatus = w.WellAssignments.FirstOrDefault().AssignmentStatus
                    }
                );
            
                var projectWells =_projectWellRepository.QueryAll(context).Where(pw => pw.ProjectID == @projectID);
                // ToList runs the whole query before the session is disposed.
                return wc.Join(projectWells, w => w.OriginalID, pw => pw.WellID, (well, projectWell) => well).ToList();
            }
        }

        public void Declone(Guid wellID)
        {
            using (var context = (DranerelContext) new DranerelRepository<Clone>().CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                // Passes true for both flags, so the well joins its original's project and its
                // survey and plan data are detached.
                Declone(wellID, true, true, txn);
                context.Commit();
            }
        }

        /// <summary>
        /// Removes the clone row, and any clones nested under it, that marks wellID as a clone,
        /// turning it into a standalone well. It does nothing when no such row exists.
        /// </summary>
        private void Declone(Guid wellID, bool addProject, bool updateSurveyAndPlanData, DbContextTransaction txn)
        {
            var cloneRepository = new DranerelRepository<Clone> {DbContextTransaction = txn};
            cloneRepository.DbContextTransaction = txn;
            
            var wellClone = cloneRepository.FindByPredicate(c => c.ClonedID == wellID);
            if (wellClone == null) return;

            if (addProject)
            {
                var pwRepository = new DranerelRepository<ProjectWell> {DbContextTransaction = txn};
                
                // Expects the original well to have a ProjectWell row, because its ProjectID is
                // read without a null check. The decloned well is then added to that same project.
                var pw = pwRepository.FindByPredicate(pw2 => pw2.WellID == wellClone.OriginalID);

                var newPW = _projectWellfactory.Create();
                newPW.WellID = wellID;
                newPW.ProjectID = pw.ProjectID;
                pwRepository.Save(newPW);
            }
            
            // Clone rows are deleted before the survey and plan updates. Callers that pass false
            // for updateSurveyAndPlanData stop after this step.
            DeleteCloneChildrenRecords(cloneRepository, wellClone);
            
            if (!updateSurveyAndPlanData) return;

            var surveyRepository = new SurveyDataRepository{DbContextTransaction = txn};
            
            var surveys = surveyRepository.FindAllByPredicate(sd => sd.Lateral.WellID == wellID).ToList();
            // FileProcessorID is cleared on every survey row of the well's laterals. ChangeState
            // is set to Modified so SaveAll writes the change.
            surveys.ForEach(sd => { sd.FileProcessorID = null; sd.ChangeState = ChangeState.Modified; });
            surveyRepository.SaveAll(surveys);

            var planDataRepository = new PlanDataRepository { DbContextTransaction = txn };

            var planData = planDataRepository.FindAllByPredicate(pd => pd.Plan.Lateral.WellID == wellID).ToList();
            planData.ForEach(pd => { pd.FileProcessorID = null; pd.ChangeState = ChangeState.Modified; });
            planDataRepository.SaveAll(planData);
        }

        /// <summary>
        /// Deletes depth-first, so every descendant goes before its parent. For a chain A→B→C, the
        /// deletion order is C, B, A.
        /// </summary>
        private void DeleteCloneChildrenRecords(DranerelRepository<Clone> cloneRepository, Clone parent)
        {
            var childClones = cloneRepository.FindAllByPredicate(c => c.ParentClonedID == parent.CloneID).ToList();
            if (childClones.Any())
            {
                childClones.ForEach(c =>
                {
                    DeleteCloneChildrenRecords(cloneRepository, c);
                });
            }

            cloneRepository.Delete(parent);
        }

        /// <summary>
        /// Keeps wellID as the single remaining interpretation and purges its parent and all of the
        /// parent's clones. For parent P with clones C1 and C2, selecting C1 gives a purge list of
        /// [C1, P, C1, C2]. Removing C1 leaves [P, C2]: C1 is decloned and kept, C2 is decloned and
        /// purged, and P is purged. With no parent, the list becomes empty after wellID is removed,
        /// and the method commits nothing but still returns true.
        /// </summary>
        public async Task<bool> SelectPrimaryInterpretationAsync(IBlobStore blobStore, Guid wellID)
        {
            var lateralIds = new List<Guid>();
            var cloneIds = new List<Guid>();

            var wellIDsToPurge = new List<Guid> { wellID };
            var cloneRepository = new DranerelRepository<Clone>();
            var cloneService = new CloneService(cloneRepository, new DranerelRepository<DRANEREL.Well.Entity.Well>());
            var parentId = cloneService.FindParentId(wellID);
            if (parentId != null)
            {
                wellIDsToPurge.Add(parentId.Value);

                using (var session = cloneRepository.CreateEntitySession())
                {
                    // Clone lookups use a separate read session opened before the write
                    // transaction begins.
                    var parentClonedWells = cloneService.FindClonedWells(session, parentId.Value).ToList();
                    cloneIds.AddRange(parentClonedWells.Select(cw => cw.WellID));
                    wellIDsToPurge.AddRange(cloneIds);
                }
            }

            using (var context = (DranerelContext) new DranerelRepository<DRANEREL.Well.Entity.Well>().CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                try
                {
                    //keep the selected well (declone it if it is a clone) and purge all the others
                    wellIDsToPurge.RemoveAll(id => id == wellID);
                    if (cloneIds.Contains(wellID))
                    {
                        // The kept well gets the full declone, which joins its original's project
                        // and detaches file processors. This happens before the parent, whose
                        // project row it reads, is purged.
                        Declone(wellID, true, true, txn);
                    }
                    
                    foreach (var id in wellIDsToPurge)
                    {
                        if (cloneIds.Contains(id))
                        {
                            // Clones about to be purged only lose their clone rows; project and
                            // data updates are skipped because the well is deleted next.
                            Declone(id, false, false, txn);
                        }

                        var laterals = await new PurgeService().PurgeWellFromDBAsync(id, true, txn);
                        lateralIds.AddRange(laterals);
                    }

                    // Blobs are deleted only after the database purge has committed, using the
                    // lateral IDs that the purges returned.
                    txn.Commit();

                    //delete in blobstor, does not impact any trans so ok
                    new PurgeService().PurgeBlobs(blobStore, lateralIds);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    // Any failure, including one from blob deletion, is logged, the context is
                    // rolled back and the exception is rethrown, so true is returned only on
                    // success.
                    context.Rollback();
                    throw;
                }

                return true;
            }
        }

        /// <summary>
        /// Purges wellID first and then every well that FindClonedWells returns for it. Each clone
        /// has its clone rows removed before it is purged, and all purges share one transaction.
        /// </summary>
        public async Task<bool> DeleteWellAndClonesAsync(IBlobStore blobStore, Guid wellID)
        {
            var lateralIds = new List<Guid>();
            var cloneIds = new List<Guid>();

            var wellIDsToPurge = new List<Guid> { wellID };
            var cloneRepository = new DranerelRepository<Clone>();
            var cloneService = new CloneService(cloneRepository, new DranerelRepository<DRANEREL.Well.Entity.Well>());

            using (var session = cloneRepository.CreateEntitySession())
            {
                var clonedWells = cloneService.FindClonedWells(session, wellID).ToList();                
                cloneIds.AddRange(clonedWells.Select(cw => cw.WellID));
                wellIDsToPurge.AddRange(cloneIds);
            }

            using (var context = (DranerelContext)new DranerelRepository<DRANEREL.Well.Entity.Well>().CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                try
                {
                    foreach (var id in wellIDsToPurge)
                    {
                        if (cloneIds.Contains(id))
                        {
                            Declone(id, false, false, txn);
                        }

                        var laterals = await new PurgeService().PurgeWellFromDBAsync(id, true, txn);
                        lateralIds.AddRange(laterals);
                    }

                    txn.Commit();

                    //delete in blobstor, does not impact any trans so ok
                    new PurgeService().PurgeBlobs(blobStore, lateralIds);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    context.Rollback();
                    throw;
                }

                return true;
            }
        }

        /// <summary>
        /// Returns human-readable messages for each missing piece of data; an empty list means
        /// every check passed. First throws when the well does not exist or has no laterals. Survey
        /// and correlation checks look only at the first lateral.
        /// </summary>
        public IEnumerable<string> CheckWellStatus(Guid wellID)
        {
            var lst = new List<string>();

            // get Well
            using (var context = _wellRepository.CreateEntitySession())
            {
                var wells = _wellRepository.QueryAll(context).Include(w => w.Laterals.Select(l => l.Curves)).Include(w => w.WellOffsets);
                    
                var well = wells.First(w => w.WellID == wellID);

                var lateral = well.Laterals.First();

                // check Survey
                var maxSurveyDepth = _surveyDataRepository
                    .QueryAll(context)
                    .Where(sd => sd.LateralID == lateral.LateralID)
                    .Max(sd => (double?) sd.MeasureDepth);
                if (!maxSurveyDepth.HasValue)
                {
                    lst.Add("Well Survey Data not present.");
                }

                // check Correlation
                var curveService = new CurveQueryService(CurveDataRepositoryHelper.Get());
                var correlationCurve =
                    lateral.Curves.FirstOrDefault(c => c.CurveType == CurveType.WB_Gamma_Ray);
                if (correlationCurve != null)
                {
                    var minCorrelationDepth = curveService.QueryCurveMinDepth(correlationCurve.CurveID);
                    if (minCorrelationDepth > 0)
                    {
                        // Correlation must start above the deepest survey point. A minimum of 1200
                        // with a maximum survey depth of 9000 passes, and 9500 does not. When
                        // there is no survey data the comparison is false, so this message is
                        // added as well.
                        if (!(minCorrelationDepth < maxSurveyDepth))
                        {
                            lst.Add("Correlation Data does not overlay Surveys");
                        }
                    }
                    else
                    {
                        lst.Add("Primary Correlation Data (gamma ray) not present.");
                    }
                }
                else
                {
                    lst.Add("Primary Correlation Data (gamma ray) not present.");
                }

                // check Offset
                var wellOffsetLinkPrimary = well.WellOffsets.FirstOrDefault(wo => wo.IsPrimary);
                if (wellOffsetLinkPrimary != null)
                {
                    var curveRepository = new DranerelRepository<Curve>();
                    // Requires some Gamma_Org curve on a lateral of an offset that is linked to
                    // this well as primary.
                    var wellOffsetCurveDataExists =
                        curveRepository
                            .QueryAll(context)
                            .Any(c => c.CurveType == CurveType.Gamma_Org && c.Lateral.Offset.WellOffsets.Any(wo => wo.WellID == wellID && wo.IsPrimary));
                    if (wellOffsetCurveDataExists)
                    {
                        var formationPenetrationRepository = new DranerelRepository<FormationPenetration>();
                        // Each of the well's laterals is checked on its own, so the same message
                        // can appear once per lateral.
                        foreach (var l in well.Laterals)
                        {
                            if (l.StratigraphicDatumID.HasValue)
                            {
                                var stratigraphicDatumID = l.StratigraphicDatumID.Value;
                                // Passes when the primary offset has a formation penetration whose
                                // FormationID equals the lateral's stratigraphic datum.
                                var wellOffsetDataExists =
                                    formationPenetrationRepository.QueryAll(context)
                                        .Any(fp => fp.Lateral.Offset.WellOffsets.Any(wo => wo.WellID == wellID && wo.IsPrimary)
                                        && fp.FormationID == stratigraphicDatumID);
                                if (!wellOffsetDataExists)
                                {
                                    lst.Add("Offset Formation Tops not present.");
                                }
                            }
                            else
                            {
                                lst.Add("Stratigraphic datum not present");
                            }
                        }
                    }
                    else
                    {
                        lst.Add("Primary Offset Well data not present.");
                    }
                }
                else
                {
                    lst.Add("Primary Offset well not present.");
                }
            }

            return lst;
        }

        public IEnumerable<DistributionList> GetDistributionLists(Guid wellID)
        {
            using (var context = _wellDistributionListRepository.CreateEntitySession())
            {
                // Returns the distribution lists linked to the well with their contacts, ordered
                // by each list's CreateDate. They are materialized before the session closes.
                return _wellDistributionListRepository.QueryAll(context)
                    .Where(wdl => wdl.WellID == wellID)
                    .Select(wdl => wdl.DistributionList)
                    .Include(dl => dl.DistributionListContacts.Select(dlc => dlc.Contact))
                    .OrderBy(wdl => wdl.CreateDate)
                    .ToList();
            }
        }

        public bool CheckIfWellExists(string wellName, string wellNumber, string version)
        {
            var repository = new DranerelRepository<DRANEREL.Well.Entity.Well>();
            using (var session = repository.CreateEntitySession())
            {
                // Name and number must both match exactly. Version is added to the condition only
                // when it is not null or empty, so "A", "1" with no version matches any version of
                // that well.
                var predicate = PredicateBuilder.New<DRANEREL.Well.Entity.Well>(w => w.Name == wellName && w.Number == wellNumber);
                if (!string.IsNullOrEmpty(version))
                {
                    predicate = predicate.And(w => w.Version == version);
                }

                // AsExpandable lets the LinqKit-built predicate be expanded into a query the
                // provider can run.
                return repository.QueryAll(session).AsExpandable().Any(predicate);
            }
        }

        public IEnumerable<WellOffset> GetWellOffsets(Guid wellID)
        {
            using (var context = _wellOffsetRepository.CreateEntitySession())
            {
                // The offset's laterals, their formation penetrations and the formations are
                // eager-loaded so they can be read after the session is disposed.
                return _wellOffsetRepository.QueryAll(context)
                    .Where(wo => wo.WellID == wellID)
                    .Include(wo => wo.Offset.Laterals.Select(l => l.FormationPenetrations.Select(fp => fp.Formation)))
                    .ToList();
            }
        }

        public double? GetCsiStartDepth(Guid lateralID)
        {
            // Returns the smallest Depth among the lateral's curve data rows, or null when the
            // lateral has none.
            var curveData = CurveDataRepositoryHelper.Get().QueryAll(lateralID)
                .OrderBy(cd => cd.Depth).FirstOrDefault();
            return curveData?.Depth;
        }

        public DRANEREL.Well.Entity.Well GetWellDetails(Guid wellID)
        {
                // get the well details
            using (var context = _wellRepository.CreateEntitySession())
            {
                // Operator, laterals with curves, and assignments with users are loaded up front.
                // First throws when no well has this ID.
                var well = _wellRepository.QueryAll(context)
                    .Include(w => w.OperatorContact.Operator)
                    .Include(w => w.Laterals.Select(l => l.Curves)).Include(w => w.WellAssignments.Select(wa => wa.AssignedUser))
                    .First(w => w.WellID == wellID);
                return well;
            }
        }

        /// <summary>
        /// Searches shorter than this return nothing without touching the database.
        /// </summary>
        public int SearchStringMinLength => 4;

        public IEnumerable<DRANEREL.Well.Entity.Well> SearchWells(string searchString)
        {
            if (string.IsNullOrEmpty(searchString) || searchString.Length < SearchStringMinLength)
            {
                return new List<DRANEREL.Well.Entity.Well>();
            }
            using (var context = _wellRepository.CreateEntitySession())
            {
                // Wells that appear as the ClonedID of a WellClone row are excluded, so only
                // non-cloned wells are returned.
                var cloneIds = _cloneRepository.QueryAll(context).Where(c => c.CloneType == CloneType.WellClone).Select(c => c.ClonedID);
                
                var wells = _wellRepository.QueryAll(context).Include(w => w.Laterals).Include(w => w.OperatorContact.Operator)
                    .Where(w => !cloneIds.Contains(w.WellID));
                
                // Dashes are removed on both sides before the prefix test, so "42-123" matches the
                // API code "42-123-45678" of the first lateral.
                var byApi = wells.Where(w =>
                    w.Laterals.FirstOrDefault().APICode.Replace("-", "")
                        .StartsWith(searchString.Replace("-", "")));
                // Name and number are joined with a space and compared case-insensitively. For
                // example, "smith 4" matches a well with Name "Smith" and Number "4H".
                var byName = wells.Where(w =>
                    (w.Name + " " + w.Number).ToLower().Contains(searchString.ToLower()));
                var byWellID = wells.Where(w =>
                    w.WellID.ToString().StartsWith(searchString));

                // A well found by more than one rule appears once, because the results are
                // de-duplicated by WellID.
                return byApi.Union(byName).Union(byWellID).DistinctBy(w => w.WellID).ToList();
            }
        }

        // factories
        private readonly IEntityFactory<Lateral> _lateralFactory = new DranerelFactory<Lateral>();
    
        // repositories
        private readonly IEntityRepository<DRANEREL.Well.Entity.Well> _wellRepository = new DranerelRepository<DRANEREL.Well.Entity.Well>();
        /// <summary>
        /// These repositories are shared by all calls on this instance. Each method opens its own
        /// session from them and disposes it before returning.
        /// </summary>
        private readonly IEntityRepository<Clone> _cloneRepository = new DranerelRepository<Clone>();
        private readonly IEntityRepository<WellOffset> _wellOffsetRepository = new DranerelRepository<WellOffset>();
        private readonly IEntityRepository<SurveyDatum> _surveyDataRepository = new DranerelRepository<SurveyDatum>();
        private readonly IEntityRepository<WellAssignment> _wellAssignmentRepository = new DranerelRepository<WellAssignment>();
        private readonly IEntityRepository<ProjectWell> _projectWellRepository = new DranerelRepository<ProjectWell>();
        private readonly IEntityFactory<ProjectWell> _projectWellfactory = new DranerelFactory<ProjectWell>();
        private readonly IEntityRepository<WellDistributionList> _wellDistributionListRepository = new DranerelRepository<WellDistributionList>();
        /// <summary>
        /// Used by ForceCheckin to record audit entries alongside the current user name from
        /// _userService.
        /// </summary>
        private readonly LogEntryService _logEntryService = new LogEntryService(new LnnRepository<LogEntry>(), new LnnFactory<LogEntry>());
        private readonly UserService _userService = new UserService();

        private readonly WellAssignmentService _wellAssignmentService = new WellAssignmentService();

        /// <summary>
        /// Static and shared by all instances, named after the Well entity type.
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(DRANEREL.Well.Entity.Well));
        
        /// <summary>
        /// Row type returned by GetClonedWellsByProject. AssignmentStatus is nullable so a cloned
        /// well with no assignment can still be represented.
        /// </summary>
        public class ClonedWellAssignmentStatus
        {
            public Guid OriginalID { get; set; }
            public Guid WellID { get; set; }
            public string Operator { get; set; }
            public string Name { get; set; }
            public string Number { get; set; }
            public string Version { get; set; }
            public string Lateral { get; set; }
            public string AssignmentEmail { get; set; }
            public AssignmentStatus? AssignmentStatus { get; set; }
        }
    }
}
