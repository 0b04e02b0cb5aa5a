/*
 * Finds where the wellbore crosses each formation top of the primary offset and brings the
 * in-memory formation penetrations into line with those crossings. The constructor sets Status
 * from whether any curve row has WB_Dip_Fault_TSP. CalculateFormPen then compares each top's
 * distance from the stratigraphic datum against WB_Variance_From_TSP_0, row by row in MeasureDepth
 * order. New penetrations are built through the entity factory, existing ones that still match are
 * kept, and the rest are deleted and queued for deletion. Status tells the caller which case ended
 * the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Well.Entity;
using System.Data;
using DRANEREL.Application.Transfer.Service;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    internal class clsFormPenCalc
    {
        public enum StatusEnum
        {
            NoDipFaultTSPValues = 0,
            CompletedCalculations = 1,
            CalculationsCanContinue = 2,
            FormationRsEmpty = 3,
            GammaDataNotPresent = 4
        }

        private enum AboveBelow
        {
            Above = 0,
            Below = 1,
            Neutral = 2
        }

        /// <summary>
        /// Record which side of the current top the previous row and the current row fall on; a
        /// change between them marks a crossing. Both are reset to Neutral between tops.
        /// </summary>
        private AboveBelow _aboveBelow1;
        private AboveBelow _aboveBelow2;

        private readonly IEntityFactory<FormationPenetration> _formPenFactory = new DranerelFactory<FormationPenetration>();

        public clsFormPenCalc()
        {
            Status = CheckStateOfGammaData();
        }

        public StatusEnum Status { get; private set; }

        private FormationPenetration CreateFormPen(Formation formation, Guid pLatID, double pMD, double varFromTSP0)
        {
            var formationPen = new FormationPenetration
            {
                FormationID = formation.FormationID,
                Formation = formation,
                LateralID = pLatID,
                MeasureDepth = pMD,
                DistanceFromStratigraphicDatum = varFromTSP0
            };

        return _formPenFactory.Create(formationPen);
    }

        public void CalculateFormPen(ref Guid pLateralID)
        {
            // Without dip fault values nothing runs and Status stays NoDipFaultTSPValues. Later
            // checks replace Status with the reason for stopping.
            if (Status == StatusEnum.NoDipFaultTSPValues) return;

            var offsets = modMain.MemoryManager.OffsetsManager.Primary.FormationTops.ToList();

            if ((offsets.Any() == false))
            {
                Status = StatusEnum.FormationRsEmpty;
                return;
            }

            var curveData = modMain.MemoryManager.CurveDataTable;
            // Only rows with a variance value are walked, sorted by depth.
            var rowsData = curveData.Select("WB_Variance_From_TSP_0 is not null", "MeasureDepth ASC");
            
            if (curveData.Rows.Count == 0 || rowsData.Length == 0)
            {
                Status = StatusEnum.GammaDataNotPresent;
                return;
            }

            _aboveBelow1 = AboveBelow.Neutral;
            _aboveBelow2 = AboveBelow.Neutral;
            var toAdd = new List<FormationPenetration>();

            
            foreach (var formationPenetration in offsets)
            {
                if (formationPenetration.DistanceFromStratigraphicDatum != null)
                {
                    var tspDownHole = (double)formationPenetration.DistanceFromStratigraphicDatum;
                    // The starting side comes from the first row, which is walked again below, so
                    // that row never counts as a crossing by itself.
                    _aboveBelow1 = Convert.ToDouble(rowsData[0][MemoryManager.TableColumns.WB_Variance_From_TSP_0]) < tspDownHole
                        ? AboveBelow.Above
                        : AboveBelow.Below;

                    // get the first row and go until null.
                    foreach (var r in rowsData.TakeWhile(row =>
                        Convert.IsDBNull(row[MemoryManager.TableColumns.WB_Variance_From_TSP_0]) == false))
                    {
                        _aboveBelow2 =
                            Convert.ToDouble(r[MemoryManager.TableColumns.WB_Variance_From_TSP_0]) < tspDownHole
                                ? AboveBelow.Above
                                : AboveBelow.Below;


                        // A crossing is recorded at the first row past it, using that row's depth
                        // and variance. Example: a top at 10 with variances 8, 9, 11, 12 gives
                        // Above, Above, Below, Below, so one penetration is made at the third row
                        // with variance 11. A value equal to the top counts as Below.
                        if (_aboveBelow1 != _aboveBelow2)
                        {
                            toAdd.Add(CreateFormPen(formationPenetration.Formation, pLateralID,
                                Convert.ToDouble(r[MemoryManager.TableColumns.MeasureDepth]),
                                Convert.ToDouble(r[MemoryManager.TableColumns.WB_Variance_From_TSP_0])));
                        }

                        _aboveBelow1 = _aboveBelow2;
                    }
                }

                // toggles back to starting point
                _aboveBelow2 = AboveBelow.Neutral;
                _aboveBelow1 = AboveBelow.Neutral;
            }
            // remove any FormationPenetrations that already exist in the manager so we don't delete and then re-add them
                   
            var fpc = modMain.MemoryManager.FormationPenetrations;
            var toRemove = fpc.ToList();
                       
            // Existing penetrations that exactly match a new one on depth, formation and distance
            // stay, and drop out of toRemove. The same matches then drop out of toAdd, checked
            // against fpc, which is not changed until after both filters run.
            toRemove.RemoveAll(fpd => toAdd.Any(fpa => fpd.MeasureDepth == fpa.MeasureDepth && 
                                                         fpd.FormationID == fpa.FormationID && 
                                                         fpd.DistanceFromStratigraphicDatum == fpa.DistanceFromStratigraphicDatum));
            toAdd.RemoveAll(fpa => fpc.Any(fpe => fpa.MeasureDepth == fpe.MeasureDepth && 
                                                    fpa.FormationID == fpe.FormationID && 
                                                    fpa.DistanceFromStratigraphicDatum == fpe.DistanceFromStratigraphicDatum));
               
            var deleteQueueClientService = new DeleteQueueClientService();
            // Everything left in toRemove, including penetrations of formations with no top walked
            // here, is queued for deletion and removed from memory.
            foreach (var fpd in toRemove)
            {
                deleteQueueClientService.AddItemToDeleteQueue(
                fpd.LateralID, 
                DeleteQueueItemType.FormationPenetrations, 
                fpd.FormationPenetrationID);

                modMain.MemoryManager.Delete(fpd, fpc);
            }
            
            foreach (var fpa in toAdd)
            {
                modMain.MemoryManager.AddFormPen(fpa);
            }

            // CompletedCalculations is set even when no penetration was added or removed.
            Status = StatusEnum.CompletedCalculations;
        }

        private static StatusEnum CheckStateOfGammaData()
        {
            var rowsData = modMain.MemoryManager.CurveDataTable.Select("WB_Dip_Fault_TSP is not null",
                "MeasureDepth ASC");

            return rowsData.Length == 0
                ? StatusEnum.NoDipFaultTSPValues
                : StatusEnum.CalculationsCanContinue;
        }
    }
}
