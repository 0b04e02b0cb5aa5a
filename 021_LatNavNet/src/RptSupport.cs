/*
 * Static helpers for building and checking reports. They read the loaded well, lateral, survey
 * readings and curve data table held by modMain.MemoryManager, and the current lateral in
 * PublicDef.gLateralNumber. For offset, report and curve queries they open short repository
 * sessions. The RLST methods each fill a ref string and return whether it was set, leaving it
 * unchanged on failure, and SplitEven breaks such a string into two parts. CheckCurveDataPresent
 * gathers problems as ReportError items, and AddNewFormationToReports adds a formation to every
 * track, on each report of the current lateral, that offers it.
 */
using DRANEREL.Application.Reports;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Service;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using LatNavNet.Custom.Classes;
using log4net;

namespace LatNavNet
{
    public class RptSupport
    {
        private static readonly log4net.ILog Logger = log4net.LogManager
            .GetLogger(typeof(RptSupport));

        /// <summary>
        /// Shared instance used only for the zero test in GetPositionRLST.
        /// </summary>
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

        /// <summary>
        /// Demotes offsets tied to this lateral's well whose flag is "1" but whose laterals have no
        /// MD_Plot curve data. Each such offset gets flag "2", is marked Modified and is saved one
        /// at a time. The method returns true whenever it finishes without throwing.
        /// </summary>
        public static bool OffsetIntegrityCheckByLateral(Guid lLatID)
        {
            var offsetRepository = new DranerelRepository<Offset>();
            using (var session = offsetRepository.CreateEntitySession())
            {
                // An offset qualifies when any of its well links leads to a well that has a
                // lateral with this ID.
                var offsets = offsetRepository.QueryAll(session)
                    .Include(o => o.Laterals)
                    .Where(o => o.WellOffsets.Any(wo =>
                                    wo.Well.Laterals.Any(l => l.LateralID == lLatID)) &&
                                o.DataPresentFlag == "1");

                // ToList pulls the candidates into memory before the loop starts saving, and the
                // MD_Plot test is applied to that in-memory list.
                foreach (var offset in offsets
                    .Select(o => new
                    {
                        Offset = o,
                        AnyMdPlot = o.Laterals.Any(l => l.Curves
                            .FirstOrDefault(c => c.CurveType == CurveType.MD_Plot).CurveData.Any())
                    })
                    .ToList()
                    .Where(o => !o.AnyMdPlot)
                    .Select(o => o.Offset))
                {
                    offset.DataPresentFlag = "2";
                    offset.ChangeState = ChangeState.Modified;
                    offsetRepository.Save(offset);
                }

                return true;
            }
        }

        /// <summary>
        /// Exact match on both lateral and report name; true if at least one such report exists.
        /// </summary>
        public static bool CheckForReportExists(Guid lLatID, string sRName)
        {
            var repository = new DranerelRepository<Report>();
            using (var session = repository.CreateEntitySession(false, true))
            {
                return repository.QueryAll(session)
                    .Any(r => r.LateralID == lLatID && r.Name == sRName);
            }
        }

        /// <summary>
        /// A missing, zero or negative TSP0 all count as not zeroed.
        /// </summary>
        public static bool LateralIsZeroed(Guid lLatID)
        {
            var tsp0 = new FormPenService().GetTSP0ForLateral(lLatID);
            return tsp0.HasValue && tsp0 > 0;
        }

        /// <summary>
        /// Maps a track name to the title shown on its axis, and returns names it does not know
        /// unchanged. The two User Data tracks take the name of the matching curve on the current
        /// lateral (PublicDef.gLateralNumber), not on any lateral passed in.
        /// </summary>
        public static string TranslateAxisTitle(string sStr)
        {
            switch (sStr)
            {
                case "Gamma Track":
                    return "Gamma Ray";
                case "Wellbore Formation Track":
                    return "True Vertical Depth";
                case "Wellbore Path Track":
                    return "Measured Depth";
                case "Measured Depth":
                    return "Measured Depth";
                case "Dip Track":
                    return "Apparent Formation Dip";
                case "User Data 1 Track":
                    var curveName1 = new DranerelRepository<Curve>()
                        .FindByPredicate(c => c.LateralID == PublicDef.gLateralNumber &&
                                              c.CurveType == CurveType.User_Data_1)?.Name;
                    // Falls back to a readable label when no curve exists or the curve still
                    // carries its enum name, such as "User_Data_1".
                    if (curveName1 == null || curveName1.Equals(CurveType.User_Data_1.ToString()))
                        curveName1 = "User Data 1";
                    return curveName1;
                case "User Data 2 Track":
                    var curveName2 = new DranerelRepository<Curve>()
                        .FindByPredicate(c => c.LateralID == PublicDef.gLateralNumber &&
                                              c.CurveType == CurveType.User_Data_2)?.Name;
                    if (curveName2 == null || curveName2.Equals(CurveType.User_Data_2.ToString()))
                        curveName2 = "User Data 2";
                    return curveName2;
                default:
                    return sStr;
            }
        }

