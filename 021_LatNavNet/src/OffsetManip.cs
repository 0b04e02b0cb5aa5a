/*
 * Shifts offset-well curve data held in modMain.MemoryManager: plotted depth for all rows or from
 * a start depth, or plotted gamma for all rows. For the primary offset, depth translation instead
 * changes the lateral's TSP variance. Each public method first waits for pending persistence and
 * then edits DataTable rows in place. Rows whose value is null or equal to the lateral's null
 * value (default -999.25) are skipped. Errors are logged, not thrown.
 */
using DRANEREL.Infrastructure.Db;
using DRANEREL.Well.Entity;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using log4net;

namespace LatNavNet
{
    class OffsetManip
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(OffsetManip));
    
        #region Translation

        /// <summary>
        /// For the primary offset, subtracts pTrans from every lateral variance row and adds pTrans
        /// to the stored variance, then raises a TSP change. Example: with pTrans 10, a stored
        /// variance of 5 becomes 15 and a row value of 3 becomes -7. For other offsets it adds
        /// pTrans to each valid MD_Plot.
        /// </summary>
        public static void TranslateDepthAll(double pTrans, Guid lOffID, bool isPrimary)
        {
            modMain.MemoryManager.WaitForPersist();

            try
            {
                var offData = modMain.MemoryManager.OffsetsManager[lOffID];

                if (isPrimary)
                {
                    var offsetPropertiseDataSet = DbTools.GetVariance(lOffID, PublicDef.gLateralNumber);

                    foreach (DataRow aRow in modMain.MemoryManager.CurveDataTable.Select("WB_Variance_From_TSP_0 is not null", "MeasureDepth ASC"))
                    {
                        aRow["WB_Variance_From_TSP_0"] = Convert.ToDouble(aRow["WB_Variance_From_TSP_0"]) + -pTrans;
                    }

                    DbTools.SetVariance(lOffID, PublicDef.gLateralNumber, offsetPropertiseDataSet + pTrans);

                    modMain.MemoryManager.OnTSPChanged(new Custom.Classes.MemoryManagerEventArgs(modMain.MemoryManager, 0));
                }
                else
                {
                    
                    var dtOff = offData.DataTable;

                    // ReSharper disable once CompareOfFloatsByEqualityOperator
                    foreach (DataRow aRow in dtOff.Select(string.Format(CultureInfo.InvariantCulture, "MD_Plot is not null AND MD_Plot <> {0}", offData.Lateral.NullValue ?? -999.25), "MD_Plot ASC"))
                    {
                        aRow["MD_Plot"] = Convert.ToDouble(aRow["MD_Plot"]) + pTrans;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Saves the previous values, shifts MD_Plot only for rows at or below dMDStart, and then
        /// blanks the plot values of the first row at or after dMDStart, breaking the plotted line
        /// there. Example: with rows at 100, 110 and 120 and a start of 105, the rows at 110 and
        /// 120 are shifted, and the row at 110 is then blanked.
        /// </summary>
        public static void TranslateDepth(double pTrans, Guid lOffID, double dMDStart)
        {
            modMain.MemoryManager.WaitForPersist();

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var offData = modMain.MemoryManager.OffsetsManager[lOffID];
                // Snapshots MD_Prev and Gamma_Prev before any change, so they hold the values from
                // before this translation.
                SaveValues(lOffID);
                // ReSharper disable once CompareOfFloatsByEqualityOperator
                foreach (DataRow lRow in offData.DataTable.Select(string.Format(CultureInfo.InvariantCulture, "MD_Plot is not null AND MD_Plot <> {0} AND MeasureDepth >= {1}", offData.Lateral.NullValue ?? -999.25, dMDStart)))
                {
                    lRow[CurveType.MD_Plot.ToString()] = Convert.ToDouble(lRow[CurveType.MD_Plot.ToString()]) + pTrans;
                }

                // The start depth is snapped to an actual MeasureDepth in the table, because
                // AddOffsetBreak matches depths exactly.
                dMDStart = GetBestMD(lOffID, dMDStart);

                AddOffsetBreak(lOffID, dMDStart);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Snapshots the previous values, then adds pTrans to every valid Gamma_Plot without
        /// touching depths.
        /// </summary>
        public static void TranslateGammaAll(double pTrans, Guid lOffID)
        {
            modMain.MemoryManager.WaitForPersist();

            try
            {
                SaveValues(lOffID);

                var offData = modMain.MemoryManager.OffsetsManager[lOffID];
                // ReSharper disable once CompareOfFloatsByEqualityOperator
                foreach (DataRow lRow in offData.DataTable.Select(string.Format(CultureInfo.InvariantCulture, "Gamma_Plot is not null AND Gamma_Plot <> {0}", offData.Lateral.NullValue ?? -999.25), " MD_Plot ASC"))
                {
                    lRow["Gamma_Plot"] = Convert.ToDouble(lRow["Gamma_Plot"]) + pTrans;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies every row, including null and null-value rows, so the previous columns mirror the
        /// plot columns exactly.
        /// </summary>
        private static void SaveValues(Guid lOffsetID)
        {
            var dtGrd = modMain.MemoryManager.OffsetsManager[lOffsetID].DataTable;

            foreach (DataRow lRow in dtGrd.Rows)
            {
                    lRow["MD_Prev"] = lRow["MD_Plot"];
                    lRow["Gamma_Prev"] = lRow["Gamma_Plot"];
            }
        }

        /// <summary>
        /// Sets MD_Plot and Gamma_Plot of the first row with exactly this MeasureDepth to the null
        /// value, which the translation filters exclude. If no row matches, indexing throws and the
        /// error is logged.
        /// </summary>
        private static void AddOffsetBreak(Guid lOffID, double dMDStart)
        {
            try
            {
                var offData = modMain.MemoryManager.OffsetsManager[lOffID];

                var drs = offData.DataTable.Select("MeasureDepth = " + dMDStart.ToString(CultureInfo.InvariantCulture));

                drs[0][CurveType.MD_Plot.ToString()] = offData.Lateral.NullValue ?? -999.25;
                drs[0][CurveType.Gamma_Plot.ToString()] = offData.Lateral.NullValue ?? -999.25;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
       
        /// <summary>
        /// Returns MeasureDepth from the first row, in table order, whose depth is at least dVal.
        /// It returns 0 and logs an error when no row qualifies.
        /// </summary>
        private static double GetBestMD(Guid lID, double dVal)
        {
            double sngTmp;
            try
            {
                sngTmp = Convert.ToDouble(modMain.MemoryManager.OffsetsManager[lID].DataTable.Select("MeasureDepth >= " + dVal.ToString(CultureInfo.InvariantCulture))[0]["MeasureDepth"]);
            }
            catch (Exception ex)
            {
                sngTmp = 0;
                Logger.Error(ex);
            }
            return sngTmp;
        }

        #endregion
    }
}
