/*
 * Removes a well, a single offset, or only a well's report data from the database, deleting rows
 * that refer to others before the rows they refer to. PurgeWellFromDBAsync and
 * PurgeOffsetFromDBAsync first collect lateral IDs. They then hand those IDs and the caller's
 * transaction to the private helpers DeleteReports, DeleteReportParts and DeleteLaterals, and
 * every repository call in them gets that transaction. The server flag picks the extra tables to
 * clear: project, assignment, clone, command and import rows when true, and data state, sync
 * tracking and the delete queue when false. Both purges return the removed lateral IDs, the list
 * PurgeBlobs takes to delete each lateral's stored files, while PurgeReportsFromDBAsync opens and
 * commits its own transaction.
 */
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace DRANEREL.Application.Well.Service
{
    /// <summary>
    /// Has no fields; every method builds the repositories it needs on each call.
    /// </summary>
    public class PurgeService
    {
        /// <summary>
        /// Deletes the well and whatever belongs only to it inside txn, and returns the IDs of
        /// every lateral removed: the well's own and those of offsets no other well links to. This
        /// method never calls Commit on txn, so the caller decides whether the purge is kept.
        /// </summary>
        public async Task<IEnumerable<Guid>> PurgeWellFromDBAsync(Guid wellID, bool server, DbContextTransaction txn)
        {
            var lateralRepository = new DranerelRepository<DRANEREL.Well.Entity.Lateral>() { DbContextTransaction = txn };

            var laterals = await lateralRepository.FindAllByPredicateAsync(l => l.WellID == wellID);
            // Materialized as a List because the laterals of this well's own offsets are appended
            // to it below.
            var lateralIDs = laterals.Select(l => l.LateralID).ToList();
            var wellOffsetRepository = new DranerelRepository<DRANEREL.Well.Entity.WellOffset>() { DbContextTransaction = txn };
            var wellOffsets = await wellOffsetRepository.FindAllByPredicateAsync(wo => wo.WellID == wellID);
            var offsetIDs = wellOffsets.Select(wo => wo.OffsetID);
            // Finds link rows from other wells to the same offsets; any offset with such a link is
            // shared and must survive the purge.
            wellOffsets = await wellOffsetRepository.FindAllByPredicateAsync(wo => offsetIDs.Contains(wo.OffsetID) && wo.WellID != wellID);
            var otherWells = wellOffsets.ToList();
            // Example: well A links offsets O1 and O2, and well B also links O2. otherWells then
            // holds B's O2 row, so ownOffsetIDs is [O1], and only O1 with its laterals and
            // formations is purged.
            var ownOffsetIDs = offsetIDs.Except(otherWells.Select(wo => wo.OffsetID)).ToList();
            if (ownOffsetIDs.Any())
            {
                // Laterals hanging off an own offset join the list, so the report, lateral and
                // data-state deletes and the return value cover them too.
                lateralIDs.AddRange(lateralRepository.FindAllByPredicate(l => ownOffsetIDs.Contains(l.Offset.OffsetID), null).Select(l => l.LateralID));
            }

            // Passed to the bulk deletes below.
            var timeout = 300;
            // Reports go first because their color settings, tracks, graphs, labels and texts
            // refer to the laterals that DeleteLaterals removes next.
            await DeleteReports(lateralIDs, txn, timeout);
            await DeleteLaterals(lateralIDs, server, txn, timeout);
            // Client side: clears DataState rows for the collected laterals and SyncTracking rows
            // for the well, both through LnnRepository.
            if (!server)
            {
                var dataStateRepository = new LnnRepository<DRANEREL.Transfer.Entity.DataState>();
                await dataStateRepository.DeleteAllByPredicateAsync(d => lateralIDs.Contains(d.LateralID), txn, timeout);
                var syncTrackingRepository = new LnnRepository<DRANEREL.Transfer.Entity.SyncTracking>();
                await syncTrackingRepository.DeleteAllByPredicateAsync(st => st.WellID == wellID, txn, timeout);
            }
            else
            {
                // Server side: removes commands, assignments and project links for the well, plus
                // Clone rows whose ClonedID is the well or one of its own offsets.
                var clientCommandRepository = new DranerelRepository<DRANEREL.Notification.Entity.ClientCommand>();
                await clientCommandRepository.DeleteAllByPredicateAsync(cc => cc.WellID == wellID, txn, timeout);
                var wellAssignmentRepository = new DranerelRepository<DRANEREL.Well.Entity.WellAssignment>();
                await wellAssignmentRepository.DeleteAllByPredicateAsync(wa => wa.WellID == wellID, txn, timeout);
                var projectWellRepository = new DranerelRepository<DRANEREL.Project.Entity.ProjectWell>();
                await projectWellRepository.DeleteAllByPredicateAsync(pw => pw.WellID == wellID, txn, timeout);
                var cloneRepository = new DranerelRepository<DRANEREL.Well.Entity.Clone>();
                await cloneRepository.DeleteAllByPredicateAsync(c => ownOffsetIDs.Contains(c.ClonedID), txn, timeout);
                var wellCloneRepository = new DranerelRepository<DRANEREL.Well.Entity.Clone>();
                await wellCloneRepository.DeleteAllByPredicateAsync(c => c.ClonedID == wellID, txn, timeout);
            }

            var wellOffsetDeleteRepository = new DranerelRepository<DRANEREL.Well.Entity.WellOffset>();
            // Link rows go before the well row; other wells' links to shared offsets stay, because
            // only rows of this well match.
            await wellOffsetDeleteRepository.DeleteAllByPredicateAsync(wo => wo.WellID == wellID, txn, timeout);

            var wellRepository = new DranerelRepository<DRANEREL.Well.Entity.Well>();
            var wellLocationRepository = new DranerelRepository<DRANEREL.Well.Entity.WellLocation>();
            // Locations are found through the well and its offsets, so they are read before those
            // rows are deleted.
            var wellLocations = await wellLocationRepository.FindAllByPredicateAsync(wl => wl.Wells.Any(w => w.WellID == wellID), txn, timeout);
            // The well row is deleted before the locations read above, because wells refer to
            // their locations.
            await wellRepository.DeleteAllByPredicateAsync(w => w.WellID == wellID, txn, timeout);
            await wellLocationRepository.DeleteAllAsync(wellLocations, txn, timeout);
            // Only offsets no other well uses are removed; with an empty list this whole block is
            // skipped.
            if (ownOffsetIDs.Any())
            {
                if (server)
                {
                    var projectOffsetRepository = new DranerelRepository<DRANEREL.Project.Entity.ProjectOffset>();
                    await projectOffsetRepository.DeleteAllByPredicateAsync(pw => ownOffsetIDs.Contains(pw.OffsetID), txn, timeout);
                }

                // The offsets' formations go first: their key to the offset no longer cascades
                // since the WellDB change 7 rebuilt Formations.
                var formationRepository = new DranerelRepository<DRANEREL.Well.Entity.Formation>();
                // Formations with a null OffsetID never match, so formations not tied to an offset
                // are left alone.
                await formationRepository.DeleteAllByPredicateAsync(f => f.OffsetID != null && ownOffsetIDs.Contains(f.OffsetID.Value), txn, timeout);
                var offsetRepository = new DranerelRepository<DRANEREL.Well.Entity.Offset>();
                // This lookup walks the Offsets navigation, which matches nothing once those
                // offsets are deleted, so it runs before the offset delete and its result is
                // removed after it.
                var offsetLocations = await wellLocationRepository.FindAllByPredicateAsync(wl => wl.Offsets.Any(o => ownOffsetIDs.Contains(o.OffsetID)), txn, timeout);
                await offsetRepository.DeleteAllByPredicateAsync(o => ownOffsetIDs.Contains(o.OffsetID), txn, timeout);
                await wellLocationRepository.DeleteAllAsync(offsetLocations, txn, timeout);
            }

            if (!server)
            {
                // Client side only: the purged lateral IDs go to the delete queue service under
                // the same transaction.
                var service = new Transfer.Service.DeleteQueueClientService();
                service.ClearDeleteQueue(lateralIDs, txn);
            }

            // Includes the laterals of own offsets, so PurgeBlobs can be given this same list.
            return lateralIDs;
        }
        /// <summary>
        /// Deletes one offset and its laterals inside txn, whether or not a well still links to it;
        /// the WellOffset rows that point at it are removed as well. Report rows are cleared
        /// through DeleteReportParts, keyed by the offset, instead of DeleteReports. It returns the
        /// offset's lateral IDs and leaves committing to the caller.
        /// </summary>
        public async Task<IEnumerable<Guid>> PurgeOffsetFromDBAsync(Guid offsetID, bool server, DbContextTransaction txn)
        {
            var lateralRepository = new DranerelRepository<DRANEREL.Well.Entity.Lateral>() { DbContextTransaction = txn };

            var laterals = await lateralRepository.FindAllByPredicateAsync(l => l.OffsetID == offsetID);
            var lateralIDs = laterals.Select(l => l.LateralID).ToList();

            var timeout = 300;
            // Runs before DeleteLaterals because its label lookup follows formation penetrations
            // to this offset's laterals, which would be gone afterwards.
            await DeleteReportParts(offsetID, txn, timeout);
            await DeleteLaterals(lateralIDs, server, txn, timeout);

            // Server side: project links and Clone rows that point at the offset.
            if (server)
            {
                var projectOffsetRepository = new DranerelRepository<DRANEREL.Project.Entity.ProjectOffset>();
                await projectOffsetRepository.DeleteAllByPredicateAsync(pw => pw.OffsetID == offsetID, txn, timeout);
                var cloneRepository = new DranerelRepository<DRANEREL.Well.Entity.Clone>();
                await cloneRepository.DeleteAllByPredicateAsync(c => c.ClonedID == offsetID, txn, timeout);
            }

            var wellOffsetDeleteRepository = new DranerelRepository<DRANEREL.Well.Entity.WellOffset>();
            await wellOffsetDeleteRepository.DeleteAllByPredicateAsync(wo => wo.OffsetID == offsetID, txn, timeout);

            var formationRepository = new DranerelRepository<DRANEREL.Well.Entity.Formation>();
            // Formations are deleted before the offset row they reference.
            await formationRepository.DeleteAllByPredicateAsync(f => f.OffsetID == offsetID, txn, timeout);
            var offsetDeleteRepository = new DranerelRepository<DRANEREL.Well.Entity.Offset>();
            var wellLocationRepository = new DranerelRepository<DRANEREL.Well.Entity.WellLocation>();
            // Read while the offset still exists, because the match goes through the location's
            // Offsets collection.
            var offsetLocations = await wellLocationRepository.FindAllByPredicateAsync(wl => wl.Offsets.Any(o => o.OffsetID == offsetID), txn, timeout);
            await offsetDeleteRepository.DeleteAllByPredicateAsync(o => o.OffsetID == offsetID, txn, timeout);

            // Locations go after the offset row that refers to them.
            await wellLocationRepository.DeleteAllAsync(offsetLocations, txn, timeout);

            return lateralIDs;
        }
        /// <summary>
        /// Finds one graph whose Extensions text contains the offset ID in Guid's default
        /// hyphenated form. If no graph matches, it returns without deleting anything, including
        /// labels tied to the offset's laterals.
        /// </summary>
        private async Task DeleteReportParts(Guid offsetID, DbContextTransaction txn, int timeout)
        {
            var graphRepository = new DranerelRepository<Graph>() { DbContextTransaction = txn };
            var graph = graphRepository.FindByPredicate(g => g.Extensions.Contains(offsetID.ToString()));


            if (graph == null)
                    return;

            var graphLabelRepository = new DranerelRepository<GraphLabel>() { DbContextTransaction = txn };
            // Picks labels that sit on that graph, or that are tied through a formation
            // penetration to a lateral of this offset.
            var graphLabels = await graphLabelRepository.FindAllByPredicateAsync(gl => gl.GraphID == graph.GraphID || gl.GraphLabelFormationPenetrations.Any(glfp => glfp.FormationPenetration.Lateral.OffsetID == offsetID));
            var labels = graphLabels.ToList();
            var labelIds = labels.Select(l => l.GraphLabelID);

            var glfpRepository = new DranerelRepository<GraphLabelFormationPenetration>() { DbContextTransaction = txn };
            // The penetration link rows of those labels are loaded so they can be deleted before
            // the labels; the graph goes last.
            var glfpObjs = await glfpRepository.FindAllByPredicateAsync(glfp => labelIds.Contains(glfp.GraphLabelID));

            await glfpRepository.DeleteAllAsync(glfpObjs, txn, timeout);
            await graphLabelRepository.DeleteAllAsync(labels, txn, timeout);
            await graphRepository.DeleteAsync(graph, txn, timeout);
        }
        /// <summary>
        /// Deletes all report and chart data for the given laterals, children first. Most
        /// predicates reach LateralID through a parent row: a segment through its color setting,
        /// and penetration links, labels and graphs through their track. Each child must therefore
        /// go while its parent still exists. An empty list matches no rows.
        /// </summary>
        private async Task DeleteReports(List<Guid> lateralIDs, DbContextTransaction txn, int timeout)
        {
            var colorDynamicSegmentRepository = new DranerelRepository<ColorDynamicSegment>();
            await colorDynamicSegmentRepository.DeleteAllByPredicateAsync(cds => lateralIDs.Contains(cds.ColorUserSetting.LateralID), txn, timeout);
            var colorUserSettingRepository = new DranerelRepository<ColorUserSetting>();
            await colorUserSettingRepository.DeleteAllByPredicateAsync(cus => lateralIDs.Contains(cus.LateralID), txn, timeout);
            var graphLabelFormationPenetrationRepository = new DranerelRepository<GraphLabelFormationPenetration>();
            await graphLabelFormationPenetrationRepository.DeleteAllByPredicateAsync(glfp => lateralIDs.Contains(glfp.GraphLabel.Track.LateralID), txn, timeout);
            var graphLabelRepository = new DranerelRepository<GraphLabel>();
            await graphLabelRepository.DeleteAllByPredicateAsync(gl => lateralIDs.Contains(gl.Track.LateralID), txn, timeout);
            var graphRepository = new DranerelRepository<Graph>();
            await graphRepository.DeleteAllByPredicateAsync(g => lateralIDs.Contains(g.Track.LateralID), txn, timeout);
            var trackRepository = new DranerelRepository<Track>();
            await trackRepository.DeleteAllByPredicateAsync(t => lateralIDs.Contains(t.LateralID), txn, timeout);
            var reportLastSurveyTextRepository = new DranerelRepository<ReportLastSurveyText>();
            await reportLastSurveyTextRepository.DeleteAllByPredicateAsync(t => lateralIDs.Contains(t.LateralID), txn, timeout);
            var reportRepository = new DranerelRepository<Report>();
            await reportRepository.DeleteAllByPredicateAsync(r => lateralIDs.Contains(r.LateralID), txn, timeout);
        }
        /// <summary>
        /// Deletes each lateral and all data hanging off it, and does nothing for an empty list.
        /// Each step removes rows before the rows they refer to, and the lateral rows themselves go
        /// last.
        /// </summary>
        private async Task DeleteLaterals(List<Guid> lateralIDs, bool server, DbContextTransaction txn, int timeout)
        {
            if (lateralIDs.Any())
            {
                // These color deletes also run in DeleteReports; here they cover
                // PurgeOffsetFromDBAsync, which does not call DeleteReports.
                var colorDynamicSegmentRepository = new DranerelRepository<ColorDynamicSegment>();
                await colorDynamicSegmentRepository.DeleteAllByPredicateAsync(cds => lateralIDs.Contains(cds.ColorUserSetting.LateralID), txn, timeout);
                var colorUserSettingRepository = new DranerelRepository<ColorUserSetting>();
                await colorUserSettingRepository.DeleteAllByPredicateAsync(cus => lateralIDs.Contains(cus.LateralID), txn, timeout);
                // Curve data is purged one lateral at a time through the repository that the
                // helper builds for txn.
                var curveDataRepository = CurveDataRepositoryHelper.Get(txn);
                lateralIDs.ForEach(l => curveDataRepository.Purge(l));
                var faultRepository = new DranerelRepository<DRANEREL.Well.Entity.Fault>();
                await faultRepository.DeleteAllByPredicateAsync(f => lateralIDs.Contains(f.LateralID), txn, timeout);
                var lateralNoteRepository = new DranerelRepository<DRANEREL.Well.Entity.LateralNote>();
                await lateralNoteRepository.DeleteAllByPredicateAsync(ln => lateralIDs.Contains(ln.LateralID), txn, timeout);
                // Example: IDs a and b join to a', 'b, and the quotes around the placeholder in
                // each statement turn it into IN ('a', 'b').
                var lateralIDsString = string.Join("', '", lateralIDs);
                var planDatumRepository = new DranerelRepository<DRANEREL.Well.Entity.PlanDatum>();
                // PlanData is matched through a subquery on Plans, so it must run before the Plans
                // rows are deleted just below.
                await planDatumRepository.ExecuteSqlAsync($"DELETE FROM PlanData WHERE PlanID IN (SELECT PlanID FROM Plans WHERE LateralID IN ('{lateralIDsString}'))", txn);
                var planRepository = new DranerelRepository<DRANEREL.Well.Entity.Plan>();
                await planRepository.DeleteAllByPredicateAsync(p => lateralIDs.Contains(p.LateralID), txn, timeout);
                var surveyDatumRepository = new DranerelRepository<DRANEREL.Well.Entity.SurveyDatum>();
                await surveyDatumRepository.ExecuteSqlAsync($"DELETE FROM SurveyData WHERE LateralID IN ('{lateralIDsString}')", txn, timeout);
                if (server)
                {
                    var fileSummaryRepository = new DranerelRepository<DRANEREL.Import.Entity.FileSummary>();
                    // Summaries are matched through their FileProcessor, so they go before it; a
                    // processor with a null LateralID never matches.
                    await fileSummaryRepository.DeleteAllByPredicateAsync(fs => fs.FileProcessor.LateralID != null && lateralIDs.Contains(fs.FileProcessor.LateralID.Value), txn, timeout);
                    var fileProcessorRepository = new DranerelRepository<DRANEREL.Import.Entity.FileProcessor>();
                    await fileProcessorRepository.DeleteAllByPredicateAsync(fp => fp.LateralID != null && lateralIDs.Contains(fp.LateralID.Value), txn, timeout);
                    var footageLogRepository = new LnnRepository<DRANEREL.Logging.Entity.FootageLog>();
                    await footageLogRepository.DeleteAllByPredicateAsync(fl => lateralIDs.Contains(fl.LateralID), txn, timeout);
                    var deleteCloneRepository = new DranerelRepository<DRANEREL.Well.Entity.Clone>();
                    await deleteCloneRepository.DeleteAllByPredicateAsync(c => lateralIDs.Contains(c.ClonedID), txn, timeout);
                }
                // Curve variables are matched through their Curve, so they are deleted before the
                // SQL statement removes the Curves rows.
                var curveVariableRepository = new DranerelRepository<DRANEREL.Well.Entity.CurveVariable>();
                await curveVariableRepository.DeleteAllByPredicateAsync(cv => lateralIDs.Contains(cv.Curve.LateralID), txn, timeout);
                var curveRepository = new DranerelRepository<DRANEREL.Well.Entity.Curve>();
                await curveRepository.ExecuteSqlAsync($"DELETE FROM Curves WHERE LateralID IN ('{lateralIDsString}')", txn, timeout);
                var formationPenetrationRepository = new DranerelRepository<DRANEREL.Well.Entity.FormationPenetration>();
                await formationPenetrationRepository.DeleteAllByPredicateAsync(fp => lateralIDs.Contains(fp.LateralID), txn, timeout);
                var varianceRepository = new DranerelRepository<DRANEREL.Well.Entity.Variance>();
                await varianceRepository.DeleteAllByPredicateAsync(v => lateralIDs.Contains(v.LateralID), txn, timeout);
                var seriesDataColumnRepository = new DranerelRepository<DRANEREL.Well.Entity.SeriesDataColumn>();
                // Columns are matched through their SeriesDataFile, so they go before the file
                // rows.
                await seriesDataColumnRepository.DeleteAllByPredicateAsync(sdc => lateralIDs.Contains(sdc.SeriesDataFile.LateralID), txn, timeout);
                var seriesDataFileRepository = new DranerelRepository<DRANEREL.Well.Entity.SeriesDataFile>();
                await seriesDataFileRepository.DeleteAllByPredicateAsync(sdf => lateralIDs.Contains(sdf.LateralID), txn, timeout);
                var lateralRepository = new DranerelRepository<DRANEREL.Well.Entity.Lateral>();
                await lateralRepository.DeleteAllByPredicateAsync(l => lateralIDs.Contains(l.LateralID), txn, timeout);
            }
        }
        /// <summary>
        /// Deletes the stored files of each lateral under the prefix lateral/{id}. It takes no
        /// transaction, so it runs apart from the database purge, and an empty sequence deletes
        /// nothing.
        /// </summary>
        public void PurgeBlobs(IBlobStore blobStore, IEnumerable<Guid> lateralIDs)
        {
            foreach (var lateralID in lateralIDs)
            {
                blobStore.DeleteBlobs($"lateral/{lateralID}");
            }
        }
        /// <summary>
        /// Removes only the report and chart data of a well's laterals, using a transaction this
        /// method opens and commits. The laterals are read before that transaction begins.
        /// </summary>
        public async Task PurgeReportsFromDBAsync(Guid wellID)
        {
            var lateralRepository = new DranerelRepository<DRANEREL.Well.Entity.Lateral>();
            var laterals = await lateralRepository.FindAllByPredicateAsync(l => l.WellID == wellID);

            var lateralIDs = laterals.Select(l => l.LateralID).ToList();
            // If DeleteReports throws, Commit is skipped and the using blocks dispose the
            // transaction uncommitted, which Entity Framework rolls back.
            using (var context = (DranerelContext)lateralRepository.CreateEntitySession(false, true))
            using (var txn = context.BeginTransaction())
            {
                var timeout = 300;
                await DeleteReports(lateralIDs, txn, timeout);
                txn.Commit();
            }
        }
    }
}