        /// <summary>
        /// Returns every problem found for the report, and an empty list means none. The visualizer
        /// report lookup sits outside the try, so an unknown report ID throws to the caller instead
        /// of becoming a ReportError.
        /// </summary>
        public static IEnumerable<ReportError> CheckCurveDataPresent(Guid lRptID)
        {
            var visualizerReport = modMain.MemoryManager.VisualizerReports
                .First(vr => vr.Report.ReportID == lRptID);

            var returnVars = new List<ReportError>();
            try
            {
                var vtList = visualizerReport.AllTracks;
                // With no tracks there is nothing more to check, so this single error is returned
                // at once.
                if (!vtList.Any())
                {
                    returnVars.Add(new ReportError(null, "There are no Tracks defined for the report."));
                    return returnVars;
                }

                foreach (var vt in vtList)
                {
                    var vgList = vt.VGraphs;

                    // An empty track is reported but does not stop the scan of the remaining
                    // tracks.
                    if (!vgList.Any())
                    {
                        modMain.FrmMainForm.SetSbText("There no Curves defined for a Track " + vt.TrackName, false, 1);
                        returnVars.Add(new ReportError(null, "Track found with no Curves defined."));
                    }

                    foreach (var vg in vgList)
                    {
                        // A non-empty string from a graph is its error text and is kept with that
                        // graph, so the caller can point at it.
                        var results = vg.CheckForErrors();
                        if (!string.IsNullOrEmpty(results))
                            returnVars.Add(new ReportError(vg.Graph, results));

                        // Lets the UI process messages between graph checks.
                        Application.DoEvents();
                    }
                }

                // Survey readings are checked once for the whole report, after all tracks.
                if (!modMain.MemoryManager.SurveyData.Any())
                    returnVars.Add(new ReportError(null, "Missing Survey Readings Info."));

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // Any exception ends the scan but is returned as one more error, so items
                // collected before it are kept.
                returnVars.Add(new ReportError(null, ex.Message));
                Logger.Error(ex);
            }

            return returnVars;
        }

        /// <summary>
        /// "M" for a metric well location, "F" when it uses feet.
        /// </summary>
        public static string GetWellUnits()
        {
            if (!modMain.MemoryManager.Well.WellLocation.UsesFeet)
                return "M";

            return "F";
        }

