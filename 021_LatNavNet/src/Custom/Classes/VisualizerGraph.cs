/*
 * Turns one chart graph into one or more C1Chart series, with each series coloured by a depth
 * segment. The constructor picks one IGraphData source based on the graph's coordinates, keys or
 * definition ID, and falls back to the standard source. DataSeriesPlots rebuilds the series from
 * that source. It collects a default segment, any per-track user colour segments and an optional
 * dynamic override segment, reconciles them with FixOverlap, and slices the X/Y arrays into
 * DataSeriesPlot objects held in _colorSegs. The dynamic-mode fields affect both the override
 * segment and which segments are dimmed. Chart points are mapped back to rows of the memory
 * manager tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1Chart;
using static DRANEREL.Infrastructure.Color.ColorEnum;
using Color = System.Drawing.Color;
using Graph = DRANEREL.Charting.Entity.Graph;
using GraphDefinition = DRANEREL.Charting.Entity.GraphDefinition;
using GraphKey = DRANEREL.Charting.Entity.GraphKey;
using DRANEREL.Application.Overlap;
using DRANEREL.Charting.Entity;
using Scale = DRANEREL.Application.Charting.Scale;
using XAxis = DRANEREL.Charting.Entity.XAxis;

namespace LatNavNet.Custom.Classes
{
    public class VisualizerGraph
    {
        /// <summary>
        /// Plots from the most recent rebuild; returned as is when no rebuild is asked for, and
        /// searched by Contains, ToggleDataSeries and GetPointDataFromChartPoint.
        /// </summary>
        private readonly List<DataSeriesPlot> _colorSegs = new List<DataSeriesPlot>();
        private readonly FixOverlap _fixOverlap = new FixOverlap();

        /// <summary>
        /// Dynamic window and dimming flags; they are read only while _useDynamicSegments is true.
        /// </summary>
        private double _dynamicStart;
        private double _dynamicEnd;
        private bool _transparentBefore;
        private bool _transparentAfter;
        private bool _useDynamicSegments;

        /// <summary>
        /// Set once in the constructor and never null afterwards, because of the standard fallback.
        /// </summary>
        private readonly IGraphData _graphData;

        public VisualizerGraph(VisualizerTrack vTrack, Graph graph)
        {
            Graph = graph;
            VTrack = vTrack;

            // The checks run in a fixed order and the first match wins. Coordinates beat every
            // key, so a graph with coordinates and an offset key gets GraphDataWithCoordinates.
            var graphKeys = graph.GetGraphKeyCollection().ToList();
            if (graph.GetGraphCoordinates().Any())
            {
                _graphData = new GraphDataWithCoordinates(Graph);
            }
            else
                //If Offset is turned on, store that value and use that offset everytime the graph is used
                if (graphKeys.Any((gk) => gk.KeyName == GraphKey.KeyOffsetID))
                {
                    _graphData = new GraphDataOffset(graph);
                }
                else if (graphKeys.Any((gk) => gk.KeyName == GraphKey.KeySeriesDataColumnID))
                {
                    _graphData = new GraphDataSeriesDataColumn(graph);
                }
                // If formation assignment is turned on, use the Formation Boundary data.
                else if (graphKeys.Any((gk) => gk.KeyName == GraphKey.KeyFormationID))
                {
                    // On the TSP X axis the formation source also receives this VisualizerGraph;
                    // any other axis uses the TVD variant.
                    if (Graph.Track.EffectiveXAxisID == XAxis.XAxisTspID)
                        _graphData = new GraphDataFormation(Graph, this);
                    else
                        _graphData = new GraphDataFormationTVD(Graph);
                }
                else if (GraphDefinition.FaultIDs.Contains(graph.GraphDefinitionID))
                {
                    _graphData = new GraphDataPlotFault(Graph);
                }
                else if (GraphDefinition.PlanIDs.Contains(graph.GraphDefinitionID))
                {
                    _graphData = new GraphDataPlan(Graph);
                }
                else if (GraphDefinition.DipIDs.Contains(graph.GraphDefinitionID))
                {
                    _graphData = new GraphDataDip(Graph);
                }

            // Reached when nothing above matched, including graphs with none of the listed keys or
            // definition IDs.
            if (_graphData == null)
            {
                _graphData = new GraphDataStandard(graph);
            }
        }

        public Graph Graph { get; }
        public VisualizerTrack VTrack { get; }
        public bool SupportsShading => _graphData.SupportsShading;
        public bool IsUsedToSetDefaultScale => _graphData.IsUsedToSetDefaultScale;
        public bool IsStandard => _graphData.IsStandard;
        public bool IsOffset => _graphData.IsOffset;

        public IEnumerable<DataSeriesPlot> DataSeriesPlots(bool rebuildData)
        {
            // Before the first rebuild this returns an empty list.
            if (!rebuildData) { return _colorSegs; }

            // The source data is reset before segments are rebuilt, so the slices below are cut
            // from fresh X/Y arrays.
            _graphData.ResetData();
            CreateSegments();
            return _colorSegs;
        }

        /// <summary>
        /// Stores the window and dimming flags, then asks the track to redraw only this graph.
        /// </summary>
        public void TurnOnDynamicMode(double start, double end, bool hideBefore, bool hideAfter)
        {
            _useDynamicSegments = true;
            _dynamicStart = start;
            _dynamicEnd = end;
            _transparentBefore = hideBefore;
            _transparentAfter = hideAfter;
            VTrack.UpdateChartSegments(new[] { this });
        }

        public void TurnOffDynamicMode()
        {
            _useDynamicSegments = false;
            _dynamicStart = 0;
            // The end goes back to double.MaxValue, the widest possible window.
            _dynamicEnd = double.MaxValue;
            _transparentBefore = false;
            _transparentAfter = false;
            VTrack.UpdateChartSegments(new[] { this });
        }

        private void CreateSegments()
        {
            // When there is no data, the list from the previous build is left as is.
            if (!_graphData.HasData) { return; }

            var allSegments = GetAllColorSegments();
            // FixOverlap gets the catch-all default segment plus every user and override segment;
            // ColorSegment supplies ItemEqual and Copy for this step.
            var fixedSegments = _fixOverlap.FixOverlaps(allSegments).ToList();
            CreateColorSegments(fixedSegments);
        }

        private void CreateColorSegments(List<ColorSegment> segments)
        {
            _colorSegs.Clear();

            bool inLegend = true;
            // Plots are built in StartDepth order, so the first plot created is the shallowest one
            // and it is the only one that can get a legend entry.
            foreach (var segmentColor in segments.OrderBy(c => c.StartDepth))
            {
                // For data that is not standard, every slice starts at index 0 whatever its start
                // depth.
                var firstIdx = IsStandard ? _graphData.GetXIndexForMeasureDepth(segmentColor.StartDepth) : 0;
                // A segment with no EndDepth runs to the last sample.
                var lastIdx = segmentColor.EndDepth != null ? _graphData.GetXIndexForMeasureDepth(segmentColor.EndDepth.Value) :
                    _graphData.XData.Length - 1;
                // Clamps the end index so the Array.Copy calls below stay inside XData.
                lastIdx = Math.Min(lastIdx, _graphData.XData.Length - 1);


                // A segment that resolves to a single point or an empty range is skipped. Both
                // ends are inclusive, so neighbouring slices share their boundary point. For
                // example, firstIdx 10 and lastIdx 20 gives count 11.
                if (firstIdx < lastIdx)
                {
                    var count = lastIdx - firstIdx + 1;
                    var xdata = new double[count];
                    var ydata = new double[count];


                    Array.Copy(_graphData.XData, firstIdx, xdata, 0, count);
                    Array.Copy(_graphData.YData, firstIdx, ydata, 0, count);

                    var chartSeries = new ChartDataSeries();
                    // Tagging with the graph ID lets a chart series be traced back to its graph.
                    chartSeries.Tag = Graph.GraphID;

                    var colorRgb = segmentColor.LineColor;
                    // Dimmed as before the window when it ends at or above _dynamicStart. A null
                    // EndDepth compares false, so open-ended segments are never dimmed here. With
                    // a start of 1000, a segment ending at 950 is dimmed.
                    colorRgb =
                        _useDynamicSegments && _transparentBefore &&
                        segmentColor.EndDepth <= _dynamicStart
                            ? MakeColorTransparent(segmentColor.LineColor)
                            : colorRgb;
                    // The after-window test runs second and uses the original colour. A segment
                    // starting at or below _dynamicEnd is dimmed.
                    colorRgb =
                        _useDynamicSegments && _transparentAfter &&
                        segmentColor.StartDepth >= _dynamicEnd
                            ? MakeColorTransparent(segmentColor.LineColor)
                            : colorRgb;

                    // firstIdx travels with the slice. GetPointDataFromChartPoint later adds
                    // StartIndex to a point index to reach the full-data row.
                    DataSeriesPlot dsp = new DataSeriesPlot(chartSeries, xdata, ydata, firstIdx);
                    dsp.UpdateSeriesData();

                    FormatChartDataSeries(dsp, colorRgb, inLegend);
                    // Only the first plot built is offered for the legend.
                    inLegend = false;

                    _colorSegs.Add(dsp);
                }
            }
        }

        private List<ColorSegment> GetAllColorSegments()
        {
            // The default segment starts at depth 0 and has no end, so it covers the whole graph
            // until other segments are laid over it.
            List<ColorSegment> allSegments = new List<ColorSegment>
            {
                //Add the graph's default segment
                new ColorSegment
                {
                    StartDepth = 0,
                    LineColor = GetGraphColor()
                }
            };

            if (_graphData.CanHaveSegmentColors)
            {
                // Dynamic graph definitions also take report-wide settings whose TrackID is null.
                // Other graphs take only settings for their own track.
                var includeTrackDefault = GraphDefinition.DynamicIDs.Contains(Graph.GraphDefinitionID);

                var maybeUserSettings = VTrack.VReport.Report.ColorUserSettings
                    .Where(cus => (includeTrackDefault && (cus.TrackID == null)) || cus.TrackID == Graph.TrackID)
                    .Where(cus => cus.ColorDynamicSegments != null);
                var userSettings = maybeUserSettings.ToList();

                if (userSettings.Any())
                {
                    allSegments.AddRange(userSettings
                        .SelectMany(cus => cus.ColorDynamicSegments)
                        .Select((cds) => new ColorSegment
                        {
                            LineColor = cds.LineColor,
                            StartDepth = cds.StartMeasureDepth,
                            EndDepth = cds.EndMeasureDepth,
                        })
                        .ToList());
                }
            }

            //If there's an override value, add that to the collection
            if (_useDynamicSegments)
            {
                // The override segment covers the dynamic window and is flagged so the overlap
                // step can tell it apart.
                allSegments.Add(new ColorSegment
                {
                    IsOverride = true,
                    StartDepth = _dynamicStart,
                    EndDepth = _dynamicEnd,
                    LineColor = GetDynamicColorForGraph()
                });
            }

            return allSegments;
        }

        private int GetGraphColor()
        {
            string colorName;
            // Graph.Color holds either a value defined in ColorEnum.Color, which is resolved by
            // name through System.Drawing.Color, or a raw ARGB value that is returned unchanged.
            if (Enum.IsDefined(typeof(DRANEREL.Infrastructure.Color.ColorEnum.Color), Graph.Color))
            {
                colorName = ((DRANEREL.Infrastructure.Color.ColorEnum.Color)Graph.Color).ToString();
            }
            else
            {
                return Graph.Color;
            }

            var color = Color.FromName(colorName);
            return color.ToArgb();
        }

        private int MakeColorTransparent(int cArgb)
        {
            var c = Color.FromArgb(cArgb);
            // Keeps RGB and scales alpha to a tenth, truncating. Alpha 255 becomes 25.
            return Color.FromArgb((int) (c.A * 0.1), c.R, c.G, c.B).ToArgb();
        }

        private int GetDynamicColorForGraph()
        {
            // BlueViolet is the default. Up TSP logs switch to LawnGreen and down TSP logs to Red.
            var dynamicColor = Color.BlueViolet.ToArgb();
            if (GraphDefinition.UpTSPLogIDs.Contains(Graph.GraphDefinitionID))
            {
                dynamicColor = Color.LawnGreen.ToArgb();
            }
            else if (GraphDefinition.DownTSPLogIDs.Contains(Graph.GraphDefinitionID))
            {
                dynamicColor = Color.Red.ToArgb();
            }

            return dynamicColor;
        }


        private LinePatternEnum GetCurveLineStyle(int style)
        {
            // Maps the stored style number to a C1 pattern. ShortDash shares Dash, and any unknown
            // value draws solid.
            switch ((LineStyle) style)
            {
                case LineStyle.None:
                    return LinePatternEnum.None;
                case LineStyle.Solid:
                    return LinePatternEnum.Solid;
                case LineStyle.Dots:
                    return LinePatternEnum.Dot;
                case LineStyle.Dash:
                case LineStyle.ShortDash:
                    return LinePatternEnum.Dash;
                case LineStyle.DashDot:
                    return LinePatternEnum.DashDot;
                case LineStyle.DashDotDot:
                    return LinePatternEnum.DashDotDot;
                default:
                    return LinePatternEnum.Solid;
            }
        }

        private void FormatChartDataSeries(DataSeriesPlot dsp, int colorRgb, bool inLegend)
        {
            ChartDataSeries cds = dsp.ChartDataSeries;
            cds.Label = Graph.Description;

            // Every segment shares the graph's pattern, weight, label and fit type; only the
            // colour differs between segments.
            cds.LineStyle.Pattern = GetCurveLineStyle(Graph.LineStyle);
            cds.LineStyle.Thickness = Graph.LineWeight;
            cds.LineStyle.Color = Color.FromArgb(colorRgb);

            cds.SymbolStyle.Color = Color.FromArgb(colorRgb);
            // Dots appear when either the app-wide setting or the graph's own flag is on. The size
            // is LineWeight + 1, so weight 2 gives dots of 3.
            cds.SymbolStyle.Size = Properties.Settings.Default.UseDots || Graph.UseDots ? Graph.LineWeight + 1 : 0;
            cds.SymbolStyle.Shape = Properties.Settings.Default.UseDots || Graph.UseDots
                ? SymbolShapeEnum.Dot
                : SymbolShapeEnum.None;

            cds.FitType = _graphData.FitType;
            // A legend entry needs both the first-plot flag and the plot being visible in the
            // current track scale.
            cds.LegendEntry = inLegend && IsOnChart(dsp);
        }

        private bool IsOnChart(DataSeriesPlot dsp)
        {
            var vscale = VTrack.Scale;
            // The plot counts as visible only when both its X range and its Y range touch the
            // matching scale.
            return IsOnChart(dsp.MinX, dsp.MaxX, vscale.XScale) && IsOnChart(dsp.MinY, dsp.MaxY, vscale.YScale);
        }

        private bool IsOnChart(double min, double max, Scale scale)
        {
            // Overlap test: true if either scale end falls inside [min, max], or the range lies
            // wholly inside the scale. A range of 100–200 on a 150–300 scale is true because 150
            // lies in it.
            return Between(scale.Min, min, max, true) ||
                   Between(scale.Max, min, max, true) ||
                   Inside(min, max, scale.Min, scale.Max);
        }

        private bool Inside(double min, double max, double scaleMin, double scaleMax)
        {
            return (min >= scaleMin) && (min <= scaleMax) &&
                   (max >= scaleMin) && (max <= scaleMax);
        }

        private bool Between(double num, double lower, double upper, bool inclusive = true)
        {
            // Both comparisons include the bounds when inclusive is true, which is the default.
            return inclusive
                ? lower <= num && num <= upper
                : lower < num && num < upper;
        }

        //Returns the Minimum Y Value 
        public double MinY => _graphData.MinY;

        //Returns the Maximum Y Value 
        public double MaxY => _graphData.MaxY;

        //Returns the Minimum X Value 
        public double MinX => _graphData.MinX;

        //Returns the Maximum X Value 
        public double MaxX => _graphData.MaxX;

        public bool IsDependentOnAxisToPopulate => _graphData.IsDependentOnAxisToPopulate;

        public string CheckForErrors()
        {
            return _graphData.CheckForErrors();
        }

        public bool Contains(ChartDataSeries series)
        {
            // Matches by reference identity, so only series objects created by this graph's last
            // build count.
            return _colorSegs.Any(dsp => ReferenceEquals(dsp.ChartDataSeries, series));
        }

        public void ToggleDataSeries()
        {
            // Each series is flipped on its own, so series that start out of step stay out of
            // step.
            foreach (var dsp in _colorSegs)
            {
                var cds = dsp.ChartDataSeries;
                cds.Display = cds.Display == SeriesDisplayEnum.Shown ? SeriesDisplayEnum.Hidden : SeriesDisplayEnum.Shown;
            }
        }

        public PointData GetPointDataFromChartPoint(int seriesIndex, int pointIndex)
        {
            PointData pd = new PointData();
            // Offset graphs use pointIndex directly as the row in the offset table. The key value
            // must parse as a Guid.
            if (IsOffset) //Then the X values are measure depths.
            {
                string idStr = Graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeyOffsetID).Value;
                Guid id = new Guid(idStr);

                OffsetData offset = modMain.MemoryManager.OffsetsManager[id];
                if (offset != null)
                {
                    pd.MeasureDepth = Convert.ToDouble(offset.DataTable.Rows[pointIndex][MemoryManager.TableColumns.MeasureDepth.ToString()]);
                }
            }
            else if (IsStandard)
            {
                // seriesIndex is looked up in chart group 0's series list, which is then matched
                // to one of this graph's plots.
                ChartDataSeries cds = VTrack.Chart.ChartGroups.Group0.ChartData.SeriesList[seriesIndex];

                DataSeriesPlot dsp = _colorSegs.FirstOrDefault(c => ReferenceEquals(c.ChartDataSeries, cds));

                // If the series is not one of this graph's plots, no start offset is added. With
                // StartIndex 40 and pointIndex 5, row 45 is read.
                var index = pointIndex + (dsp?.StartIndex ?? 0);
                // Clamps the row to the last row in the curve table.
                index = Math.Min(index, modMain.MemoryManager.CurveDataTable.Rows.Count - 1);

                // Measure depth is cast directly. TVD, VS and dip use as, which yields null for
                // DBNull. TSP variance and gamma test for DBNull explicitly.
                pd.MeasureDepth = (double?)modMain.MemoryManager.CurveDataTable.Rows[index][MemoryManager.TableColumns.MeasureDepth];
                pd.TrueVerticalDepth = modMain.MemoryManager.CurveDataTable.Rows[index][MemoryManager.TableColumns.WB_TVD_Gamma] as double?;
                pd.VerticalSection = modMain.MemoryManager.CurveDataTable.Rows[index][MemoryManager.TableColumns.WB_VS_Gamma] as double?;
                pd.Dip = modMain.MemoryManager.CurveDataTable.Rows[index][MemoryManager.TableColumns.Dip] as double?;
                var tspVar = modMain.MemoryManager.CurveDataTable.Rows[index][MemoryManager.TableColumns.WB_Variance_From_TSP_0];
                var ga = modMain.MemoryManager.CurveDataTable.Rows[index][MemoryManager.TableColumns.WB_Gamma_Ray];

                pd.TSP = Convert.IsDBNull(tspVar) ? (double?)null : (double)tspVar;
                pd.Gamma = Convert.IsDBNull(ga) ? (double?)null : (double)ga;
            }

            return pd;
        }

        /// <summary>
        /// Overlap item for one coloured depth range. A null EndDepth means the range is
        /// open-ended.
        /// </summary>
        private class ColorSegment : IOverlapItem<ColorSegment>
        {
            public int LineColor { get; set; }
            public double StartDepth { get; set; }
            public double? EndDepth { get; set; }

            public bool IsOverride { get; set; }

            /// <summary>
            /// Two segments count as equal when their colours match; their depths are not compared.
            /// </summary>
            public bool ItemEqual(ColorSegment rhs)
            {
                return (LineColor == rhs.LineColor);
            }

            /// <summary>
            /// Produces a piece of this segment over a new depth range and keeps its colour and
            /// override flag.
            /// </summary>
            public ColorSegment Copy(double startDepth, double? endDepth)
            {
                return new ColorSegment
                {
                    StartDepth = startDepth,
                    EndDepth = endDepth,
                    LineColor = LineColor,
                    IsOverride = IsOverride
                };
            }
        }

    }

    /// <summary>
    /// Immutable pair of X and Y doubles.
    /// </summary>
    public struct PointD
    {
        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }

}
