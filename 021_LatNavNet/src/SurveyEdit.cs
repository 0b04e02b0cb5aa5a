/*
 * Changes the in-memory survey readings held by modMain.MemoryManager, deletes ranges of readings
 * from the database, and runs the recalculation that follows a survey change. The edit, add and
 * delete methods log their errors instead of throwing. ProcessAfterChange has to run after them:
 * it locks the memory manager and clears calculated gamma from the changed depth. It then
 * recalculates the survey, the dependent data and the faults, and persists everything last.
 */
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using log4net;

namespace LatNavNet
{
    internal class SurveyEdit
    {
        private static readonly ILog Logger = log4net.LogManager.GetLogger(typeof(SurveyEdit));

        /// <summary>
        /// Changes an existing reading found by surveyDatumID. lID is only checked to be non-empty,
        /// and a depth that is not positive, including NaN, returns silently. TVD, north-south and
        /// east-west are overwritten only when passed. A missing record is logged, not reported to
        /// the caller. The change stays in memory until the memory manager is persisted, as
        /// ProcessAfterChange does.
        /// </summary>
        public static void EditSurvey(Guid lID, Guid surveyDatumID, double dMD, double sInc, double sAzi, double? tvd = null, double? ns = null, double? ew = null)
        {
            try
            {
                if (lID == Guid.Empty || !(dMD > 0)) return;
                
                var dList = modMain.MemoryManager.SurveyData.FirstOrDefault(s => s.SurveyDataID == surveyDatumID);

                if (dList != null)
                {
                    dList.ChangeState = ChangeState.Modified;
                    dList.MeasureDepth = dMD;
                    dList.Inclination = sInc;
                    dList.Azimuth = sAzi;
                    if (tvd.HasValue)
                        dList.TrueVerticalDepth = tvd.Value;
                    if (ns.HasValue)
                        dList.NorthSouth = ns.Value;
                    if (ew.HasValue)
                        dList.EastWest = ew.Value;
                }
                else
                {
                    throw new Exception("Cannot locate survey record");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Adds a new reading to the memory manager. lID is only validated; the reading's lateral
        /// is always PublicDef.gLateralNumber.
        /// </summary>
        public static void AddSurvey(Guid lID, double dMD, double sInc, double sAzi)
        {
            try
            {
                if (lID == Guid.Empty || !(dMD > 0)) return;

                var dList = new SurveyDatum
                {
                    MeasureDepth = dMD,
                    Inclination = sInc,
                    Azimuth = sAzi,
                    LateralID = PublicDef.gLateralNumber
                };

                // The instance returned by the factory replaces the local one, and that instance
                // is what the memory manager stores.
                dList = new DranerelFactory<SurveyDatum>().Create(dList);
                modMain.MemoryManager.AddSurveyDatum(dList);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Removes the first in-memory reading on this lateral whose depth is exactly equal to dMD.
        /// It returns true whether or not one was found, and a miss is only logged.
        /// </summary>
        public static bool DeleteSurvey(Guid lID, double dMD)
        {
            try
            {
                var dList = modMain.MemoryManager.SurveyData.FirstOrDefault(s => s.LateralID == lID && s.MeasureDepth == dMD);

                if (dList != null)
                {
                    modMain.MemoryManager.Delete(dList, modMain.MemoryManager.SurveyData);
                }
                else
                {
                    throw new Exception("Cannot locate survey record");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return true;
        }

        /// <summary>
        /// Deletes this lateral's readings at and below dMD directly in the database. It returns
        /// true only when the delete and the refresh both complete.
        /// </summary>
        public static bool DeleteSurveyRange(Guid lID, double dMD)
        {
            var isGood = false;
            try
            {
                var repository = new SurveyDataRepository();
                using (var dranerelContext = (DranerelContext)repository.CreateEntitySession(false, true))
                {
                    var query = "DELETE FROM SurveyData WHERE LateralID = {0} AND MeasureDepth >= {1}";
                    // The {0} and {1} placeholders are passed to the database as parameters, not
                    // pasted into the SQL text.
                    dranerelContext.Database.ExecuteSqlCommand(query, lID, dMD);
                    // The memory manager's list follows, or the survey calculation writes the
                    // deleted readings back.
                    modMain.MemoryManager.RefreshSurveyData();
                    isGood = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return isGood;
        }

        /// <summary>
        /// Runs the recalculation chain after a survey change. It returns false at once if the
        /// memory manager cannot be locked for lockingForm. The order matters: gamma below dpMD is
        /// cleared before the survey is recalculated, and Persist runs only after every step has
        /// succeeded. The ref parameters are passed on and not changed here.
        /// </summary>
        public static bool ProcessAfterChange(FormBase lockingForm, ref Guid lID, ref double dpMD)
        {
            if (lockingForm.CanLockMemoryManager() == false)
                return false;

            var isGood = false;

            try
            {
                modMain.FrmMainForm.SetSbText("Preparing for Survey calculation...", false, 1);
                // A failure here or in CalculateSurvey is logged and shown, and processing
                // stops.
                if (GammaWipe.ClearCalculatedGamma(lID, dpMD) == false)
                {
                    Logger.Error("Error occured in ClearCalculatedGamma ");
                    modMain.FrmMainForm.SetSbText("Error occured during Recalculate Survey Prep...", false, 1);
                    return isGood;
                }
               
                if (CalcEngine.CalculateSurvey() == false)
                {
                    Logger.Error("Error occured in CalculateSurvey ");
                    modMain.FrmMainForm.SetSbText("Error occured during CalculateSurvey...", false, 1);
                    return isGood;
                }
                else
                {
                    modMain.FrmMainForm.SetSbText("Calculation of Survey data complete...", false, 1);
                }

                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;

                var DBChange = new clsDataState();
                Application.DoEvents();

                // Dependent data is recalculated only when the data state is beyond NeedsTieInData
                // in the enum's order.
                if (DBChange.DBStatus > clsDataState.DBStatusEnum.NeedsTieInData)
                    DbTools.RecalculateData(false);

                Application.DoEvents();

                //---- if faults exist recalculate ----
                Application.DoEvents();
                if (modMain.MemoryManager.Faults.Any())
                {
                    CalcEngine.CalculateFaultEdit(false);
                }

                modMain.FrmMainForm.SetSbText("New values applied and downstream calculations complete", false, 1);
                Cursor.Current = Cursors.Default;

                modMain.MemoryManager.Persist(lockingForm, true);

                isGood = true;
            }
            catch (Exception ex)
            {
                // The wait cursor is put back to the default so that a failure does not leave it
                // showing.
                Cursor.Current = Cursors.Default;
                Logger.Error(ex);
            }

            return isGood;
        }
    }
}
