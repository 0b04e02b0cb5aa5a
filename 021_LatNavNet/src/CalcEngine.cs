/*
 * Recalculates derived columns of the curve DataTable held by modMain.MemoryManager, and
 * recomputes survey and plan readings that are saved through repositories. The older dip path runs
 * three steps in order: CalcFormDip writes WB_Dip_TSP and Dip, CalculateDeltaData turns those
 * values into WB_Dip_Fault_TSP and WB_Variance_From_TSP_0, and CalcUpDownLog reads the fault
 * values to split gamma between Up_Log and Down_Log. After that, OnTSPChanged is raised. Every
 * method is static and changes the shared rows in place. Most entry points first call
 * MemoryManager.WaitForPersist. The remaining methods read the same table to build gamma readings,
 * dip statistics and depth lookups.
 */
namespace LatNavNet
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    using DRANEREL.DataAccess.Base;
    using DRANEREL.DataAccess.Context;
    using DRANEREL.DataAccess.Well;

    using log4net;

    using DRANEREL.Application.Calculations;
    using DRANEREL.Application.CurveMath;
    using DRANEREL.Application.Well.Calculations;
    using DRANEREL.Application.Well.Calculations.Correlation;
    using DRANEREL.Infrastructure.Double;
    using DRANEREL.Infrastructure.Entity;
    using DRANEREL.Well.Entity;

    using DRANEREL.Infrastructure.Linq;

    using LatNavNet.Custom.Classes;

    using ChangeState = DRANEREL.Infrastructure.Entity.ChangeState;

    internal class CalcEngine
    {
        /// <summary>
        /// CalcUpDownLog uses this to remember which of Up_Log or Down_Log is receiving gamma
        /// values while it walks the rows.
        /// </summary>
        private enum UpDown
        {
            Up,
            Down
        }

        /// <summary>
        /// One histogram bucket: a value and the number of rows that share it. GetDipHistogram
        /// fills these with dips rounded to two decimals.
        /// </summary>
        public class Histogram<TValue>
        {
            public TValue Value { get; set; }

            public long Count { get; set; }
        }

        #region Dip

        private static readonly ILog Logger = LogManager.GetLogger(typeof(CalcEngine));

        /// <summary>
        /// Selects rows with a non-null WB_TVD_Gamma, starting one lateral step above pTopDepth.
        /// Row 0 is a reference point and is never written. Each row from index 1 through
        /// pBottomDepth gets a projected value: WB_TVD_Gamma plus tan(dip) times a lateral
        /// distance. That value is shifted so the first row keeps its stored WB_Dip_TSP, blended
        /// with the row above by cos(dip), and saved. Rows after the range are then moved by one
        /// constant so they join the last computed value.
        /// </summary>
        private static bool CalcFormDip(double pTopDepth, double pBottomDepth, double pDip)
        {
            bool isSucceeded = false;
            // The table is read and written only after this call returns.
            modMain.MemoryManager.WaitForPersist();

            double dVariance = 0.0;
            bool bCalcReverse = false;
            double refStartEastWest = 0, dCalcTVD = 0, refStartNorthSouth = 0, bearing = 0, curVS = 0, horizontalDistance = 0, refEastWest = 0, refNorthSouth = 0;

            // Math.Tan needs radians. For example, 2° is about 0.0349 rad, and tan is about
            // 0.0349, so 100 units of lateral distance moves the projection by about 3.49.
            double dRadianDip = Calc.DegreesToRadians(pDip);

            DataTable dTbl = modMain.MemoryManager.CurveDataTable;
            try
            {
                // A null Step counts as 1. With a top of 5000 and a step of 1, the filter becomes
                // MeasureDepth >= 4999, so the row just above the top is picked up as the
                // reference row.
                double lateralStep = modMain.MemoryManager.Lateral.Step ?? 1;

                // InvariantCulture writes the depth with a '.' decimal point whatever the current
                // culture, so the filter text parses the same everywhere.
                DataRow[] dRows =
                    dTbl.Select(
                        "MeasureDepth >= " + (pTopDepth - lateralStep).ToString(CultureInfo.InvariantCulture) + " AND WB_TVD_Gamma is not null",
                        "MeasureDepth ASC");
                // This is the index of the last selected row. Both loops below stop there, so they
                // never index past the array.
                int lastRowIndex = dRows.GetUpperBound(0);

                // Log didn't have enough points
                if (dRows.Length < 2)
                {
                    // Two rows is the minimum: index 0 is only a reference, and index 1 is the
                    // first row that is computed.
                    return false;
                }

                // determine TVD graphic value and VS gamma of starting point for this Dip calc
                int dRow = 0;

                // In curly mode, the reference row's E_W and N_S become the origin for the
                // horizontal distance.
                if (Properties.Settings.Default.UseCurlyCalc)
                {
                    refStartEastWest = (double)dRows[dRow]["E_W"];
                    refStartNorthSouth = (double)dRows[dRow]["N_S"];
                }

                dRow++;
                // Computation starts at row 1 using its WB_TVD_Gamma and WB_VS_Gamma.
                dCalcTVD = (double)dRows[dRow]["WB_TVD_Gamma"];
                curVS = (double)dRows[dRow]["WB_VS_Gamma"];
                // Records the sign of WB_VS_Gamma at the first computed row. The loop compares
                // each later row against it.
                bool isVsNegative = curVS < 0;

                if (Properties.Settings.Default.UseCurlyCalc)
                {

                    // Calculations for N & S. 
                    var curEastWest = (double)dRows[dRow]["E_W"];
                    var curNorthSouth = (double)dRows[dRow]["N_S"];
                    refEastWest = curEastWest;
                    refNorthSouth = curNorthSouth;
                    // Straight-line distance in the E_W/N_S plane. For example, a change of 3 in
                    // E_W and 4 in N_S gives 5.
                    horizontalDistance = Math.Sqrt(Math.Pow(curEastWest - refStartEastWest, 2) + Math.Pow(curNorthSouth - refStartNorthSouth, 2));

                    // Atan of |dE|/|dN| gives 0–90° measured from the N_S axis, and the branches
                    // below move it into a quadrant. For example, dE = -3 and dN = -4 give
                    // atan(0.75) ≈ 36.87°, which becomes 216.87°. When dN is 0 and dE is not, the
                    // division gives infinity and atan gives 90°.
                    bearing = Calc.RadiansToDegrees(Math.Atan(Math.Abs(curEastWest - refStartEastWest) / Math.Abs(curNorthSouth - refStartNorthSouth)));
                    if (curEastWest - refStartEastWest <= 0 && curNorthSouth - refStartNorthSouth <= 0)
                    {
                        bearing = 180 + bearing;
                    }
                    else if (curEastWest - refStartEastWest >= 0 && curNorthSouth - refStartNorthSouth <= 0)
                    {
                        bearing = 90 + bearing;
                    }
                    else if (curEastWest - refStartEastWest <= 0 && curNorthSouth - refStartNorthSouth >= 0)
                    {
                        bearing = 360 - bearing;
                    }

                    // determine formation TVD

                    if (curVS < 0)
                    {
                        // In this block the result depends only on the sign of curVS: a negative
                        // VS subtracts tan(dip)×distance and any other VS adds it. For example,
                        // WB_TVD_Gamma 8000, dip 2°, distance 100 and a positive VS give about
                        // 8003.49.
                        if (bearing > 270 || bearing <= 90)
                        {
                            dVariance = dCalcTVD + (Math.Tan(dRadianDip) * horizontalDistance) * -1;
                        }
                        else
                        {
                            dVariance = dCalcTVD + (Math.Tan(dRadianDip) * horizontalDistance) * -1;
                        }
                    }
                    else
                    {
                        if (bearing > 90 && bearing <= 270)
                        {
                            dVariance = dCalcTVD + (Math.Tan(dRadianDip) * horizontalDistance) * 1;
                        }
                        else
                        {
                            dVariance = dCalcTVD + (Math.Tan(dRadianDip) * horizontalDistance) * 1;
                        }
                    }
                }


                if (!Properties.Settings.Default.UseCurlyCalc)
                {
                    // Without curly mode, WB_VS_Gamma itself is the lateral distance. For example,
                    // a VS of -50 at 2° moves 8000 to about 7998.25.
                    dVariance = dCalcTVD + Math.Tan(dRadianDip) * curVS;  //Gross TVD at TSP
                }


                double dPrevTSP;
                // The row's existing WB_Dip_TSP, with null treated as 0, is the value that the new
                // projection is anchored to.
                if (!Convert.IsDBNull(dRows[dRow]["WB_Dip_TSP"]))
                {
                    dPrevTSP = (double)dRows[dRow]["WB_Dip_TSP"];
                }
                else
                {
                    dPrevTSP = 0;
                }

                // dDeltaTSP is subtracted from every row below, so the first computed row lands on
                // its stored value. For example, a new 8003.49 against a stored 8001.00 gives
                // 2.49, and row 1 is written as 8001.00. With nothing stored, no shift is applied.
                double dDeltaTSP = dPrevTSP == 0 ? 0 : dVariance - dPrevTSP; // Variance from Stratigraphic datum.
                // The body runs at least once, for row 1. It repeats while the next row's
                // MeasureDepth is at or above pBottomDepth, and it ends early at the last row.
                do
                {
                    // loop through the datatable from TSP MD to the MD text box bottom depth
                    // determine current graphics TVD
                    dCalcTVD = (double)dRows[dRow]["WB_TVD_Gamma"];
                    curVS = (double)dRows[dRow]["WB_VS_Gamma"];

                    if (Properties.Settings.Default.UseCurlyCalc)
                    {
                        // I'm calculating the new graphic TVD using the last formations TVD, the dip angle, and the change in VS
                        // determine current TVD
                        var curEastWest = (double)dRows[dRow]["E_W"];
                        var curNorthSouth = (double)dRows[dRow]["N_S"];

                        // if VS crosses 0, then TVD should reverse direction
                        if (!(curVS < 0 == isVsNegative || isVsNegative))
                        {
                            // The test is true only when curVS is negative and isVsNegative was
                            // false. So only a move from non-negative to negative sets
                            // bCalcReverse, and once isVsNegative becomes true nothing here sets
                            // it back.
                            isVsNegative = curVS < 0;
                            Logger.Debug(string.Format("VS changed {0:0.000}", curVS));
                            bCalcReverse = true;
                        }

                        // On the first pass the current row is the row refEastWest was taken from,
                        // so the reference falls back to row 0's point. Nothing else changes it
                        // afterwards, so every later distance is measured from row 0.
                        if (curEastWest == refEastWest)
                        {
                            refEastWest = refStartEastWest;
                            refNorthSouth = refStartNorthSouth;
                        }

                        horizontalDistance = Math.Sqrt(Math.Pow(curEastWest - refEastWest, 2) + Math.Pow(curNorthSouth - refNorthSouth, 2));

                        bearing = Calc.RadiansToDegrees(Math.Atan(Math.Abs(curEastWest - refEastWest) / Math.Abs(curNorthSouth - refNorthSouth)));
                        if (curEastWest - refEastWest <= 0 && curNorthSouth - refNorthSouth <= 0)
                        {
                            bearing = 180 + bearing;
                        }
                        else if (curEastWest - refEastWest >= 0 && curNorthSouth - refNorthSouth <= 0)
                        {
                            bearing = 90 + bearing;
                        }
                        else if (((curEastWest - refEastWest) == 0 ? -1 : 0) <= 0 && curNorthSouth - refNorthSouth >= 0)
                        {
                            bearing = 360 - bearing;
                        }
                    }

                    // The Dip being replaced is kept in Previous_Dip, then every row in the range
                    // gets the new dip.
                    dRows[dRow]["Previous_Dip"] = dRows[dRow]["Dip"];
                    dRows[dRow]["Dip"] = pDip;


                    if (Properties.Settings.Default.UseCurlyCalc)
                    {
                        // determine formation TVD
                        double vsSwitch;

                        // vsSwitch is -1 for a negative VS and +1 otherwise. On the one row where
                        // bCalcReverse is set, the sign is swapped and the flag is cleared at
                        // once. For example, VS dropping from 5 to -2 gives +1 on that row instead
                        // of -1.
                        if (curVS < 0)
                        {
                            if (bearing > 270 || bearing <= 90)
                            {
                                vsSwitch = bCalcReverse ? 1 : -1;
                                bCalcReverse = false;
                            }
                            else
                            {
                                vsSwitch = bCalcReverse ? 1 : -1;
                                bCalcReverse = false;
                            }
                        }
                        else
                        {
                            if (bearing > 90 && bearing <= 270)
                            {
                                vsSwitch = bCalcReverse ? -1 : 1;
                                bCalcReverse = false;
                            }
                            else
                            {
                                vsSwitch = bCalcReverse ? -1 : 1;
                                bCalcReverse = false;
                            }
                        }

                        dVariance = dCalcTVD + (Math.Tan(dRadianDip) * horizontalDistance) * vsSwitch;
                    }

                    if (!Properties.Settings.Default.UseCurlyCalc)
                    {
                        //// determine formation TVD
                        dVariance = dCalcTVD + Math.Tan(dRadianDip) * curVS;
                    }

                    // ajust variance from Stratigraphic Datum
                    dVariance -= dDeltaTSP;

                    // set variance from datum on true stick plot

                    dRow--; // go to previous row to use previous graphic value at TSP for variance calc.
                    // The row above is read through dRow-- and dRow++. Because of the dRow > 0
                    // test, the reference row 0 is never used, so row 1 is never blended. For rows
                    // from 2 on, this is the value written on the previous pass.
                    double prevWbTrueStickPlot; //that is the value at the TSP measured depth
                    if (dRow > 0 && !Convert.IsDBNull(dRows[dRow]["WB_Dip_TSP"]))
                    {
                        prevWbTrueStickPlot = (double)dRows[dRow]["WB_Dip_TSP"];
                    }
                    else
                    {
                        prevWbTrueStickPlot = 0;
                    }
                    dRow++; //go back to current row
                    if (prevWbTrueStickPlot != 0)
                    {
                        // The change from the row above is scaled by cos(dip). For example, with
                        // prev 8001 and a new value of 8003 at 10°, cos is about 0.9848 and the
                        // result is about 8002.9696.
                        dVariance = prevWbTrueStickPlot + (dVariance - prevWbTrueStickPlot) * Math.Cos(dRadianDip);
                    }

                    // The value is stored rounded to four decimals, and later rows read back this
                    // rounded value.
                    dRows[dRow]["WB_Dip_TSP"] = Math.Round(dVariance, 4);
                    // loop to the next MD is the last MD don't go past the end
                    if (dRow + 1 > lastRowIndex)
                    {
                        // The last row has already been written, so dRow stays on it and the loop
                        // exits.
                        break;
                    }

                    // After this step the while test checks the new row. If that row is past
                    // pBottomDepth, dRow is left on the first row outside the range, which has not
                    // been written.
                    dRow++;
                }
                while ((double)dRows[dRow]["MeasureDepth"] <= pBottomDepth);

                // adjust for changes depth to WB_TVD_Gamma_Corrected
                if (dRow <= lastRowIndex)
                {
                    if (!Convert.IsDBNull(dRows[dRow]["WB_Dip_TSP"]))
                    {
                        // dPrevTSP now holds the old value of the row where the loop stopped, and
                        // tspJump is measured against it.
                        dPrevTSP = (double)dRows[dRow]["WB_Dip_TSP"];
                    }
                    else
                    {
                        dPrevTSP = 0;
                    }
                }

                // Adding tspJump to the following rows makes the first of them equal the last
                // computed value and keeps their spacing. For example, a last value of 8010.0
                // against a stored 8007.5 gives 2.5 for each row.
                var tspJump = dVariance - dPrevTSP;

                if (dRow <= lastRowIndex && dPrevTSP != 0)
                {
                    // The shift walks consecutive rows and stops at the first null WB_Dip_TSP or
                    // at the last row. If dPrevTSP is 0, no row is shifted.
                    while (!Convert.IsDBNull(dRows[dRow]["WB_Dip_TSP"]))
                    {
                        dVariance = (double)dRows[dRow]["WB_Dip_TSP"] + tspJump;
                        dRows[dRow]["WB_Dip_TSP"] = Math.Round(dVariance, 4);

                        if (dRow + 1 > lastRowIndex)
                        {
                            break;
                        }

                        dRow++;
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is shown to the user and logged, and the method does not rethrow it.
                MessageBox.Show(ex.Message, "Error in CalcFormDip", MessageBoxButtons.OK);
                Logger.Error(ex);
            }
            finally
            {
                isSucceeded = true;
            }

            return isSucceeded;
        }

        /// <summary>
        /// Walks rows between the two depths that have WB_Dip_TSP, in MD order. Each row's
        /// WB_Dip_Fault_TSP is compared with the previous one: a drop selects Up_Log, a rise
        /// selects Down_Log, and an equal value keeps the current track. For example, 100, 100,
        /// 99.5, 99.8 give Down, Down, Up, Down.
        /// </summary>
        private static bool CalcUpDownLog(double dStartMD, double dEndMD)
        {
            modMain.MemoryManager.WaitForPersist();
            DataRow[] dRows =
                modMain.MemoryManager.CurveDataTable.Select(
                    "WB_Dip_TSP is not null AND MeasureDepth >= " + dStartMD.ToString(CultureInfo.InvariantCulture) + " AND MeasureDepth <= " + dEndMD.ToString(CultureInfo.InvariantCulture),
                    "MeasureDepth ASC");

            // The cursor is put back in the finally block whichever way the method exits.
            var initialCursor = Cursor.Current;
            try
            {
                // The first selected row seeds the comparison, so that row compares equal to
                // itself and keeps the starting Down. An empty selection makes First throw, and
                // only DbException is caught below.
                double lastFaultTsp = (double)dRows.First()[MemoryManager.TableColumns.WB_Dip_Fault_TSP];
                var upDown = UpDown.Down;

                foreach (
                    DataRow row in
                        from row in dRows where !Convert.IsDBNull(row[MemoryManager.TableColumns.WB_Dip_Fault_TSP]) select row)
                {
                    // use most recent change
                    if ((double)row[MemoryManager.TableColumns.WB_Dip_Fault_TSP] < lastFaultTsp)
                    {
                        upDown = UpDown.Up;
                    }
                    else if ((double)row[MemoryManager.TableColumns.WB_Dip_Fault_TSP] > lastFaultTsp)
                    {
                        upDown = UpDown.Down;
                    }

                    // plot on UP_GammaRay or DownGammaRay track
                    DataColumn trackToAssign = upDown == UpDown.Down ? MemoryManager.TableColumns.Down_Log : MemoryManager.TableColumns.Up_Log;
                    DataColumn trackToClear = upDown == UpDown.Down ? MemoryManager.TableColumns.Up_Log : MemoryManager.TableColumns.Down_Log;

                    // Adjusted gamma is copied to the chosen track and the other track is cleared,
                    // so each row shows on at most one of the two.
                    row[trackToAssign] = row[MemoryManager.TableColumns.WB_Adj_Gamma_Ray];
                    row[trackToClear] = DBNull.Value;

                    lastFaultTsp = (double)row[MemoryManager.TableColumns.WB_Dip_Fault_TSP];
                }

                return true;

            }
            catch (DbException exc)
            {
                Logger.Error(exc.Message + " in CalcUpDownLog.", exc.InnerException);
                return false;
            }
            finally
            {
                Cursor.Current = initialCursor;
            }
        }

        /// <summary>
        /// The primary offset's formation top with DistanceFromStratigraphicDatum 0 supplies the
        /// datum MD, and rows from MD 1 to 100000 are recomputed. The method returns false when
        /// there is no such top.
        /// </summary>
        public static bool CalculateDeltaData()
        {
            var referenceFormation = modMain.MemoryManager.OffsetsManager.Primary.FormationTops.FirstOrDefault(t => t.DistanceFromStratigraphicDatum == 0);
            if (referenceFormation == null)
            {
                return false;
            }

            var tsp = referenceFormation.MeasureDepth;
            return CalculateDeltaData(1, 100000, tsp, PublicDef.gLateralNumber);
        }

        /// <summary>
        /// For each row with WB_Dip_TSP in the range, adds up Delta over every fault at or above
        /// the row's MD and hands that total to SetDipAndVarianceForFault. For example, faults at
        /// 5000 (delta 3) and 6000 (delta -1) give 2 for a row at 6500.
        /// </summary>
        private static bool CalculateDeltaData(double vStartMD, double vEndMD, double dTSP, Guid lLateralID)
        {
            modMain.MemoryManager.WaitForPersist();

            // The variance is read once, and SetDipAndVarianceForFault subtracts it from every
            // row's result.
            double variance = DbTools.GetVariance(modMain.MemoryManager.OffsetsManager.Primary.OffsetID, lLateralID);

            var orderedFaults = modMain.MemoryManager.Faults.OrderBy(f => f.MeasureDepth).ToList();

            try
            {
                DataRow[] dRows = modMain.MemoryManager.CurveDataTable.Select(
                    "WB_Dip_TSP is not null AND MeasureDepth >= " + vStartMD.ToString(CultureInfo.InvariantCulture) + " AND MeasureDepth <= " + vEndMD.ToString(CultureInfo.InvariantCulture), "MeasureDepth ASC");

                for (var index = 0; index < dRows.Length; index++)
                {
                    var row = dRows[index];
                    double dDeltaFault = orderedFaults.Where(f => f.MeasureDepth <= (double)row["MeasureDepth"]).Sum(f => f.Delta);
                    SetDipAndVarianceForFault(row, dTSP, dDeltaFault, variance);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Any exception is logged and shown to the user, and the method returns false.
                MessageBox.Show(ex.Message + " in CalculateDeltaData ", "CalculateDeltaData", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
        }

        /// <summary>
        /// A null WB_Dip_TSP clears both outputs. Otherwise WB_Dip_Fault_TSP = WB_Dip_TSP −
        /// dDeltaFault, and WB_Variance_From_TSP_0 = that value − dTSP − variance, rounded to four
        /// decimals. For example, 8010 − 2 = 8008, and 8008 − 8000 − 1.5 = 6.5.
        /// </summary>
        private static void SetDipAndVarianceForFault(DataRow row, double dTSP, double dDeltaFault, double variance)
        {
            if (Convert.IsDBNull(row[MemoryManager.TableColumns.WB_Dip_TSP]))
            {
                row[MemoryManager.TableColumns.WB_Dip_Fault_TSP] = DBNull.Value;
                row[MemoryManager.TableColumns.WB_Variance_From_TSP_0] = DBNull.Value;
            }
            else
            {
                var valueFaulted = (double)row[MemoryManager.TableColumns.WB_Dip_TSP] - dDeltaFault;
                row[MemoryManager.TableColumns.WB_Dip_Fault_TSP] = valueFaulted;
                var value = (valueFaulted - dTSP - variance);
                row[MemoryManager.TableColumns.WB_Variance_From_TSP_0] = Math.Round(value, 4);
            }
        }

        public static bool CalculateDipSegmentOld(double dStartMD, double dEndMD, double sDip)
        {
            modMain.MemoryManager.WaitForPersist();
            Guid lateralID = modMain.MemoryManager.Lateral.LateralID;

            // This path uses MemoryManager.Tsp0 as the datum passed to CalculateDeltaData.
            double dTSP = modMain.MemoryManager.Tsp0;

            // If there is no curve Data in the Curve Table then there is nothing to calc
            if (modMain.MemoryManager.CurveDataTable.Rows.Count == 0)
            {
                return false;
            }
            // The steps must run in this order: CalcFormDip writes WB_Dip_TSP, CalculateDeltaData
            // derives the fault columns from it, and CalcUpDownLog reads WB_Dip_Fault_TSP. The
            // method stops at the first step that returns false.
            if (!CalcFormDip(dStartMD, dEndMD, sDip))
            {
                modMain.FrmMainForm.SetSbText("CalcFormDip returned error....");
                Logger.Warn("CalcFormDip returned error. ");
                return false;
            }

            // The fault columns are recomputed from dStartMD down to MD 100000, not only to
            // dEndMD, because CalcFormDip can shift WB_Dip_TSP below the range.
            if (!CalculateDeltaData(dStartMD, 100000, dTSP, lateralID))
            {
                modMain.FrmMainForm.SetSbText("CalculateDeltaData returned error...");
                Logger.Warn("CalculateDeltaData returned error. ");
                return false;
            }

            if (!CalcUpDownLog(dStartMD, dEndMD))
            {
                modMain.FrmMainForm.SetSbText("CalcUpDownLog returned error...");
                Logger.Warn("CalcUpDownLog returned error. ");
                return false;
            }

            // Listeners are notified only after all three steps succeed, and the start MD is
            // passed along with the event.
            modMain.MemoryManager.OnTSPChanged(new MemoryManagerEventArgs(modMain.MemoryManager, dStartMD));
            return true;
        }

        public static bool CalculateDipSegment(double dStartMD, double dEndMD, double sDip)
        {
            // PublicDef.UseNewDip decides which of the two dip paths runs.
            return !PublicDef.UseNewDip
                       ? CalculateDipSegmentOld(dStartMD, dEndMD, sDip)
                       : CalculateDipSegmentNew(dStartMD, dEndMD, sDip);
        }

        /// <summary>
        /// Instead of working on the rows here, this path wraps the memory manager's data in
        /// FormDipDataFromMemoryManager and passes it to CalculateFormationDip with the
        /// UseCurlyCalc setting. It returns false when that data has no entries.
        /// </summary>
        public static bool CalculateDipSegmentNew(double dStartMD, double dEndMD, double sDip)
        {
            modMain.MemoryManager.WaitForPersist();

            // if there is no curve Data in the Curve Table then there is nothing to calc
            var formDipData = new FormDipDataFromMemoryManager();
            if (formDipData.Count == 0)
            {
                return false;
            }

            var dipCalculator = new DRANEREL.Application.Calculations.CalculateFormationDip();
            dipCalculator.CalcDipCurves(dStartMD, dEndMD, sDip, Properties.Settings.Default.UseCurlyCalc, formDipData);

            modMain.MemoryManager.OnTSPChanged(new MemoryManagerEventArgs(modMain.MemoryManager, dStartMD));
            return true;
        }

        /// <summary>
        /// With no faults and calculateEvenIfNoFaults false, the method returns true without
        /// recalculating. Otherwise it recomputes the fault columns over the full depth range and
        /// raises OnTSPChanged from MD 0. Exceptions are logged and give false.
        /// </summary>
        public static bool CalculateFaultEdit(bool calculateEvenIfNoFaults = false)
        {
            modMain.MemoryManager.WaitForPersist();
            bool calcSucceeded = false;
            try
            {
                if (!modMain.MemoryManager.Faults.Any() && !calculateEvenIfNoFaults)
                {
                    modMain.FrmMainForm.SetSbText("CalculateFaultEdit determine no faults exists...");
                    return true;
                }

                if (!CalculateDeltaData())
                {
                    modMain.FrmMainForm.SetSbText("CalculateDeltaData returned error...");
                    Logger.Warn("CalculateDeltaData returned error.");
                    return false;
                }

                modMain.MemoryManager.OnTSPChanged(new MemoryManagerEventArgs(modMain.MemoryManager, 0));
                calcSucceeded = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return calcSucceeded;
        }

        #endregion

        #region calculate survey

        /// <summary>
        /// Recalculates the in-memory survey list and saves it through a SurveyDataRepository.
        /// </summary>
        public static bool CalculateSurvey()
        {
            modMain.MemoryManager.WaitForPersist();

            var surveyData = modMain.MemoryManager.SurveyData;
            var repository = new SurveyDataRepository();
            return CalculateSurvey(surveyData, repository, "survey");
        } 

        /// <summary>
        /// Loads every plan reading for the lateral and groups the readings by PlanID. The active
        /// plan uses MemoryManager.PlanData, and other plans use their stored readings sorted by
        /// MD. Because of the &amp;&amp; short circuit, once one plan fails the later plans are not
        /// calculated.
        /// </summary>
        public static bool CalculatePlanData()
        {
            modMain.MemoryManager.WaitForPersist();

            var isSuccessful = true;
            var repository = new PlanDataRepository();

            var planData = repository.FindAllByPredicate(pd => pd.Plan.LateralID == PublicDef.gLateralNumber).ToList();
            var datumIds = planData.GroupBy(pd => pd.PlanID).Select(g => g.Key);

            // current plan active?
            var active = modMain.MemoryManager.Lateral.Plans.FirstOrDefault(p => p.IsActive);

            foreach (var group in datumIds)
            {
                var data = (active != null && active.PlanID == @group)
                            ? modMain.MemoryManager.PlanData
                            : planData.Where(pd => pd.PlanID == @group).OrderBy(pd => pd.MeasureDepth).ToList();

                isSuccessful = isSuccessful && CalculateSurvey(data, new PlanDataRepository(), "plan");
            }

            return isSuccessful;
        }

        /// <summary>
        /// Runs on one context and one transaction. The lateral's ProposedAzimuth is read inside
        /// that transaction, then each reading is computed from the one before it, the whole list
        /// is bulk-updated, and the transaction is committed. Data is saved only after every pair
        /// succeeds.
        /// </summary>
        private static bool CalculateSurvey<T>(IList<T> data, BaseRepository<T> datumRepository, string planOrSurvey)
            where T : class, ISurveyReading, IEntityState
        {
            using (var ctx = (DranerelContext)datumRepository.CreateEntitySession(false))
            {
                using (var tranx = ctx.BeginTransaction())
                {
                    datumRepository.DbContextTransaction = tranx;

                    try
                    {
                        var liRepository = new DranerelRepository<Lateral>();
                        liRepository.DbContextTransaction = tranx;
                        double azimuth = liRepository.FindById(PublicDef.gLateralNumber).ProposedAzimuth;

                        if (data.Count == 0)
                        {
                            if (planOrSurvey.ToLower().Equals("survey"))
                            {
                                Logger.Error("Unable to find any data in Calculate " + planOrSurvey);
                            }

                            // An empty list gives false, but an error is logged only for survey
                            // data.
                            return false;
                        }

                        var calculator = new SurveyDataCalculator(true);
                        // Pairs each reading with the next one. For example, three readings give
                        // the pairs (0,1) and (1,2), so the first reading is never recomputed. A
                        // single reading gives no pairs and is still saved.
                        foreach (var pair in data.Take(data.Count - 1).Zip(data.Skip(1), (f, s) => new { First = f, Second = s }))
                        {
                            if (pair.First.MeasureDepth == pair.Second.MeasureDepth)
                            {
                                // Two readings at the same MD stop the run before BulkUpdate and
                                // Commit, so nothing from this call is saved.
                                MessageBox.Show("Invalid data in " + planOrSurvey + " data\nTwo readings have same MD value\nUse Edit Survey to correct these values.", 
                                    System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return false;
                            }

                            calculator.CalculateSurveyPoint(pair.First, pair.Second, azimuth, modMain.FrmMainForm.IsRptInFeet);

                            // Only the second reading of each pair has its state changed, so the
                            // first reading keeps whatever state it had.
                            if (pair.Second.ChangeState == ChangeState.Added)
                            {
                                pair.Second.ChangeState = ChangeState.Modified;
                            }
                        }

                        datumRepository.BulkUpdate(data);
                        ctx.Commit();

                        return true;
                    }
                    catch (DbException exc)
                    {
                        // any error exit this function
                        modMain.FrmMainForm.SetSbText(exc.Message + "...");
                        // Only DbException is handled here. It ends the run with false and no
                        // commit.
                        Logger.Error(exc.Message + " encountered in CalculateSurvey", exc.InnerException);
                    }
                }
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Loads calculated curves for the lateral that have a non-empty Expression, together with
        /// their CurveVariables. Each curve is evaluated by MxCalculator at the lateral step, and
        /// the values are written into the table column whose ExtendedProperties["CurveID"]
        /// matches. A curve with no matching column is skipped, and rows with no matching depth are
        /// left unchanged.
        /// </summary>
        public static bool CalcUserCurves()
        {
            modMain.MemoryManager.WaitForPersist();

            var curveDataTable = modMain.MemoryManager.CurveDataTable;
            var curveRepository = new DranerelRepository<Curve>();

            using (var dbContextForRepositoryInWell = curveRepository.CreateEntitySession())
            {
                var userDefinedCurves =
                    curveRepository.QueryAll(dbContextForRepositoryInWell)
                        .Include(c => c.CurveVariables)
                        .Where(c => c.IsCalculated && !String.IsNullOrEmpty(c.Expression) && c.LateralID == PublicDef.gLateralNumber)
                        .ToList();

                if (!userDefinedCurves.Any())
                {
                    return true;
                }

                // get lateral repository
                var lateralRepository = new DranerelRepository<Lateral>();
                // The step is read from the repository, and a null Step counts as 1.
                double step = lateralRepository.FindById(PublicDef.gLateralNumber).Step ?? 1;
                // BinarySearch needs userCurveData sorted by Depth, which the OrderBy below
                // provides. This comparer compares only Depth, using DoubleComparer(4).
                var doubleComparer = new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));
                foreach (var userCurve in userDefinedCurves)
                {
                    double? nullValue = modMain.MemoryManager.Lateral.NullValue;
                    // When the lateral has no NullValue, -999.25 is used.
                    var calculator = new MxCalculator(nullValue ?? -999.25);
                    var curveData = new CurveDataFromCurveDataTable();
                    var userCurveData = calculator.Calculate(userCurve, curveData, step).OrderBy(cd => cd.Depth).ToList();
                    DataColumn trackToAssignCurveData = curveDataTable.Columns.Cast<DataColumn>().FirstOrDefault(dc => (dc.ExtendedProperties["CurveID"] as Guid?) == userCurve.CurveID);

                    if (trackToAssignCurveData != null)
                    {
                        foreach (DataRow row in curveDataTable.Rows)
                        {
                            // Column 0 of each row is taken as its depth.
                            double rowDepth = Convert.ToDouble(row[0]);
                            int index = userCurveData.BinarySearch(new CurveDatum { Depth = rowDepth }, doubleComparer);
                            if (index >= 0)
                            {
                                row[trackToAssignCurveData] = userCurveData[index].Value;
                            }
                        }
                    }
                }
            }

            return true;
        }

        public static bool CalcGammaData()
        {
            // For each curve row, interpolates position values at the row's MD between the survey
            // reading before it and the first reading at or past it. The results go into
            // WB_VS_Gamma, WB_TVD_Gamma, N_S, E_W, C_Inclination and C_Azimuth, rounded to four
            // decimals.
            modMain.MemoryManager.WaitForPersist();

            var curveDataTable = modMain.MemoryManager.CurveDataTable;
            var surveyData = modMain.MemoryManager.SurveyData;

            try
            {
                DbTools.InteropNulls();

                var liRepository = new DranerelRepository<Lateral>();
                double azimuth = liRepository.FindById(PublicDef.gLateralNumber).ProposedAzimuth;

                if (curveDataTable.Rows.Count == 0 || surveyData.Count == 0)
                {
                    // This plain Exception is not caught by the DbException handler below, so it
                    // reaches the caller.
                    throw new Exception("Calculate Gamma Data, No data found in either Survey data, Gamma data, or both.");
                }

                var calculator = new SurveyDataCalculator(true);
                var comparer = new DoubleUtility();

                // This matches each Gamma depth to a survey shot.
                foreach (DataRow dataRow in curveDataTable.Rows)
                {
                    var grMd = (double)dataRow[0];
                    var matchingDatum = surveyData.FirstOrDefault(d => d.MeasureDepth >= grMd);
                    if (matchingDatum == null)
                    {
                        // Stops the whole walk at the first row that no reading reaches, so every
                        // later row keeps its old values.
                        break;
                    }

                    var datumIndex = surveyData.IndexOf(matchingDatum);
                    // When the first reading is the match, there is nothing before it to
                    // interpolate from, so the row is skipped. For example, a row at MD 100 with
                    // the first reading at 120 is skipped.
                    if (datumIndex < 1)
                    {
                        continue;
                    }

                    ISurveyReading prevIndex = surveyData[datumIndex - 1];

                    var data = calculator.CalculateSurveyPointForMeasureDepth(prevIndex, matchingDatum, grMd, azimuth, modMain.FrmMainForm.IsRptInFeet);
                    // The row is written only when all four interpolated values are non-null.
                    if (data.NorthSouth != null && data.EastWest != null && data.TrueVerticalDepth != null && data.VerticalSection != null)
                    {
                        dataRow[MemoryManager.TableColumns.WB_VS_Gamma] = Math.Round(data.VerticalSection.Value, 4);
                        dataRow[MemoryManager.TableColumns.WB_TVD_Gamma] = Math.Round(data.TrueVerticalDepth.Value, 4);
                        dataRow[MemoryManager.TableColumns.N_S] = Math.Round(data.NorthSouth.Value, 4);
                        dataRow[MemoryManager.TableColumns.E_W] = Math.Round(data.EastWest.Value, 4);
                        dataRow[MemoryManager.TableColumns.C_Inclination] = Math.Round(data.Inclination, 4);
                        dataRow[MemoryManager.TableColumns.C_Azimuth] = Math.Round(data.Azimuth, 4);

                        var tblActGammaRayAdjObj = dataRow[MemoryManager.TableColumns.WB_Adj_Gamma_Ray];
                        // Adjusted gamma is filled from WB_Gamma_Ray only when it is null or
                        // counts as a hole value for the lateral's NullValue, so existing adjusted
                        // values are kept.
                        if (Convert.IsDBNull(tblActGammaRayAdjObj) || comparer.IsHoleValue(Convert.ToDouble(tblActGammaRayAdjObj), modMain.MemoryManager.Lateral.NullValue))
                        {
                            /*this column hasn't been built in memory yet*/
                            dataRow[MemoryManager.TableColumns.WB_Adj_Gamma_Ray] = dataRow[MemoryManager.TableColumns.WB_Gamma_Ray];
                        }
                    }
                }

                modMain.FrmMainForm.SetSbText("Gamma data calculation completed...");

                return true;
            }
            catch (DbException e)
            {
                MessageBox.Show(e.Message + " in CalcGammaData", System.Windows.Forms.Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(e);
            }

            return false;
        }

        /// <summary>
        /// Resets adjusted gamma to raw gamma. Up_Log and Down_Log are overwritten only where they
        /// already hold a value, so each row stays on the track CalcUpDownLog gave it.
        /// </summary>
        public static void RelogGamma()
        {
            modMain.MemoryManager.WaitForPersist();

            foreach (DataRow dataRow in modMain.MemoryManager.CurveDataTable.Rows)
            {
                dataRow[MemoryManager.TableColumns.WB_Adj_Gamma_Ray] = dataRow[MemoryManager.TableColumns.WB_Gamma_Ray];
                if (dataRow[MemoryManager.TableColumns.Up_Log] != DBNull.Value)
                {
                    dataRow[MemoryManager.TableColumns.Up_Log] = dataRow[MemoryManager.TableColumns.WB_Gamma_Ray];
                }

                if (dataRow[MemoryManager.TableColumns.Down_Log] != DBNull.Value)
                {
                    dataRow[MemoryManager.TableColumns.Down_Log] = dataRow[MemoryManager.TableColumns.WB_Gamma_Ray];
                }
            }
        }

        /// <summary>
        /// Returns rows in the MD range that have both WB_Variance_From_TSP_0 and WB_Gamma_Ray. The
        /// adjusted depth is the variance plus the datum formation's MD, so 6.5 with a top at 8000
        /// gives 8006.5. With no datum formation the result is empty.
        /// </summary>
        public static IEnumerable<GammaReading> GetLateralGammaReadings(double startMd, double endMd)
        {
            // Structural Dips outside this range will not be shown.
            var referenceFormation = modMain.MemoryManager.OffsetsManager.Primary.FormationTops.FirstOrDefault(t => t.DistanceFromStratigraphicDatum == 0);
            if (referenceFormation == null)
            {
                return new List<GammaReading>();
            }

            var tsp = referenceFormation.MeasureDepth;
            // Select runs now, but the GammaReading objects are built only when the result is
            // enumerated, so they read row values at that time.
            IEnumerable<GammaReading> readings =
                modMain.MemoryManager.CurveDataTable.Select(
                    "MeasureDepth >= " + startMd.ToString(CultureInfo.InvariantCulture) + " AND MeasureDepth <= " + endMd.ToString(CultureInfo.InvariantCulture) +
                    " AND WB_Variance_From_TSP_0 IS NOT NULL" +
                    " AND WB_Gamma_Ray IS NOT NULL",
                    "MeasureDepth ASC").Cast<DataRow>().Select(row => new GammaReading { MeasureDepth = (double)row[0], TSPAdjustedDepth = (double)row[MemoryManager.TableColumns.WB_Variance_From_TSP_0] + tsp, Gamma = (double)row[MemoryManager.TableColumns.WB_Gamma_Ray] });

            return readings;
        }

        /// <summary>
        /// Reads the primary offset's table, using column 0 as both MD and adjusted depth and the
        /// Gamma_Org column as gamma. The sequence is evaluated lazily.
        /// </summary>
        public static IEnumerable<GammaReading> GetOffsetGammaReadings()
        {
            var offsetId = modMain.MemoryManager.OffsetsManager.Primary.OffsetID;
            var readings = modMain.MemoryManager.OffsetsManager[offsetId].DataTable.Rows.Cast<DataRow>().Select(row => new GammaReading
            {
                MeasureDepth = (double)row[0],
                TSPAdjustedDepth = (double)row[0],
                Gamma = (double)row[CurveType.Gamma_Org.ToString()]
            });

            return readings;
        }

        /// <summary>
        /// Despite the name, this inserts count evenly spaced points between each pair of
        /// neighbouring readings, stepping MD, adjusted depth and gamma linearly. For example, MD
        /// 100 and 104 with count 3 add 101, 102 and 103. Fewer than two readings are returned as
        /// they are, and n readings give (n−1)(count+1)+1 points.
        /// </summary>
        public static IEnumerable<GammaReading> ExtrapolateGammaReadings(IEnumerable<GammaReading> lateralReadings, int count)
        {
            var readings = lateralReadings.ToList();
            if (readings.Count < 2)
            {
                return readings;
            }

            var extrapolatedReadings = new List<GammaReading>();
            GammaReading gammaReading = readings.First();
            extrapolatedReadings.Add(gammaReading);
            foreach (GammaReading reading in readings.Skip(1))
            {
                double incMeasureDepth = (reading.MeasureDepth - gammaReading.MeasureDepth) / (count + 1);
                double incTspAdjustedDepth = (reading.TSPAdjustedDepth - gammaReading.TSPAdjustedDepth) / (count + 1);
                double incGamma = (reading.Gamma - gammaReading.Gamma) / (count + 1);
                for (int i = 1; i <= count; i++)
                {
                    extrapolatedReadings.Add(new GammaReading { MeasureDepth = gammaReading.MeasureDepth + (incMeasureDepth * i), TSPAdjustedDepth = gammaReading.TSPAdjustedDepth + (incTspAdjustedDepth * i), Gamma = gammaReading.Gamma + (incGamma * i) });
                }

                gammaReading = reading;
                extrapolatedReadings.Add(gammaReading);
            }

            return extrapolatedReadings;
        }

        /// <summary>
        /// Clears Dip, WB_Dip_TSP, WB_Dip_Fault_TSP and WB_Variance_From_TSP_0 on rows strictly
        /// below startMd. Previous_Dip and the up/down tracks are left alone. Errors are logged and
        /// shown to the user.
        /// </summary>
        public static void ResetRange(double startMd)
        {
            modMain.MemoryManager.WaitForPersist();
            try
            {
                DataRow[] dRows = modMain.MemoryManager.CurveDataTable.Select("MeasureDepth > " + startMd.ToString(CultureInfo.InvariantCulture), "MeasureDepth ASC");
                foreach (DataRow row in dRows)
                {
                    row[MemoryManager.TableColumns.Dip] = DBNull.Value;
                    row[MemoryManager.TableColumns.WB_Dip_TSP] = DBNull.Value;
                    row[MemoryManager.TableColumns.WB_Dip_Fault_TSP] = DBNull.Value;
                    row[MemoryManager.TableColumns.WB_Variance_From_TSP_0] = DBNull.Value;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message + " in ResetRange ", "ResetRange", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Groups every non-null Dip after rounding it to two decimals, so 1.234 and 1.2301 fall
        /// into the 1.23 bucket. Grouping runs when the result is enumerated.
        /// </summary>
        public static IEnumerable<Histogram<double>> GetDipHistogram()
        {
            var dipHistogram =
                (from row in modMain.MemoryManager.CurveDataTable.Select("Dip is not null")
                 select (double)row[MemoryManager.TableColumns.Dip]).GroupBy(d => Math.Round(d, 2))
                    .Select(
                        grp =>
                        new Histogram<double> { Value = grp.Key, Count = grp.Count() });

            return dipHistogram;
        }

        public static double GetDipAverage(double startMD = 0)
        {
            var dips = GetDips(startMD);

            // Returns 0 when no row at or below startMD has a dip.
            return dips.Any() ? dips.Average(d => d) : 0;
        }

        /// <summary>
        /// Gets the Dip of every row at or below startMD that has one, in no requested order.
        /// </summary>
        private static List<double> GetDips(double startMD)
        {
            var dips =
                from row in modMain.MemoryManager.CurveDataTable.Select(string.Format(CultureInfo.InvariantCulture, "MeasureDepth >= {0} AND Dip is not null", startMD))
                select (double)row[MemoryManager.TableColumns.Dip];
            return dips.ToList();
        }

        public static double GetDipStandardDeviation(double startMD = 0)
        {
            var dips = GetDips(startMD);

            // Returns 0 when there are no dips, and otherwise applies StdDevP to the list.
            return dips.Any() ? dips.StdDevP(d => d) : 0;
        }

        /// <summary>
        /// Returns the MD of the first row in MD order whose WB_VS_Gamma is at least startVS, or 0
        /// when no row qualifies.
        /// </summary>
        public static double GetMDForVS(double startVS)
        {
            var measureDepth =
                modMain.MemoryManager.CurveDataTable.Select(string.Format(CultureInfo.InvariantCulture, "WB_VS_Gamma >= {0}", startVS), "MeasureDepth")
                    .Select(r => (double?)r[MemoryManager.TableColumns.MeasureDepth])
                    .FirstOrDefault();

            return measureDepth ?? 0;
        }

        /// <summary>
        /// Returns the VerticalSection of the shallowest survey reading whose inclination is
        /// strictly greater than the argument, or 0 when none is.
        /// </summary>
        public static double GetFirstVSForInclination(double inclination)
        {
            var vs =
                modMain.MemoryManager.SurveyData.Where(sd => sd.Inclination > inclination)
                    .OrderBy(sd => sd.MeasureDepth)
                    .Select(sd => (double?)sd.VerticalSection)
                    .FirstOrDefault();

            return vs ?? 0;
        }

    }
}
