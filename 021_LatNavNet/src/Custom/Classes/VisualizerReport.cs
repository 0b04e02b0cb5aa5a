/*
 * Turns a Report's tracks into VisualizerTracks, ordered by position and split into a horizontal
 * and a vertical group, and applies report-wide operations across them. The constructor rescales
 * each group's track percentages so they sum to 1. Once charts exist, AdjustAxisPositions gives
 * every track in a group the same axis range and pads chart margins so the axis rectangles line
 * up. Scale options and the well output used by StampLabel are created on first use and cached.
 * SetDefaultAppearance and the scale setters use each track's Chart without a null check, so they
 * expect BuildCharts to have run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C1.Win.C1Chart;
using DRANEREL.Application.Charting;
using DRANEREL.Application.Output;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Collections;
using DRANEREL.Infrastructure.Double;
using LatNavNet.Properties;
using Axis = C1.Win.C1Chart.Axis;
using Log4NetAlias = log4net.LogManager;
using ILogAlias = log4net.ILog;

namespace LatNavNet.Custom.Classes
{
    public class VisualizerReport
    {
        private static readonly ILogAlias Logger = Log4NetAlias.GetLogger(typeof(VisualizerReport));
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

        /// <summary>
        /// Created once by GetScaleOptions and reused afterwards.
        /// </summary>
        private ScaleOptions _so;
        /// <summary>
        /// Either passed in or built on the first StampLabel; RestoreAllLabels with refreshWell
        /// clears it so it is rebuilt.
        /// </summary>
        private WellOutput _wellOutput;

        public Report Report { get; }
        public Guid ReportID => Report.ReportID;
        public string Name => Report?.Name;

        /// <summary>
        /// Kept in PositionOnReport order. Each track is in exactly one of HorizontalTracks and
        /// VerticalTracks.
        /// </summary>
        private List<VisualizerTrack> Tracks { get; }
        public List<VisualizerTrack> AllTracks => Tracks;
        public List<VisualizerTrack> HorizontalTracks { get; }
        public List<VisualizerTrack> VerticalTracks { get; }

        //-----------------------------------------------------------------
        public VisualizerReport(Report report, WellOutput wellOutput = null)
        {
            Report = report;
            _wellOutput = wellOutput;

            Tracks = report.Tracks.OrderBy(t => t.PositionOnReport)
                .Select(t => new VisualizerTrack(this, t)).ToList();

            HorizontalTracks = Tracks.Where(t => !t.IsVertical).ToList();
            VerticalTracks = Tracks.Where(t => t.IsVertical).ToList();

            AdjustTrackProportions(HorizontalTracks);
            AdjustTrackProportions(VerticalTracks);
        }

        //-----------------------------------------------------------------
        private void AdjustTrackProportions(IEnumerable<VisualizerTrack> tracks)
        {
            // Example of a shortfall: 0.3, 0.3, 0.3 sums to 0.9, so the last track by position
            // becomes 0.4. Example of an excess: 0.6, 0.5, 0.1 gives diff -0.2. The last track
            // drops to 0 and diff becomes -0.1, then the middle track drops to 0.4 and the loop
            // stops.
            IList<VisualizerTrack> visualizerTracks = tracks.ToList();
            if (!visualizerTracks.Any())
            {
                return;
            }

            var trackTotal = visualizerTracks.Sum(t => t.TrackPercentage);
            var diff = 1.0f - trackTotal;

            // Sums within DoubleUtility's zero tolerance of 1 are left alone.
            if (DoubleUtility.IsZero(diff))
            {
                return;
            }

            if (diff > 0)
            {
                visualizerTracks.OrderBy(t => t.Track.PositionOnReport).Last().TrackPercentage += diff;
                return;
            }

            visualizerTracks = visualizerTracks.OrderByDescending(t => t.Track.PositionOnReport).ToList();
            foreach (var visualizerTrack in visualizerTracks)
            {
                // Takes no more than the track has, so no percentage goes below zero.
                var min = Math.Min(Math.Abs(diff), visualizerTrack.TrackPercentage);
                visualizerTrack.TrackPercentage -= min;
                diff += min;

                if (diff >= 0)
                {
                    return;
                }
            }
        }

        //-----------------------------------------------------------------
        public ScaleOptions GetScaleOptions()
        {
            if (_so != null)
            {
                return _so;
            }

            var curveRepository = new DRANEREL.DataAccess.Base.DranerelRepository<DRANEREL.Well.Entity.Curve>();
            var curveDataRepository = CurveDataRepositoryHelper.Get();

            // Uses the report's well and lateral; when the lateral's NullValue is null, -999.25 is
            // used.
            _so = new ScaleOptions(curveRepository, curveDataRepository, Report.WellID, Report.LateralID, modMain.MemoryManager.Lateral.NullValue ?? -999.25);
            return _so;
        }

        //-----------------------------------------------------------------
        public void BuildCharts(BuildChartOptions options)
        {
            foreach (var track in Tracks)
            {
                track.BuildChart(options);
            }
        }

        //-----------------------------------------------------------------
        public void AdjustAxisPositionsHorizontal()
        {
            // Horizontal tracks align their X axes and pad their left and right margins; vertical
            // tracks align their Y axes and pad their top and bottom margins.
            AdjustAxisPositions(HorizontalTracks, vt => vt.GetXAxis(), false);
        }

        //-----------------------------------------------------------------
        public void AdjustAxisPositionsVertical()
        {
            AdjustAxisPositions(VerticalTracks, vt => vt.GetYAxis());
        }

        //-----------------------------------------------------------------
        private void AdjustAxisPositions(IEnumerable<VisualizerTrack> tracks, Func<VisualizerTrack, Axis> axis,
            bool isVertical = true)
        {
            IList<VisualizerTrack> trackList = tracks.ToList();

            // A group with any chart not yet built is skipped entirely.
            if (trackList.IsEmpty() || trackList.Any(vt => vt.Chart == null))
            {
                return;
            }

            foreach (var track in trackList)
            {
                // Margins are reset first so the measured rectangles carry no earlier padding and
                // the += below does not pile up over repeated calls.
                track.Chart.ChartArea.Margins.SetMargins(0, 0, 0, 0);
            }

            foreach (var track in trackList.Where(vt => vt.Chart != null))
            {
                // The image is disposed at once; the render is needed only for its side effect
                // before the axis rectangles are read.
                track.Chart.GetImage()?.Dispose();
            }

            // Align all axis mins and maxes
            var model = trackList.FirstOrDefault(vt => vt.PrimaryGraph != null) ?? trackList.First();
            // The model is the first track with a primary graph, or else the first track; its
            // range is copied to every track.
            var aMin = axis(model).Min;
            var aMax = axis(model).Max;

            IEnumerable<Rectangle> rects = trackList.Select(vt => axis(vt).GetAxisRect()).ToList();
            // Each rectangle is padded so its left edge meets the rightmost left edge and its
            // right edge meets the leftmost right edge. Example: Lefts of 40 and 55 give 55, so
            // the track at 40 gets Margins.Left += 15.
            var maxRect = rects.Max(r => r.Left);
            var minRect = rects.Min(r => r.Right);

            var maxRectTop = rects.Max(r => r.Top);
            var minRectBottom = rects.Min(r => r.Bottom);

            foreach (var track in trackList)
            {
                axis(track).SetMinMax(aMin, aMax);
                var rect = axis(track).GetAxisRect();

                var leftDiff = maxRect - rect.Left;
                var rightDiff = rect.Right - minRect;
                var topDiff = maxRectTop - rect.Top;
                var bottomDiff = rect.Bottom - minRectBottom;

                // isVertical false pads only left and right; true pads only top and bottom.
                if (!isVertical)
                {
                    track.Chart.ChartArea.Margins.Left += leftDiff;
                    track.Chart.ChartArea.Margins.Right += rightDiff;
                }
                else
                {
                    track.Chart.ChartArea.Margins.Top += topDiff;
                    track.Chart.ChartArea.Margins.Bottom += bottomDiff;
                }
            }
        }

        //-----------------------------------------------------------------
        public void RestoreAllLabels(BuildChartOptions options, bool refreshWell = false)
        {
            if (refreshWell)
            {
                // Dropping the cached output makes the next StampLabel reload the well.
                _wellOutput = null;
            }

            foreach (var track in Tracks.Where(vt => vt.Chart != null))
            {
                track.RestoreLabels(options);
            }
        }

        //-----------------------------------------------------------------
        public void UpdateChartSegments()
        {
            foreach (var track in Tracks)
            {
                track.UpdateChartSegments();
            }
        }

        //-----------------------------------------------------------------
        public void DisplayDots(bool displayDots)
        {
            // Box shows a symbol on each data point; None hides the symbols.
            var symbolShape = displayDots ? SymbolShapeEnum.Box : SymbolShapeEnum.None;

            foreach (var track in Tracks)
            {
                track.DisplayDots(symbolShape);
            }
        }

        //-----------------------------------------------------------------
        public void ShowShading(bool showShading)
        {
            foreach (var track in Tracks)
            {
                if (showShading)
                {
                    // Only graphs that support shading get formation shading.
                    track.AddFormationShading(track.VGraphs.Where(vc => vc.SupportsShading));
                }
                else
                {
                    track.RemoveFormationShading();
                }
            }
        }

        public string StampLabel(string labelText)
        {
            // Text without both braces is returned as is, so no well data is loaded for it.
            if (!labelText.Contains("{") || !labelText.Contains("}"))
            {
                return labelText;
            }

            if (_wellOutput == null)
            {
                // The session only lives while the well is loaded and mapped; the mapped output is
                // cached in _wellOutput.
                using (var session =
                    new DRANEREL.DataAccess.Base.DranerelRepository<DRANEREL.Well.Entity.Well>().CreateEntitySession())
                {
                    var well = WellOutputMapper.GetWellForOutput(session, Report.WellID);
                    _wellOutput = new WellOutputMapper(well, PublicDef.gUserLogonID, 0, new DRANEREL.DataAccess.Base.DranerelRepository<Graph>(),
                        latNoteService: new LateralNoteService()).MapToOutput();
                }
            }

            var labelStamper = new DRANEREL.Infrastructure.Strings.StringStamper(_wellOutput);
            return labelStamper.Stamp(labelText);
        }

        //---------------------------------------------------------------------
        public void SetXScaleSettings(Scale xScale)
        {
            // Any exception is logged and swallowed; tracks handled before the failure keep the
            // new scale.
            try
            {
                foreach (var track in HorizontalTracks)
                {
                    track.Scale.SetXScale(xScale);
                    track.Scale.SetupAxis(track.Chart);
                    track.DisplayGrid();
                }

                // After the new scale, the axes are realigned and the styling reapplied.
                AdjustAxisPositionsHorizontal();
                SetDefaultAppearance();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        //---------------------------------------------------------------------
        public void SetYScaleSettings(Scale yScale)
        {
            // Same flow as SetXScaleSettings, for the vertical group's Y axes.
            try
            {
                foreach (var track in VerticalTracks)
                {
                    track.Scale.SetYScale(yScale);
                    track.Scale.SetupAxis(track.Chart);
                    track.DisplayGrid();
                }

                AdjustAxisPositionsVertical();
                SetDefaultAppearance();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }
        
        /// <summary>
        /// Centers the center line and sets the color of the lines that move with the axis to white for a cleaner look.
        /// </summary>
        public void SetDefaultAppearance()
        {
            foreach (var visualizerTrack in AllTracks)
            {
                visualizerTrack.Chart.Style.Border.BorderStyle = BorderStyleEnum.Raised;
                visualizerTrack.Chart.Style.Border.Thickness = 1;
                visualizerTrack.Chart.Style.Border.Color = Color.Black;
                visualizerTrack.Chart.ChartArea.PlotArea.BackColor = Color.White;
                visualizerTrack.Chart.Header.Style.Border.BorderStyle = BorderStyleEnum.Empty;
                visualizerTrack.Chart.BackColor = Color.White;
                visualizerTrack.Chart.ChartArea.Style.BackColor = Color.White;
                visualizerTrack.Chart.ChartArea.Style.BackColor2 = Color.White;
                
                // The last horizontal track and the last vertical track keep their shared axis as
                // it is; every other track has its shared axis title cleared.
                if (visualizerTrack != HorizontalTracks.LastOrDefault()
                    && visualizerTrack != VerticalTracks.LastOrDefault())
                {
                    var axisShared = visualizerTrack.GetAxisShared();
                    var axisUnique = visualizerTrack.GetAxisUnique();

                    axisShared.Text = "";

                    // A unique axis range that spans zero, such as -5..5 or 5..-5, counts as
                    // having a center line.
                    if ((axisUnique.Min < 0 && axisUnique.Max > 0) || (axisUnique.Min > 0 && axisUnique.Max < 0))
                    {
                        // Center line
                        MakeCenterLineThicker(axisUnique);
                        axisShared.TickLabels = TickLabelsEnum.None;
                    }
                    else
                    {
                        // All other lines that move when the center line is moved
                        axisShared.Thickness = 0;
                        axisShared.ForeColor = Color.White;
                    }
                }
            }
        }

        private void MakeCenterLineThicker(Axis ax)
        {
            ax.GridMajor.Pattern = LinePatternEnum.Solid;
            ax.OnTop = true;
            ax.AutoOrigin = false;
        }

        public Scale GetXScaleSettings()
        {
            // Reads only the first horizontal track, since SetXScaleSettings gives the whole group
            // the same scale. It throws InvalidOperationException when there are no horizontal
            // tracks.
            return HorizontalTracks.First().Scale.XScale;
        }

        public void SaveCurrentAxisValues()
        {
            foreach (var track in Tracks)
            {
                // Copies each chart's current axis ranges back into its Scale, so the Scale
                // objects match what the charts show now.
                var yScale = track.GetYScaleFromChart();
                track.Scale.SetYScale(yScale);

                var xScale = track.GetXScaleFromChart();
                track.Scale.SetXScale(xScale);
            }
        }

        public void TranslateSharedAxis(double amount)
        {
            foreach (var visualizerTrack in Tracks)
            {
                visualizerTrack.TranslateSharedAxis(amount);
            }

            // The shift changes axis ranges, so both groups are realigned afterwards.
            AdjustAxisPositionsHorizontal();
            AdjustAxisPositionsVertical();
        }
    }
}
