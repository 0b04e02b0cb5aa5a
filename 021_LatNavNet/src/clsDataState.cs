/*
 * Works out how far a well's data have been processed, reading the survey records and curve data
 * table held in modMain.MemoryManager once, at construction. SetStatus checks each stage in order
 * and stops at the first one missing, leaving DBStatus at that need. Along the way it fills
 * measured-depth markers through GetMinMaxMD, GetMaxInterpreted and GetLastCalculated. These
 * helpers share the cached _gammaData table and treat its first and last rows as its smallest and
 * largest depths. All public values have private setters, so changed data need a new instance.
 */
using System;
using System.Data;
using System.Linq;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;
using DRANEREL.DataAccess.Context;
using LatNavNet.Custom.Classes;
using log4net;

namespace LatNavNet
{
    #region clsDataState class

    public class clsDataState
    {
        #region enums

        /// <summary>
        /// Stages of processing. SetStatus reports NeedsTieInData, NeedsSurveyData, NeedsGammaData,
        /// NeedsGammaCalc, NoFaultsPresent or NeedsNothing.
        /// </summary>
        public enum DBStatusEnum
        {
            NeedsTieInData,
            NeedsSurveyData,
            NeedsGammaData,
            NeedsGammaCalc,
            NeedsFormations,
            NeedsFormPenCalc,
            NeedsFaultCutCalc,
            NeedsDipRateCalc,
            NoFaultsPresent,
            NeedsNothing
        }

        public enum StateEnum
        {
            Busy = 1,
            Idle = 2
        }

        #endregion

        private readonly DRANEREL.Infrastructure.Double.DoubleUtility _doubleUtility = new DoubleUtility();

        private DataTable _gammaData = null;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(clsDataState));

        public bool OffsetInitialized { get; private set; }
        public double StartingInterpMD { get; private set; }
        public double LastCalculated { get; private set; }
        public double DipLastMD { get; private set; }
        public double DipMaxMD { get; private set; }
        private int GammaRecCount { get; set; }
        public double SurveyMinMD { get; private set; }
        public double SurveyMaxMD { get; private set; }
        private bool SurveyData { get; set; }
        private bool LatData { get; set; }
        public DBStatusEnum DBStatus { get; private set; }
        public StateEnum State { get; private set; }
        public double MaximumMD { get; private set; }
        public double MinimumMD { get; private set; }
        private int FaultCount { get; set; }
        public double MaximumAdjGR { get; private set; }

        /// <summary>
        /// State starts at 0, which is neither Busy nor Idle, and is set to Busy while SetStatus
        /// runs. Any exception from SetStatus is logged and rethrown, so construction fails.
        /// </summary>
        public clsDataState()
        {
            
            FaultCount = 0;
            State = 0;
            DBStatus = DBStatusEnum.NeedsTieInData;
            SurveyData = false;
            SurveyMaxMD = 0;
            SurveyMinMD = 0;
            GammaRecCount = 0;
            DipMaxMD = 0;
            DipLastMD = 0;
            LastCalculated = 0;
            StartingInterpMD = 0;

            try
            {
                DBStatus = DBStatusEnum.NeedsTieInData;
                State = StateEnum.Busy;
                SetStatus();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw;
            }
        }

        private void SetStatus()
        {
            try
            {
                // With no survey rows the well needs tie-in data, and with one it needs more
                // surveys. Two or more let the checks go on, and the first and last rows give
                // SurveyMinMD and SurveyMaxMD.
                var surveyManager = modMain.MemoryManager.SurveyData;

                if (surveyManager.Count == 0)
                {
                    State = StateEnum.Idle;
                    DBStatus = DBStatusEnum.NeedsTieInData;
                    return;
                }

                if (surveyManager.Count == 1)
                {
                    State = StateEnum.Idle;
                    DBStatus = DBStatusEnum.NeedsSurveyData;
                    return;
                }

                State = StateEnum.Idle;
                SurveyData = true;
                SurveyMinMD = surveyManager[0].MeasureDepth;
                SurveyMaxMD = surveyManager[surveyManager.Count - 1].MeasureDepth;

                // _gammaData keeps a reference to the shared table for the helper methods below.
                _gammaData = modMain.MemoryManager.CurveDataTable;

                if (_gammaData.Rows.Count == 0)
                {
                    DBStatus = DBStatusEnum.NeedsGammaData;
                    State = StateEnum.Idle;
                    return;
                }

                LatData = true;

                // GetMinMaxMD must run first because GetMaxInterpreted uses MinimumMD in its Dip
                // filter.
                GetMinMaxMD();

                GetMaxInterpreted();

                GetLastCalculated();

                OffsetInitialized = DbTools.IsOffsetInitialized(modMain.MemoryManager.OffsetsManager.Primary.OffsetID);

                // Any row with a WB_VS_Gamma value moves past NeedsGammaCalc. After that, zero
                // faults gives NoFaultsPresent and one or more gives NeedsNothing.
                if (_gammaData.Select("WB_VS_Gamma IS NOT NULL", "MeasureDepth ASC").Length == 0)
                {
                    State = StateEnum.Idle;
                    DBStatus = DBStatusEnum.NeedsGammaCalc;
                    return;
                }
     
                var faults = modMain.MemoryManager.Faults;

                if (faults.Count == 0)
                {
                    DBStatus = DBStatusEnum.NoFaultsPresent;
                    State = StateEnum.Idle;
                    return;
                }

                FaultCount = faults.Count;
                State = StateEnum.Idle;
                DBStatus = DBStatusEnum.NeedsNothing;
            }
            catch
            {
                // Status falls back to the first stage before the exception is passed on.
                State = StateEnum.Idle;
                DBStatus = DBStatusEnum.NeedsTieInData;
                throw;
            }
        }

