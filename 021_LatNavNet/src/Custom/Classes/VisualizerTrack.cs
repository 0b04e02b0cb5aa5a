/*
 * Wraps one report Track and builds and maintains the C1Chart that draws it. The constructor turns
 * the track's graphs and labels into VisualizerGraph and VisualizerLabel wrappers and builds a
 * VisualizerScale. BuildChart must run before the chart methods, since many of them read Chart
 * directly. BuildChart adds the series of graphs that do not depend on the axis, then calls
 * Scale.SetupAxis, then adds the axis-dependent graphs, optional formation shading and the grid.
 * Which chart axis is "shared" and which is "unique" depends on whether the track is vertical, and
 * scrolling and shading rely on that choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1Chart;
using DRANEREL.Application.Charting;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Color;
using LinqKit;
using DRANEREL.Infrastructure.Double;

namespace LatNavNet.Custom.Classes
{
    
    /// <summary>
    /// Each instance belongs to one VisualizerReport and owns at most one chart at a time, stored
    /// in Chart.
    /// </summary>
    public class VisualizerTrack
    {
        /// <summary>
        /// A single static instance serves every track; SetGrid uses it to decide whether a scale's
        /// major or minor spacing counts as zero.
        /// </summary>
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();
        #region Properties

        public VisualizerReport VReport { get; }
        public Track Track { get; }

        public bool IsVertical
        {
            get
            {
                // A missing Track counts as horizontal, so IsHorizontal is then true.
                return Track?.IsVertical ?? false;
            }
        }

        public bool IsHorizontal
        {
            get
            {
                return !IsVertical;
            }
        }

        public Guid TrackID
        {
            get
            {
                return Track.TrackID;
            }
        }

        public VisualizerGraph PrimaryGraph { get; }
        public VisualizerScale Scale { get; }
        public List<VisualizerGraph> VGraphs { get; }
        public List<VisualizerLabel> Labels { get; }

        public string TrackWithAxisName
        {
            get
            {
                var format = "{0} - {1}";
                // The axis name comes from the report's vertical Y axis for vertical tracks and
                // from its X axis otherwise, so an axis "Depth" and track "Gamma" give "Depth -
                // Gamma". A missing axis gives an empty name, producing " - Gamma".
                var axisName = (IsVertical ? Track.Report.VerticalYAxis?.DisplayName : Track.Report.XAxis?.DisplayName) ?? "";
                return string.Format(format, axisName.Trim(), Track.Name);
            }
        }

        public string TrackName
        {
            get
            {
                return Track.Name;
            }
        }

        public float TrackPercentage { get; set; }
        public ToolTip FloatingToolTip { get; private set; }

        public C1Chart Chart { get; private set; }
        
        public bool IsWellboreFormation
        {
            get
            {
                // True only when the track's definition id is in the static WellboreFormationIds
                // set of TrackDefinition.
                return TrackDefinition.WellboreFormationIds.Contains(Track.TrackDefinitionID);
            }
        }

        public bool IsDipTrack
        {
            get
            {
                return TrackDefinition.DipTrackDefIds.Contains(Track.TrackDefinitionID);
            }
        }
        #endregion
        #region Methods

        public void Cleanup()
        {
            // After this call every method that checks Chart for null does nothing, and the others
            // need BuildChart to run again.
            Chart = null;
        }
        public VisualizerTrack(VisualizerReport vReport, Track track)
        {
            VReport = vReport;
            VGraphs = new List<VisualizerGraph>();
            Track = track;
            // SpaceProportion is a percentage, so a value of 25 gives 0.25.
            TrackPercentage = track.SpaceProportion / 100f;
            Labels = track.GraphLabels.Select(gl => new VisualizerLabel(gl, this, vReport)).ToList();
            Scale = new VisualizerScale(this);
            // Sorting by ZIndex ascending means both VGraphs and the order in which series are
            // added to the chart follow the graphs' ZIndex.
            var customVGraphs = track.Graphs.OrderBy(g => g.ZIndex);
            VGraphs.AddRange(customVGraphs.Select(g => new VisualizerGraph(this, g)));
            // This is the first standard graph in ZIndex order, or null when the track has no
            // standard graph.
            PrimaryGraph = VGraphs.FirstOrDefault(vc => vc.IsStandard);
        }

        public void BuildChart(BuildChartOptions options)
        {
            // Each call creates a new chart and replaces any previous one; series, zones and
            // labels are not carried over.
            Chart = new C1Chart();
            // This must follow the chart's creation because ShowLegend writes to Chart.Legend.
            ShowLegend(options.ShowLegend);
            FloatingToolTip = new ToolTip() { BackColor = Color.LemonChiffon };
            Chart.Repaint = true;
            for (int i = 0; i < Chart.ChartGroups.Count; i++)
            {
                Chart.ChartGroups[i].ChartType = Chart2DTypeEnum.XYPlot;
                Chart.ChartGroups[i].Stacked = false;
                // Data values equal to the lateral's NullValue, or -999.25 when that is null, are
                // set as the hole value, so the chart treats those points as gaps.
                Chart.ChartGroups[i].ChartData.Hole = modMain.MemoryManager.Lateral.NullValue ?? -999.25;
            }
            Chart.BackColor = Color.White;
            // Graphs are split by IsDependentOnAxisToPopulate. The graphs flagged as dependent are
            // added only after Scale.SetupAxis has configured the axes, while the others are added
            // before it.
            var stuffThatCanBeDrawnFirst = VGraphs.Where(vg => !vg.IsDependentOnAxisToPopulate);
            AddChartSegments(stuffThatCanBeDrawnFirst);
            Scale.SetupAxis(Chart);
            var stuffToDrawAfterAxisScale = VGraphs.Where(vg => vg.IsDependentOnAxisToPopulate);
            AddChartSegments(stuffToDrawAfterAxisScale);
            if (options.ShowShading)
            {
                // Shading comes after all series are added, and only graphs reporting
                // SupportsShading take part.
                AddFormationShading(VGraphs.Where(vg => vg.SupportsShading));
            }
            DisplayGrid();
        }
        
        public void ShowLegend(bool show)
        {
            // The legend is shown when either the track setting or the option asks for it, so the
            // option cannot hide a legend the track itself enables.
            if (Track.ShowLegend || show)
            {
                Chart.Legend.Visible = true;
                Chart.Legend.Compass = CompassEnum.North;
                Font font_arial8 = new Font("Arial", 8);
                Chart.Legend.Style.Font = font_arial8;
                Chart.Legend.Style.ForeColor = Color.Black;
            }
            else
            {
                Chart.Legend.Visible = false;
            }
        }
        
        public ScaleOptions GetScaleOptions()
        {
            return VReport.GetScaleOptions();
        }

        #region Chart and ChartGroup
        
        public void DisplayGrid()
        {
            Chart.ChartArea.PlotArea.UseAntiAlias = true;
            SetGrid(GetYAxis(), Scale.YScale);
            SetGrid(GetXAxis(), Scale.XScale);
        }

        /// <summary>
        /// A major spacing of zero switches the axis to automatic major units and grid spacing. The
        /// minor grid is visible only for a positive minor value, and a zero minor value leaves the
        /// minor spacing unchanged. For example, Major 10 and Minor 0 give grid lines every 10
        /// units with no minor grid.
        /// </summary>
        private static void SetGrid(Axis axis, Scale scale)
        {
            axis.GridMajor.Pattern = LinePatternEnum.Solid;
            axis.GridMajor.Thickness = 0;
            axis.GridMajor.Visible = true;
            axis.TickLabels = TickLabelsEnum.NextToAxis;
            double maj = scale.Major;
            if (DoubleUtility.IsZero(maj))
            {
                axis.AutoMajor = true;
                axis.GridMajor.AutoSpace = true;
            }
            else
            {
                axis.GridMajor.Spacing = maj;
                axis.UnitMajor = maj;
            }
            axis.GridMinor.Pattern = LinePatternEnum.Solid;
            axis.GridMinor.Thickness = 0;
            axis.GridMinor.Visible = scale.Minor > 0;
            axis.GridMinor.MiterLimit = 0;
            double min = scale.Minor;
            if (!DoubleUtility.IsZero(min))
            {
                axis.GridMinor.Spacing = min;
                axis.UnitMinor = min;
            }
        }

        private void AddChartSegments(IEnumerable<VisualizerGraph> graphs)
        {
            // Graphs are kept only when their own track already has a chart.
            foreach (var graph in graphs.Where(vc => vc.VTrack?.Chart != null))
            {
                // Adding uses DataSeriesPlots(true), while removal, symbol changes and shading
                // call DataSeriesPlots(false).
                AddChartSegment(graph.DataSeriesPlots(true).ToArray());
            }
        }
        public void AddChartSegment(params DataSeriesPlot[] dsps)
        {
            if (Chart == null)
            {
                return;
            }
            foreach (var d in dsps.Select(dsp => dsp.ChartDataSeries))
            {
                // Every series goes into ChartGroups.Group0; the other chart groups receive no
                // data here.
                Chart.ChartGroups.Group0.ChartData.SeriesList.Add(d);
            }
        }

        public void UpdateChartSegments(IEnumerable<VisualizerGraph> graphs = null)
        {
            if (Chart == null)
            {
                return;
            }
            // With no argument, every graph of this track is refreshed.
            graphs = graphs ?? VGraphs;
            foreach (var graph in graphs.Where(vc => vc.VTrack?.Chart != null))
            {
                // The graph's series are removed and then added again, so repeated updates do not
                // duplicate them in Group0.
                RemoveChartSegment(graph.DataSeriesPlots(false).ToArray());
                AddChartSegment(graph.DataSeriesPlots(true).ToArray());
            }
        }

        /// <summary>
        /// Graphs are grouped by their owning track, so each chart refreshes only its own series.
        /// </summary>
        public static void UpdateAllChartSegments(IEnumerable<VisualizerGraph> graphs)
        {
            foreach (var group in graphs.GroupBy(c => c.VTrack))
            {
                group.Key.UpdateChartSegments(group);
            }
        }

        public void RemoveChartSegment(params DataSeriesPlot[] dsps)
        {
            if (Chart == null)
            {
                return;
            }
            foreach (var d in dsps.Select(dsp => dsp.ChartDataSeries))
            {
                // A series not currently in the list is skipped.
                if (Chart.ChartGroups.Group0.ChartData.SeriesList.IndexOf(d) >= 0)
                {
                    Chart.ChartGroups.Group0.ChartData.SeriesList.Remove(d);
                }
            }
        }
        public void TranslateSharedAxis(double amount)
        {
            if (Chart == null)
            {
                return;
            }
            // only the unique axis needs translating
            GetAxisShared().Min -= amount;
            // Subtracting from Min, Max and Origin together moves the visible window without
            // changing its span: Min 100, Max 200 and amount 10 give 90 to 190.
            GetAxisShared().Max -= amount;
            GetAxisShared().Origin -= amount;
        }
        public void DisplayDots(SymbolShapeEnum useDots)
        {
            foreach (VisualizerGraph graph in VGraphs)
            {
                // Choosing Dot also forces symbol size 1; any other shape keeps the existing size.
                if (useDots == SymbolShapeEnum.Dot)
                {
                    graph.DataSeriesPlots(false).ForEach(dsp => dsp.ChartDataSeries.SymbolStyle.Size = 1);
                }
                graph.DataSeriesPlots(false).ForEach(dsp => dsp.ChartDataSeries.SymbolStyle.Shape = useDots);
            }
        }

        /// <summary>
        /// Each shading zone is a polygon built from one curve's points with negative X removed.
        /// Each zone except the last is closed by the next curve's points in reverse order. The
        /// last is closed by two points at the unique axis maximum. Curves are ordered by MaxY, so
        /// with curves A, B and C the zones are A to B, B to C, and C to the axis edge.
        /// </summary>
        public void AddFormationShading(IEnumerable<VisualizerGraph> formationCurves)
        {
            if (Chart == null)
            {
                return;
            }

            // map each formation curve to an alarm zone
            var curves = formationCurves.OrderBy(c => c.MaxY).ToArray();
            for (int i = 0; i < curves.Length; i++)
            {
                var graph = curves[i];
                var dsp = graph.DataSeriesPlots(false).FirstOrDefault();
                // A graph with no series, or whose points all have negative X, gets no zone, but
                // it still counts as a neighbour for the curve before it.
                var points = dsp?.PointData.Where(p => p.X >= 0)?.ToList();
                if (points != null && points.Any())
                {
                    var zone = Chart.ChartArea.PlotArea.AlarmZones.AddNewZone();
                    // The zone is tied to chart group 0, the only group that receives series data.
                    zone.GroupIndex = 0; // use the apppropriate group

                    // color the zone
                    var color = Color.FromName(((DRANEREL.Infrastructure.Color.ColorEnum.Color)graph.Graph.Color).ToString());
                    // fade towards white
                    zone.BackColor = color.FadeToWhite(0.9f);

                    if (i == curves.Length - 1)
                    {
                        // we are on the last one, which fills over to the x-axis
                        var lastX = points.Last().X;
                        var firstX = points.First().X;
                        // Adding the two corners (lastX, max) and (firstX, max) runs the polygon
                        // out to the unique axis maximum and back.
                        var uniqueAxisMax = (float)GetAxisUnique().Max;
                        points.Add(new PointF(lastX, uniqueAxisMax));
                        points.Add(new PointF(firstX, uniqueAxisMax));
                    }
                    else
                    {
                        // close the zone along the next curve
                        var nextGraph = curves[i + 1];
                        // The next curve's points are filtered the same way, and are reversed so
                        // the polygon outline does not cross itself.
                        var nextPoints = nextGraph.DataSeriesPlots(false).First().PointData.Where(p => p.X >= 0);
                        // backwards
                        points.AddRange(nextPoints.Reverse().ToList());
                    }
                    zone.Shape = AlarmZoneShapeEnum.Polygon;
                    zone.PolygonData.PointData.CopyDataIn(points.ToArray());
                    zone.Visible = true;
                }
            }
        }

        public void RemoveFormationShading()
        {
            // This clears every alarm zone on the plot area, not only the formation zones.
            Chart?.ChartArea.PlotArea.AlarmZones.Clear();
        }

        public VisualizerLabel GetLabel(Point mousePosition)
        {
            // The screen position is converted to chart client coordinates. LabelFromCoord then
            // leaves lpi at -1 when no label is under the point.
            var xy = Chart.PointToClient(mousePosition);
            int lpi = -1;
            Chart.ChartLabels.LabelFromCoord(xy.X, xy.Y, ref lpi);
            var labelClicked = lpi < 0 ? null : Chart.ChartLabels.LabelsCollection[lpi];

            if (labelClicked == null)
                return null;

            // Chart labels must be named with their GraphLabel id in Guid form; a name that is not
            // a Guid makes Guid.Parse throw.
            var id = Guid.Parse(labelClicked.Name);
            var graphLabelClicked = GetLabel(id);

            return graphLabelClicked;
        }

        public void RestoreLabels(BuildChartOptions options)
        {
            if (Chart == null)
            {
                return;
            }
            // Existing labels are always cleared, so a false ShowLabels leaves the chart with no
            // labels.
            Chart.ChartLabels.LabelsCollection.Clear();
            if (!options.ShowLabels)
            {
                return;
            }
            foreach (VisualizerLabel vLabel in Labels)
            {
                vLabel.AddLabel();
            }
            Chart.Refresh();
        }
        public VisualizerLabel GetLabel(Guid glID)
        {
            return Labels.FirstOrDefault(vl => vl.GraphLabel.GraphLabelID == glID);
        }

        public VisualizerLabel CreateLabelPreview()
        {
            var emptyId = Guid.Empty;
            // The preview label has an empty id and is not added to Labels, so RestoreLabels will
            // not draw it.
            VisualizerLabel retVal = new VisualizerLabel(new GraphLabel { GraphLabelID = emptyId }, this, VReport);
            return retVal;
        }

        public void ToggleDataSeries(Point xy)
        {
            int gidx = 0, sidx = 0;
            // The legend hit test returns the group and series indices; a miss or a negative index
            // leaves the chart unchanged.
            var regionClicked = Chart.Legend.SeriesFromCoord(xy.X, xy.Y, ref gidx, ref sidx);
            if (!regionClicked) return;
            if (gidx < 0 || sidx < 0) return;

            // The series Tag must hold the graph's Guid, and any other tag is ignored.
            if (!(Chart.ChartGroups[gidx].ChartData[sidx].Tag is Guid graphID))
            {
                return;
            }

            var curve = VGraphs.FirstOrDefault(vg => vg.Graph.GraphID == graphID);
            curve?.ToggleDataSeries();
            // Every label attached to the same graph is toggled along with the series.
            var visibleLabels = Labels.Where(l => l.GraphLabel.GraphID == graphID);
            foreach (var vLabel in visibleLabels)
            {
                vLabel.ToggleVisible();
            }
        }

        #endregion
        #region Scale and Bounds

        public bool InChartBounds(double x, double y)
        {
            // All four bounds are inclusive, so a point exactly on an axis limit counts as inside.
            return x <= GetXAxis().Max &&
                   x >= GetXAxis().Min &&
                   y <= GetYAxis().Max &&
                   y >= GetYAxis().Min;
        }

        /// <summary>
        /// This gives a snapshot of the X axis as it is now, which may differ from the configured
        /// scale after scrolling or zooming.
        /// </summary>
        public Scale GetXScaleFromChart()
        {
            if (Chart == null)
            {
                return null;
            }
            var xAxis = GetXAxis();
            return new Scale
            {
                Inverted = xAxis.Reversed,
                Major = xAxis.UnitMajor,
                Minor = xAxis.UnitMinor,
                Max = xAxis.Max,
                Min = xAxis.Min,
                Origin = xAxis.Origin
            };
        }

        public Scale GetXScaleMinMax()
        {
            if (Chart == null)
            {
                return null;
            }
            // The extents come from graphs flagged IsUsedToSetDefaultScale, or from all graphs if
            // none are flagged. A track with no graphs gets 0 to 100. For example, graphs with
            // MinX 5 and 2 and MaxX 40 and 60 give Min 2 and Max 60.
            var useAsExtents = VGraphs.Where(vg => vg.IsUsedToSetDefaultScale).ToList();
            if (!useAsExtents.Any())
            {
                useAsExtents = VGraphs.ToList();
            }
            if (!useAsExtents.Any())
            {
                return new Scale {Min = 0, Max = 100};
            }
            return new Scale
            {
                Min = useAsExtents.Min(vg => vg.MinX),
                Max = useAsExtents.Max(vg => vg.MaxX),
            };
        }

        public Scale GetYScaleMinMax()
        {
            if (Chart == null)
            {
                return null;
            }
            // This follows the same fallback as GetXScaleMinMax but uses each graph's MinY and
            // MaxY.
            var useAsExtents = VGraphs.Where(vg => vg.IsUsedToSetDefaultScale).ToList();
            if (!useAsExtents.Any())
            {
                useAsExtents = VGraphs.ToList();
            }
            if (!useAsExtents.Any())
            {
                return new Scale{Min = 0, Max = 100};
            }
            return new Scale
            {
                Min = useAsExtents.Min(vg => vg.MinY),
                Max = useAsExtents.Max(vg => vg.MaxY),
            };
        }

        /// <summary>
        /// Like GetXScaleFromChart, this reads the live Y axis values rather than the stored scale.
        /// </summary>
        public Scale GetYScaleFromChart()
        {
            if (Chart == null)
            {
                return null;
            }
            var yAxis = GetYAxis();
            return new Scale
            {
                Inverted = yAxis.Reversed,
                Major = yAxis.UnitMajor,
                Minor = yAxis.UnitMinor,
                Max = yAxis.Max,
                Min = yAxis.Min,
                Origin = yAxis.Origin
            };
        }
        #endregion
        #region Retrieval methods for certain pieces of data
        /// <summary>
        /// Provided a point measured in screen pixels (xy),
        /// returns metadata about the point and the data point
        /// nearest to it on the chart.
        /// </summary>
        public VisualizerPoint GetPoint(Point mousePosition)
        {
            var retVal = new VisualizerPoint { XYCoord = Chart.PointToClient(mousePosition) };
            double xChart = 0, yChart = 0;
            // IsOnChart is the result of converting client pixels to data coordinates in Group0;
            // DataCoord holds the converted values either way.
            retVal.IsOnChart = this.Chart.ChartGroups.Group0.CoordToDataCoord(retVal.XYCoord.X, retVal.XYCoord.Y, ref xChart, ref yChart);
            retVal.DataCoord = new PointD(xChart, yChart);
            var region = Chart.ChartRegionFromCoord(retVal.XYCoord.X, retVal.XYCoord.Y);
            retVal.IsOnLegend = region == ChartRegionEnum.Legend;
            retVal.IsOnPlot = region == ChartRegionEnum.DataArea || region == ChartRegionEnum.PlotArea;

            int seriesIndex = 0, pointIndex = 0, pixelDistanceToDataPoint = 0;

            // The nearest data point is searched in Group0 with the Y coordinate as the focus.
            // NearestPoint stays null when the search fails.
            if (Chart.ChartGroups.Group0.CoordToDataIndex(retVal.XYCoord.X, retVal.XYCoord.Y, CoordinateFocusEnum.YCoord, 
                ref seriesIndex, ref pointIndex, ref pixelDistanceToDataPoint))
            {
                // The series and point indices are used to read the raw X and Y values, which are
                // converted to double for the returned point.
                var seriesClicked = Chart.ChartGroups.Group0.ChartData.SeriesList[seriesIndex];
                var dataPoint = new PointD(Convert.ToDouble(seriesClicked.X[pointIndex]), Convert.ToDouble(seriesClicked.Y[pointIndex]));
                // Graph is the wrapper whose plots contain the clicked series, or null when no
                // graph of this track owns it.
                retVal.NearestPoint = new VisualizerNearestPoint
                {
                    Distance = pixelDistanceToDataPoint,
                    SeriesIndex = seriesIndex,
                    PointIndex = pointIndex,
                    DataPoint = dataPoint,
                    Graph = VGraphs.Find(vg => vg.Contains(seriesClicked)),
                };
            }
            return retVal;
        }
        public Axis GetXAxis()
        {
            return Chart.ChartArea.AxisX;
        }
        public Axis GetYAxis()
        {
            return Chart.ChartArea.AxisY;
        }
        /// <summary>
        /// For horizontal tracks, this returns the XAxis.
        /// For vertical tracks, this returns the YAxis.
        /// </summary>
        public Axis GetAxisShared()
        {
            return IsVertical ? GetYAxis() : GetXAxis();
        }
        /// <summary>
        /// For horizontal tracks, this returns the YAxis.
        /// For vertical tracks this returns the XAxis.
        /// </summary>
        public Axis GetAxisUnique()
        {
            return IsVertical ? GetXAxis() : GetYAxis();
        }
        #endregion
        #endregion
    }
}
