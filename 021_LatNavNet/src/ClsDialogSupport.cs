/*
 * Carries out edits chosen in dialogs against the in-memory well model held by
 * modMain.MemoryManager: renaming and re-depthing an estimated formation top, deleting a fault cut
 * or a formation top, and moving the stratigraphic datum. Each method reports success as a bool,
 * and failures are logged and, except in ZeroOutUpdate, shown in a message box. Deletions are
 * applied to the in-memory collections and also queued through DeleteQueueClientService by lateral
 * and item ID. UpdateEstiFormation is the only method that opens a database transaction. After
 * data changes, offset data are initialized again and DataStateService marks the offset as needing
 * a save.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Charting.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.Reports;
using DRANEREL.DataAccess.Context;

using log4net;
using General.Utilities;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    internal class ClsDialogSupport
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ClsDialogSupport));

        /// <summary>
        /// Renames the selected formation of the primary offset and sets its top's depth to dKbTVD.
        /// When the top already has a distance from the stratigraphic datum, it also replaces that
        /// distance with dVarFrmTSP0 and moves the matching graph label. Returns true once the
        /// commit and delta recalculation succeed. An exception before that point, including First
        /// finding no matching formation or top, is logged, shown, and rolls the transaction back.
        /// </summary>
        public static bool UpdateEstiFormation(FormBase lockedForm, Guid? lSelectedFrmID, string sFrmName,
            double dKbTVD, double dVarFrmTSP0)
        {
            var bUpdateEstiFormation = false;
            var graphLabelRepository = new DranerelRepository<GraphLabel>();
            using (var lContext = (DranerelContext)graphLabelRepository.CreateEntitySession())
            using (var lTransaction = lContext.BeginTransaction())
            {
                // Attaching the transaction to the repository puts the label save below in the
                // same unit that lContext commits or rolls back.
                graphLabelRepository.DbContextTransaction = lTransaction;
                try
                {
                    var offset = modMain.MemoryManager.OffsetsManager.Primary;
                    var form = offset.Formations.First(f => f.FormationID == lSelectedFrmID);
                    var oldFrmName = form.Name;
                    if (form.Name != sFrmName)
                    {
                        // The name is stored titleized, and the label lookup below matches on the
                        // name held before this change.
                        form.Name = Text.Titleize(sFrmName);
                        form.ChangeState = ChangeState.Modified;
                    }

                    // The top is looked up on the primary offset's own lateral, so a formation
                    // with tops on several laterals changes only this one.
                    var lFormPen = modMain.MemoryManager.OffsetsManager.Primary.FormationTops
                        .First(f => f.FormationID == lSelectedFrmID && f.LateralID == offset.Lateral.LateralID);

                    lFormPen.MeasureDepth = dKbTVD;

                    if (lFormPen.DistanceFromStratigraphicDatum != null)
                    {
                        // The previous distance is kept because the label is found by its old X
                        // value. A top with no distance skips the label update entirely.
                        var oldDsd = (double) lFormPen.DistanceFromStratigraphicDatum;
                        lFormPen.DistanceFromStratigraphicDatum = dVarFrmTSP0;
                        lFormPen.ChangeState = ChangeState.Modified;

                        // Only a label on a track of the current lateral
                        // (PublicDef.gLateralNumber) that shows both the old name and the old
                        // distance is moved. If none matches, the top still changes.
                        var graphLabel = graphLabelRepository.FindByPredicate(gl =>
                            gl.LabelText == oldFrmName && gl.XValue == oldDsd &&
                            gl.Track.LateralID == PublicDef.gLateralNumber);
                        if (graphLabel != null)
                        {
                            graphLabel.XValue = dVarFrmTSP0;
                            graphLabel.LabelText = form.Name;
                            graphLabel.ChangeState = ChangeState.Modified;
                            graphLabelRepository.Save(graphLabel);
                        }
                    }

                    // The commit comes before the recalculation, re-initialization and persist
                    // calls, so those run on the stored change.
                    lContext.Commit();
                    CalcEngine.CalculateDeltaData();
                    bUpdateEstiFormation = true;
                    DbTools.InitializeOffsetData(offset.OffsetID);
                    new DataStateService().SetOffsetNeedsSave(PublicDef.DataState, true);
                    modMain.MemoryManager.Persist(lockedForm);
                    MessageBox.Show(@"Offset " + offset.Offset.OperatorName + @" " + offset.Offset.Name + @" has been re-zero'd", @"Offset ReZero", MessageBoxButtons.OK);
                    modMain.MemoryManager.FormTVD.FillTVDData(0);
                    modMain.FrmMainForm.SetSbText(@"Update Formation values complete...", false);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    MessageBox.Show(e.Message, @"updateEstiFormation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    lContext.Rollback();
                }
            }

            return bUpdateEstiFormation;
        }

        /// <summary>
        /// Deletes the fault with the given ID from the in-memory faults and queues its deletion
        /// under its lateral. An ID with no matching fault counts as success and returns true.
        /// False is returned only after an exception was logged and shown.
        /// </summary>
        public static bool DelFaultCut(Guid? lngSelectedFaultID)
        {
            try
            {
                var faultCut = modMain.MemoryManager.Faults.FirstOrDefault(f => f.FaultID == lngSelectedFaultID);
                if (faultCut == null) return true;

                modMain.MemoryManager.Delete(faultCut, modMain.MemoryManager.Faults);
                new DeleteQueueClientService().AddItemToDeleteQueue(faultCut.LateralID,
                    DeleteQueueItemType.Faults, faultCut.FaultID);

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                MessageBox.Show(e.Message, @"delFaultCut", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return false;
        }

        /// <summary>
        /// Deletes every formation penetration and every primary-offset formation top of the
        /// selected formation, along with the graph labels tied to those tops, their label links
        /// and their attached report graphs. Both lists are copied with ToList first, so removing
        /// items from the in-memory collections does not disturb the loops.
        /// </summary>
        public static bool DelFormationTop(Guid? lngselectedfid)
        {
            var bDelFormTop = false;
            var toDeleteStratOnlyFormLabels = modMain.MemoryManager.FormationPenetrations.Where(f => f.FormationID == lngselectedfid).ToList();
            var toDeleteGraphs = modMain.MemoryManager.OffsetsManager.Primary.FormationTops.Where(f => f.FormationID == lngselectedfid).ToList();
            try
            {
                var deleteQueueClientService = new DeleteQueueClientService();

                foreach (var formPen in toDeleteStratOnlyFormLabels)
                {
                    modMain.MemoryManager.Delete(formPen, modMain.MemoryManager.FormationPenetrations);

                    deleteQueueClientService.AddItemToDeleteQueue(
                        formPen.LateralID, 
                        DeleteQueueItemType.FormationPenetrations, 
                        formPen.FormationPenetrationID);
                }

                var gLabelRepo = new DranerelRepository<GraphLabel>();
                var glfpRepo = new DranerelRepository<GraphLabelFormationPenetration>();
                var reportEditService = new ReportEditService();
                foreach (var ft in toDeleteGraphs)
                {
                    // Labels are found through their link rows to this top's penetration ID. Each
                    // link is queued and deleted before the label that owns it, and each label
                    // before the top itself.
                    foreach (var gl in gLabelRepo.FindAllByPredicate(g => g.GraphLabelFormationPenetrations.Any(glfp => glfp.FormationPenetrationID == ft.FormationPenetrationID)))
                    {
                        foreach (var glfp in glfpRepo.FindAllByPredicate(glfp => glfp.GraphLabelID == gl.GraphLabelID))
                        {
                            deleteQueueClientService.AddItemToDeleteQueue(
                                ft.LateralID,
                                DeleteQueueItemType.GraphLabelFormationPenetrations,
                                glfp.GraphLabelFormPenID
                            );
                            glfpRepo.Delete(glfp);
                        }

                        gLabelRepo.Delete(gl);

                        deleteQueueClientService.AddItemToDeleteQueue(
                            ft.LateralID,
                            DeleteQueueItemType.GraphLabels,
                            gl.GraphLabelID
                        );
                    }

                    // Graphs attached to this formation on the current lateral are removed through
                    // the report service, with the two remaining filters left null.
                    reportEditService.RemoveAttachedGraphs(PublicDef.gLateralNumber, ft.FormationID, null, null);

                    modMain.MemoryManager.Delete(ft, modMain.MemoryManager.OffsetsManager.Primary.FormationTops);

                    deleteQueueClientService.AddItemToDeleteQueue(
                        ft.LateralID, 
                        DeleteQueueItemType.FormationPenetrations, 
                        ft.FormationPenetrationID);
                }

                // Reached only when every deletion succeeded. A failure part way leaves earlier
                // deletions and queued items in place and returns false.
                bDelFormTop = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                MessageBox.Show(e.Message, @"delFormationTop", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            
            return bDelFormTop;
        }

        /// <summary>
        /// Makes the formation the lateral's stratigraphic datum: TSP 0 moves to its top's depth
        /// (subjectFormationMsl) and every offset's tops and plot depths are measured again from
        /// it. Nothing is saved here; the caller persists. A failure is logged and gives false.
        /// </summary>
        public static bool ZeroOutUpdate(Formation subjectFormation, double subjectFormationMsl)
        {
            try
            {
                var lateral = modMain.MemoryManager.Lateral;
                // The loaded instance is used when there is one, so the lateral's graph holds a
                // single object per formation when it is saved.
                lateral.StratigraphicDatum = modMain.MemoryManager.Formations.FirstOrDefault(f => f.FormationID == subjectFormation.FormationID) ?? subjectFormation;
                lateral.StratigraphicDatumID = subjectFormation.FormationID;
                lateral.ChangeState = ChangeState.Modified;
                modMain.MemoryManager.Tsp0 = subjectFormationMsl;

                // Runs only after the datum and Tsp0 are replaced, and covers every offset rather
                // than just the primary one.
                foreach (var offset in modMain.MemoryManager.OffsetsManager.GetAll())
                {
                    DbTools.InitializeOffsetData(offset.OffsetID);
                }

                // The wellbore's TSP variance is measured again from the new target's top.
                CalcEngine.CalculateDeltaData();
                new DataStateService().SetOffsetNeedsSave(PublicDef.DataState, true);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }
    }
}