        public static bool GetReferenceTopRLST(ref string sVal)
        {
            try
            {
                var lateral = modMain.MemoryManager.Lateral;
                sVal = $"Stratigraphic Reference: {lateral.StratigraphicDatum.Name}";
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Describes the deepest point that has a WB_VS_Gamma value. It takes the last row in
        /// ascending MeasureDepth order and reads its variance from TSP 0. For example, -3.5 on a
        /// feet well gives "3.50 F above top target", and 2 gives "2.00 F below top target". It
        /// returns false with sVal unchanged when no row has that value.
        /// </summary>
        public static bool GetPositionRLST(ref string sVal)
        {
            // The enum name is used as the column name in the DataTable filter expression.
            var drRows = modMain.MemoryManager.CurveDataTable.Select(CurveType.WB_VS_Gamma + " is not null",
                "MeasureDepth ASC");
            if (!drRows.Any())
                return false;
            try
            {
                var sWellUnits = GetWellUnits();
                if (sWellUnits.Length <= 0)
                    sWellUnits = "?";
                var cvalue = Convert.ToDouble(drRows[drRows.Length - 1]["WB_Variance_From_TSP_0"]);
                if (cvalue < 0.0)
                {
                    sVal = Math.Abs(cvalue).ToString("F") + " " + sWellUnits + " above top target";
                }
                else if (cvalue > 0.0)
                {
                    sVal = Math.Abs(cvalue).ToString("F") + " " + sWellUnits + " below top target";
                }
                else if (DoubleUtility.IsZero(cvalue))
                {
                    sVal = "MD equals top target";
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Builds "MD, VS, TVD, Dip" text from the deepest row that has an adjusted gamma value.
        /// The "#.##" format drops trailing zeros and prints nothing for 0. For example, 10250.5,
        /// 812.126 and 8500 give "10250.5 MD 812.13 VS 8500 TVD ". Dip is appended with one decimal
        /// only when the row has one. A missing MD, VS or TVD value makes the conversion throw,
        /// which is logged and returns false.
        /// </summary>
        public static bool GetFormattedRLST(ref string sVal)
        {
            var bGood = false;
            var drRows = modMain.MemoryManager.CurveDataTable.Select(CurveType.WB_Adj_Gamma_Ray + " is not null",
                "MeasureDepth ASC");
            try
            {
                if (drRows.Length != 0)
                {
                    var MDText = string.Format("{0:#.##}", Convert.ToDouble(drRows[drRows.Length - 1]["MeasureDepth"]));
                    MDText += " MD ";
                    MDText += string.Format("{0:#.##}", Convert.ToDouble(drRows[drRows.Length - 1]["WB_VS_Gamma"]));
                    MDText += " VS ";
                    MDText += string.Format("{0:#.##}",
                        Convert.ToDouble(drRows[drRows.Length - 1]["WB_TVD_Gamma"]));
                    MDText += " TVD ";
                    if (!Convert.IsDBNull(drRows[drRows.Length - 1]["Dip"]))
                    {
                        MDText += string.Format("{0:#.#}", Convert.ToDouble(drRows[drRows.Length - 1]["Dip"]));
                        MDText += " Dip";
                    }

                    sVal = MDText;
                    bGood = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                bGood = false;
            }

            return bGood;
        }

        /// <summary>
        /// Splits a line into two parts near its middle. If it ends with "Information Not
        /// Available", the first part is the text before that phrase and the second is empty.
        /// </summary>
        public static void SplitEven(string sVal, ref string sRes1, ref string sRes2)
        {
            if (sVal.Trim().EndsWith("Information Not Available", StringComparison.OrdinalIgnoreCase))
            {
                sRes1 = sVal.Substring(0, sVal.Trim()
                    .IndexOf("Information Not Available", StringComparison.OrdinalIgnoreCase)).Trim();
                sRes2 = string.Empty;
            }
            else
            {
                int MaxInc() => sVal.Length;
                // The search starts two characters before the rounded midpoint. Convert.ToInt32
                // rounds halves to even, so a length of 23 gives 11.5, then 12, then 10. sVal
                // needs a space at or after this position.
                var SteppingTarget = MaxInc() / 2.0;
                SteppingTarget = Convert.ToInt32(SteppingTarget);
                SteppingTarget -= 2;

                var Downstep = sVal.IndexOf(" ", (int)SteppingTarget, StringComparison.Ordinal);
                var CaptureDownstep = Downstep;
                var ltr = sVal[Downstep];
                // Moves past the space until the character before Downstep is a digit, '-', '.' or
                // '/', the only characters between ',' and ':'. For "Depth of target 1234 MD", the
                // space at 15 leads to '1' at 16. The result is "Depth of target" and "1234 MD".
                while (ltr <= ',' || ltr >= ':')
                {
                    Downstep += 1;
                    // If no number-like character follows, the split falls back to the space that
                    // was found first.
                    if (Downstep > sVal.Length)
                    {
                        sRes1 = sVal.Substring(0, CaptureDownstep).Trim();
                        sRes2 = sVal.Substring(CaptureDownstep).Trim();
                        return;
                    }

                    ltr = sVal[Downstep - 1];
                }

                Downstep--;
                sRes1 = sVal.Substring(0, Math.Min(sVal.Length, Downstep)).Trim();
                sRes2 =
                    sVal.Substring(sVal.Length - Math.Min(sVal.Length, (sVal.Length - Downstep))).Trim();
            }
        }


        /// <summary>
        /// Skips the work when no lateral is current, and otherwise visits every report stored for
        /// that lateral.
        /// </summary>
        public static void AddNewFormationToReports(Guid lFormID)
        {
            //Find all reports for current lateral and add the formation to each of them
            if (PublicDef.gLateralNumber == Guid.Empty)
                return;

            foreach (var report in new DranerelRepository<Report>().FindAllByPredicate(r => r.LateralID == PublicDef.gLateralNumber)?.ToList())
            {
                AddFormationToReport(report.ReportID, lFormID);
            }
        }

        /// <summary>
        /// For each track, the formation is written only when it is among the formations available
        /// for that track's lateral and effective axes. Tracks that don't offer it are left as they
        /// are.
        /// </summary>
        private static void AddFormationToReport(Guid reportId, Guid formationId)
        {
            var service = new ReportEditService();
            foreach (var track in service.GetTracks(reportId))
            {
                var availableFormation = service
                    .GetAvailableFormations(track.LateralID, track.EffectiveXAxisID, track.EffectiveYAxisID)
                    .FirstOrDefault(f => f.Formation?.FormationID == formationId);

                if (availableFormation != null)
                {
                    service.WriteToGraphs(track, new[] { availableFormation });
                }
            }
        }

    }
}
