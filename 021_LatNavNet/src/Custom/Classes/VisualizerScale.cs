using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1Chart;
using DRANEREL.Application.Charting;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Double;
using log4net;
using Scale = DRANEREL.Application.Charting.Scale;

namespace LatNavNet.Custom.Classes
{
    /// <summary>
    /// Holds the X and Y scales of one track. It loads them from the track entity and saves them
    /// back every time a setter or grow method changes them.
    /// </summary>
    public class VisualizerScale
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(VisualizerScale));

        private readonly VisualizerTrack _track;
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

        public VisualizerScale(VisualizerTrack vTrack)
        {
            _track = vTrack;

            // Missing values read as 0. Origin falls back to the high value, but CorrectOrigins
            // recomputes it right after.
            var track = vTrack.Track;
            // Read X Scale Options
            XScale = new Scale
            {
                Max = track.XScaleHigh ?? 0,
                Min = track.XScaleLow ?? 0,
                Origin = track.XOrigin ?? track.XScaleHigh ?? 0,
                Minor = track.XScaleMinor ?? 0,
                Major = track.XScaleMajor ?? 0,
                Inverted = track.XInverted
            };

            // Read Y Scale Options
            YScale = new Scale
            {
                Max = track.YScaleHigh ?? 0,
                Min = track.YScaleLow ?? 0,
                Origin = track.YOrigin ?? track.YScaleHigh ?? 0,
                Minor = track.YScaleMinor ?? 0,
                Major = track.YScaleMajor ?? 0,
                Inverted = track.Header == "1" || track.YInverted
            };

            CorrectOrigins();
        }

        private Report Report => _track.VReport.Report;

        public Scale XScale { get; private set; }

        public Scale YScale { get; private set; }

        /// <summary>
        /// XDataMin and Max are the scale settings applied in the X scale.
        /// </summary>
        public void SetXScale(Scale scale)
        {
            XScale = scale;
            WriteScaleValues();
        }
        /// <summary>
        /// Always set Origin to X or Y Max, or 0, depending on the where the Datamin and Max create a range.
        /// The only time we don't worry about this is on VerticalTracks as their DataMin and Max are by design fixed to the VerticalMin and Max in feet.
        /// The other scalar values will never be set to the Origin by this
        /// logic as we pass in Max.  We can't set 0 or Max based on the scale because it may be inverted.
        /// </summary>
        private void CorrectOrigins()
        {
            // Example on Y: a range of 100..500 gives origin 100, or 500 when inverted, while
            // -50..200 crosses zero and gives 0. On X, a range of 0..1000 that is not inverted,
            // with the Y axis not on the left, gives origin 1000. Vertical tracks always use an
            // endpoint on Y, and horizontal tracks on X.
            var yaxisOnLeft = GetYAxisOnLeft();
            YScale.Origin = (YScale.Min >= 0 && YScale.Max >= 0) || (YScale.Min <= 0 && YScale.Max <= 0) || 
                _track.IsVertical
                    ? YScale.Inverted ? YScale.Max : YScale.Min
                    : 0;

            XScale.Origin = (XScale.Min >= 0 && XScale.Max >= 0) || (XScale.Min <= 0 && XScale.Max <= 0) || 
                _track.IsHorizontal
                    ? (XScale.Inverted ^ yaxisOnLeft ? XScale.Min : XScale.Max)
                    : 0;
        }

        /// <summary>
        /// YDataMin and Max are the scale settings applied in the Y scale.
        /// </summary>
        public void SetYScale(Scale scale)
        {
            YScale = scale;
            WriteScaleValues();
        }

        /// <summary>
        /// The intent of this method is to update the values of the animate scaling
        /// into the database every time they are changed.
        /// </summary>
        private void WriteScaleValues()
        {
            // Save errors are logged and swallowed. The in-memory scale keeps the new values even
            // when the database write fails.
            try
            {
                // Origins are corrected before writing so the stored origin always matches the
                // stored range. Every value is narrowed to float.
                CorrectOrigins();
                if (_track.Track != null)
                {
                    var track = _track.Track;
                    track.ChangeState = DRANEREL.Infrastructure.Entity.ChangeState.Modified;
                    // Write Y Scale Options
                    track.YScaleLow = (float)YScale.Min;
                    track.YScaleHigh = (float)YScale.Max;
                    // Always set Origin to Y Max, or 0, depending on the where the Datamin and Max create a range
                    track.YOrigin = (float)YScale.Origin;
                    track.YScaleMinor = (float)YScale.Minor;
                    track.YScaleMajor = (float)YScale.Major;
                    track.YInverted = YScale.Inverted;
                    // Write X Scale Options
                    track.XScaleLow = (float)XScale.Min;
                    track.XScaleHigh = (float)XScale.Max;
                    // Always set Origin to X or Y Max, or 0, depending on the where the Datamin and Max create a range
                    track.XOrigin = (float)XScale.Origin;
                    track.XScaleMinor = (float)XScale.Minor;
                    track.XScaleMajor = (float)XScale.Major;
                    track.XInverted = XScale.Inverted;

                    var repository = new DranerelRepository<Track>();
                    repository.Save(track);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                Application.DoEvents();
            }
        }

        public void SetupAxis(C1Chart chart)
        {
            ScaleOptions scaleOptions = null;

            // Equal min and max means there is no usable range, so the scale is rebuilt from the
            // chart data extent. The scale options are fetched at most once and reused for Y.
            if (DoubleUtility.Equals(XScale.Min, XScale.Max))
            {
                scaleOptions = _track.GetScaleOptions();
                var x = new Scale(_track.Track.ActualXAxisID, scaleOptions, true, _track.Track.IsVertical,
                    chart.ChartGroups.Group0.ChartData.MinX, chart.ChartGroups.Group0.ChartData.MaxX);
                SetXScale(x);
            }

            // If MinY == MaxY
            if (DoubleUtility.Equals(YScale.Min, YScale.Max))
            {
                scaleOptions = scaleOptions ?? _track.GetScaleOptions();

                // Create a new Scale
                var x = new Scale(_track.Track.ActualYAxisID, scaleOptions, false, _track.Track.IsVertical,
                    chart.ChartGroups.Group0.ChartData.MinY, chart.ChartGroups.Group0.ChartData.MaxY)
                {
                    Inverted = _track.IsVertical || _track.Track.ActualYAxisID == YAxis.YAxisTrueVerticalDepthID
                };

                SetYScale(x);
            }

            // Hide all axis, we'll make them visible only when needed below
            HideAllAxis();

            SetupAxis(_track.GetYAxis());
            SetupAxis(_track.GetXAxis());

            // Vertical axis are reversed
            if (_track.IsVertical)
            {
                SetupYAxis(_track.GetYAxis(), _track.Track.Report.VerticalYAxis.DisplayName);
                SetupXAxis(_track.GetXAxis(), _track.TrackName);
            }
            else
            {
                SetupYAxis(_track.GetYAxis(), _track.TrackName);
                SetupXAxis(_track.GetXAxis(), _track.Track.Report.XAxis.DisplayName);
            }
            
            // Must run last because it replaces the Y annotations that SetupYAxis set.
            FinalFormat();
        }

        private void HideAllAxis()
        {
            Axis[] axes = { _track.Chart.ChartArea.AxisX, _track.Chart.ChartArea.AxisY, _track.Chart.ChartArea.AxisY2 };

            foreach (var axis in axes)
            {
                axis.AutoOrigin = false;
                axis.AutoMajor = false;
                axis.AutoMinor = false;
                axis.AutoMin = false;
                axis.AutoMax = false;
                axis.Visible = false;
            }
        }

        // We only want to override the Axis when the range is small and the major unit is below 1.
        // Otherwise the scale is beyond readable and the graph is overridden.
        private void FinalFormat()
        {
            Scale yScaleMinMax = _track.GetYScaleMinMax();
            var major = YScale.Major;
            var range = yScaleMinMax.Max - yScaleMinMax.Min;
            // Example: with a range of 0..2 and major 0.25, labels are placed every 0.5 at 0, 0.5,
            // 1, 1.5 and 2. Requiring major above 0 keeps the loop below from running forever.
            if (range > 20 || major >= 1 || major <= 0) return;

            _track.GetYAxis().ValueLabels.Clear();
            for (var i = yScaleMinMax.Min; i <= yScaleMinMax.Max;)
            {
                var vl = new ValueLabel
                {
                    NumericValue = i,
                    Text = i.ToString(CultureInfo.InvariantCulture)
                };

                _track.GetYAxis().ValueLabels.Add(vl);
                i += (major * 2);
            }

            _track.GetYAxis().AnnoMethod = AnnotationMethodEnum.ValueLabels;
            _track.GetYAxis().TickMinor = TickMarksEnum.None;
        }

        private static void SetupAxis(Axis axis)
        {
            axis.Visible = true;
            axis.AnnoMethod = AnnotationMethodEnum.Values;
            axis.AnnoFormat = FormatEnum.General;
            // The format "0" shows whole numbers only, which is why FinalFormat adds explicit
            // labels for small fractional scales.
            axis.AnnoFormatString = "0";
            axis.Alignment = StringAlignment.Center;
            Font font = new Font("Arial", 8);
            axis.Font = font;
            // The Default was 0,0,0 It was too dark.
            // Software was the same white as the background. Almost as bad!
            axis.ForeColor = Color.Black;

            // RGB(204,204,204) is in General.utilities as an arbitrary color for grids, lines, boxes, etc.
            axis.GridMajor.Color = Color.FromArgb(255, 204, 204, 204);
            axis.GridMinor.Color = Color.FromArgb(255, 204, 204, 204);
        }

        private void SetupXAxis(Axis axis, string axisName)
        {
            axis.Reversed = XScale.Inverted;
            axis.SetMinMax(XScale.Min, XScale.Max);
            axis.Origin = XScale.Origin;
            axis.Text = RptSupport.TranslateAxisTitle(axisName);
        }

        /// <summary>
        /// The Y axis goes on the left only when the report has both horizontal and vertical
        /// tracks. In that case vertical tracks use the left when IsVerticalLeft is set, and
        /// horizontal tracks use it when it is not.
        /// </summary>
        private bool GetYAxisOnLeft()
        {
            return (_track.IsVertical && Report.HasHorizontalTracks && Report.HasVerticalTracks && Report.IsVerticalLeft
                    || !_track.IsVertical && Report.HasHorizontalTracks && Report.HasVerticalTracks && !Report.IsVerticalLeft);
        }
        
        private void SetupYAxis(Axis axis, string axisName)
        {
            axis.Reversed = YScale.Inverted;
            axis.SetMinMax(YScale.Min, YScale.Max);
            axis.Origin = YScale.Origin;
            var left = GetYAxisOnLeft();
            axis.Compass = left ? CompassEnum.W : CompassEnum.E;
            axis.Text = RptSupport.TranslateAxisTitle(axisName);
            axis.Rotation = left ? RotationEnum.Rot90 : RotationEnum.Rot270;
        }



        /// <summary>
        /// By can be null, in which case we get then object's min and max from the chart
        /// Which is The chart's combined intelligently constructed auto-range.
        /// By is generally 1,2,5,10 and will add then subtract from each max and min respectively
        /// That amount as a %.. 10 will grow the scale by 10%.
        /// </summary>
        /// <param name="by"></param>
        public void GrowMinX(int? by = null)
        {
            
            // The growth is a percent of the current value, not of the range. With by = 10, a min
            // of 200 becomes 180, -200 becomes -180, and 0 stays 0. With no by, the min is reset
            // to the track's min, or failing that to the chart data min.
            var x = by == null ? _track.GetXScaleMinMax()?.Min ?? _track.Chart.ChartGroups.Group0.ChartData.MinX : XScale.Min - (XScale.Min * (by.Value / 100.0));
            XScale.Min = x;
            WriteScaleValues();
            // Horizontal tracks also pass their X scale to the report.
            if (_track.IsHorizontal)
            {
                _track.VReport.SetXScaleSettings(XScale);
            }
        }

        public void SetMinX(double x)
        {
            XScale.Min = x;
            WriteScaleValues();
            if (_track.IsHorizontal)
            {
                _track.VReport.SetXScaleSettings(XScale);
            }
        }

        public void GrowMaxX(int? by = null)
        {
            // With by = 10, a max of 500 becomes 550 and -500 becomes -550.
            var x = by == null ? _track.GetXScaleMinMax()?.Max ?? _track.Chart.ChartGroups.Group0.ChartData.MaxX : XScale.Max + (XScale.Max * (by.Value / 100.0));
            XScale.Max = x;
            WriteScaleValues();
            if (_track.IsHorizontal)
            {
                _track.VReport.SetXScaleSettings(XScale);
            }
        }

        public void SetMaxX(double x)
        {
            XScale.Max = x;
            WriteScaleValues();
            if (_track.IsHorizontal)
            {
                _track.VReport.SetXScaleSettings(XScale);
            }
        }

        public void GrowMinY(int? by = null)
        {
            var x = by == null ? _track.GetYScaleMinMax()?.Min ?? _track.Chart.ChartGroups.Group0.ChartData.MinY : YScale.Min - (YScale.Min * (by.Value / 100.0));
            YScale.Min = x;
            WriteScaleValues();
            // Vertical tracks also pass their Y scale to the report.
            if (_track.IsVertical)
            {
                _track.VReport.SetYScaleSettings(YScale);
            }
        }

        public void SetMinY(double y)
        {
            YScale.Min = y;
            WriteScaleValues();
            if (_track.IsVertical)
            {
                _track.VReport.SetYScaleSettings(YScale);
            }
        }

        public void GrowMaxY(int? by = null)
        {
            var x = by == null ? _track.GetYScaleMinMax()?.Max ?? _track.Chart.ChartGroups.Group0.ChartData.MaxY : YScale.Max + (YScale.Max * (by.Value / 100.0));
            YScale.Max = x;
            WriteScaleValues();
            if (_track.IsVertical)
            {
                _track.VReport.SetYScaleSettings(YScale);
            }
        }

        public void SetMaxY(double y)
        {
            YScale.Max = y;
            WriteScaleValues();
            if (_track.IsVertical)
            {
                _track.VReport.SetYScaleSettings(YScale);
            }
        }
    }
}