        private void GetMinMaxMD()
        {
            try
            {
                MinimumMD = Convert.ToDouble(_gammaData.Rows[0]["MeasureDepth"]);
                MaximumMD = Convert.ToDouble(_gammaData.Rows[_gammaData.Rows.Count - 1]["MeasureDepth"]);
                GammaRecCount = _gammaData.Rows.Count;

                // MaximumAdjGR takes the MeasureDepth of the last row whose WB_Adj_Gamma_Ray is
                // not null, so it holds a depth, not a gamma value. It is 0 when no row has one.
                var lastWithValue = _gammaData.Rows.Cast<DataRow>()
                    .LastOrDefault(dr =>
                        Convert.IsDBNull(dr[CurveType.WB_Adj_Gamma_Ray.ToString()]) == false);

                MaximumAdjGR = lastWithValue == null
                    ? 0
                    : Convert.ToDouble(lastWithValue["MeasureDepth"]);
            }
            catch (Exception)
            {
                MaximumMD = 0;
                throw;
            }
        }

        private void GetLastCalculated()
        {
            // LastCalculated is the depth just before the first row missing WB_TVD_Gamma. Example:
            // depths 100, 110, 120 with the gap at 120 give 110. A gap at the first row gives 0,
            // and no gap gives the last depth, 120.
            var nullPos = _gammaData.Select("WB_TVD_Gamma IS NULL", "MeasureDepth ASC");

            if (nullPos.Length == 0)
            {
                LastCalculated = Convert.IsDBNull(_gammaData.Rows[_gammaData.Rows.Count - 1]["MeasureDepth"])
                    ? 0
                    : Convert.ToDouble(_gammaData.Rows[_gammaData.Rows.Count - 1]["MeasureDepth"]);
                return;
            }

            var lOffset = _gammaData.Rows.IndexOf(nullPos[0]);

            LastCalculated = lOffset == 0
                ? 0
                : Convert.ToDouble(_gammaData.Rows[lOffset - 1]["MeasureDepth"]);
        }

        private void GetMaxInterpreted()
        {
            if (_gammaData.Rows.Count > 0)
            {
                // Finds the index of the first row whose WB_Dip_TSP is set and differs from the
                // lateral's NullValue. When no row qualifies, FirstOrDefault yields 0, the same as
                // a match on the first row.
                var lRowInterpMax = _gammaData.Rows.Cast<DataRow>()
                    .Where(row => Convert.IsDBNull(row[CurveType.WB_Dip_TSP.ToString()]) == false)
                    .Where(row => _doubleUtility.AreEqual(Convert.ToDouble(row[CurveType.WB_Dip_TSP.ToString()]), modMain.MemoryManager.Lateral.NullValue) == false)
                    .Select(row => _gammaData.Rows.IndexOf(row)).FirstOrDefault();
                // StartingInterpMD is the depth of the row after that match, or 0 past the end or
                // on a null depth. Example: a match at index 3 of 10 rows gives the depth of row
                // 4.
                StartingInterpMD = lRowInterpMax + 1 >= _gammaData.Rows.Count || Convert.IsDBNull(_gammaData.Rows[lRowInterpMax + 1]["MeasureDepth"])
                    ? 0
                    : Convert.ToDouble(_gammaData.Rows[lRowInterpMax + 1]["MeasureDepth"]);
            }
            else
            {
                StartingInterpMD = 0;
            }

            // Depths are written with the round-trip format and the invariant culture, so the
            // filter parses with a dot decimal and keeps full precision. It finds rows deeper than
            // StartingInterpMD, other than the first depth, that still have no Dip.
            var dipCheckColumn = _gammaData.Select("Dip IS NULL AND MeasureDepth <> " + MinimumMD.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + " AND MeasureDepth > " + StartingInterpMD.ToString("R", System.Globalization.CultureInfo.InvariantCulture), "MeasureDepth ASC");

            if (dipCheckColumn.Length == 0)
            {
                // When no row is missing Dip, both dip markers sit at the last depth.
                DipMaxMD = Convert.ToDouble(_gammaData.Rows[_gammaData.Rows.Count - 1]["MeasureDepth"]);
                DipLastMD = DipMaxMD;
                return;
            };

            // DipMaxMD is the first missing-Dip depth, never below StartingInterpMD. DipLastMD is
            // the depth of the row before it. It becomes 0 when that depth is below
            // StartingInterpMD, or when the missing row is the first row, because index -1 throws
            // and is caught.
            DipMaxMD = Convert.IsDBNull(dipCheckColumn[0]["MeasureDepth"]) ? 0 : Convert.ToDouble(dipCheckColumn[0]["MeasureDepth"]);
            if (DipMaxMD < StartingInterpMD) DipMaxMD = StartingInterpMD;
            var dlKbMax = _gammaData.Rows.IndexOf(dipCheckColumn[0]);

            try
            {
                DipLastMD = Convert.ToDouble(_gammaData.Rows[dlKbMax - 1]["MeasureDepth"]);
                if (DipLastMD < StartingInterpMD)
                {
                    DipLastMD = 0;
                }
            }
            catch
            {
                DipLastMD = 0;
            }
        }
    }

    #endregion
}
