/*
 * Composes the text of a lateral progress note from in-memory well data. GenerateLateralNote adds
 * a time-stamped header and the last survey to the note from GenerateLateralNoteSimple. That note
 * describes where the wellbore sits relative to the stratigraphic datum at the last analyzed
 * depth, and GetCompassReading turns the dip into a direction word.
 */
using System;
using System.Linq;
using System.Text;
using DRANEREL.Application.Notes;
using DRANEREL.Well.Entity;

namespace LatNavNet.Custom.Classes
{
    public class LateralNoteService : ILateralNoteService
    {
        public string GenerateLateralNote(Guid lateraID, double timeZoneOffset = 0)
        {
            var note = new StringBuilder();
            note.AppendLine("Report for " + DateTime.Now.AddHours(timeZoneOffset).ToShortDateString() + " " + DateTime.Now.AddHours(timeZoneOffset).ToShortTimeString() + ":");
            note.AppendLine(GenerateLateralNoteSimple(lateraID, timeZoneOffset));

            // SurveyData must hold at least one datum, because Last throws on an empty sequence.
            // The survey line is written only when both TVD and VS are known.
            var lastSurveyDatum = modMain.MemoryManager.SurveyData.Last();
            if (lastSurveyDatum.TrueVerticalDepth.HasValue)
            {
                if (lastSurveyDatum.VerticalSection.HasValue)
                    note.AppendLine(string.Format("Last Survey: {0}' MD, {1} deg. Inc, {2} deg. Azi {3}' VS {4}' TVD", lastSurveyDatum.MeasureDepth, lastSurveyDatum.Inclination, lastSurveyDatum.Azimuth, lastSurveyDatum.VerticalSection.Value.ToString("F"), lastSurveyDatum.TrueVerticalDepth.Value.ToString("F")));
            }

            note.AppendLine();

            return note.ToString();
        }

        public string GenerateLateralNoteSimple(Guid lateraID, double timeZoneOffset = 0)
        {
            Lateral lateral = modMain.MemoryManager.Lateral;
            var ds = new clsDataState();
            // The invariant culture makes the filter write the depth with a period as the decimal
            // separator, whatever the current culture.
            var rows = modMain.MemoryManager.CurveDataTable.Select("MeasureDepth = " + ds.DipLastMD.ToString(System.Globalization.CultureInfo.InvariantCulture), "MeasureDepth ASC");
            // With no matching row the wellbore is reported as above the datum. Otherwise it is
            // above unless the TSP variance is greater than zero, and the printed distance is the
            // absolute value of that variance.
            bool isAbove = (rows.Length == 0) || !(Convert.ToDouble(rows[0][CurveType.WB_Variance_From_TSP_0.ToString()]) > 0);
            bool isUpSection = (rows.Length != 0) && !Convert.IsDBNull(rows[0][CurveType.Up_Log.ToString()]);

            var noteMsgBld = new StringBuilder();
            noteMsgBld.Append("At the last analyzed depth of " + ds.DipLastMD + "' MD, ");

            if (rows.Length != 0)
                noteMsgBld.Append("the wellbore is interpreted to be " + Math.Abs(Convert.ToDouble(rows[0][CurveType.WB_Variance_From_TSP_0.ToString()])).ToString("F") + "'");

            noteMsgBld.Append(Environment.NewLine);
            noteMsgBld.Append(isAbove ? "above " : "below ");
            noteMsgBld.Append("the " + lateral.StratigraphicDatum.Name + " Datum and traversing");
            noteMsgBld.Append(isUpSection ? " up section. " : " down section. ");

            if (rows.Length != 0)
                noteMsgBld.Append("Apparent formation dip is\r\n" + GetCompassReading(Convert.ToDouble(rows[0]["Dip"]), lateral.ProposedAzimuth) + ".");

            return noteMsgBld.ToString();
        }

        private string GetCompassReading(double dip, double sectionPlane)
        {
            if (dip > 0)
            {
                if (sectionPlane >= 180)
                    sectionPlane -= 180;
                else
                    sectionPlane += 180;
            }

            var compass = new[] { "Northerly", "Northeasterly", "Easterly", "Southeasterly", "Southerly", "Southwesterly", "Westerly", "Northwesterly" };
            // Adding 23 centres each 45-degree sector on its compass point. A plane of 90 gives
            // 113/45 = 2, which is Easterly. A positive dip first flips 90 to 270, giving 293/45 =
            // 6, which is Westerly.
            var sect = ((int)sectionPlane + 23) % 360 / 45;
            return Math.Abs(dip).ToString("F") + " degrees " + compass[sect];
        }
    }
}
