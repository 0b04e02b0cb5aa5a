/*
 * Shows one visualizer report as chart controls split between a horizontal-track panel and a
 * vertical-track panel, beside an optional header of rotated labels, and routes mouse and
 * context-menu actions to the report, the shared memory manager and other open forms. The
 * constructor registers the form in a global list and subscribes to TSP changes. Load sets the
 * zoom to 1 and calls DisplayCharts, which rebuilds the charts, rewires the mouse handlers,
 * redraws the header and lays out the panels through SetupChartPanels. Mouse down, move and up
 * share state: down records the start, move pans or drags a label, and up commits the drag or acts
 * on the clicked point, legend or empty area. Right-clicks store the clicked track, graph, depth,
 * point and label in the _mnu fields, so the menu handlers act on the last right-clicked place,
 * and scale edits rebuild everything through RefreshCharts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1Ribbon;
using General.Utilities;
using DRANEREL.Application.Charting;
using DRANEREL.Application.Reports;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure;
using DRANEREL.Infrastructure.Color;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using LatNavNet.Custom.Classes;
using LatNavNet.Properties;
using log4net;

namespace LatNavNet
{
    public partial class frmChartsDisplay : FormBase
    {
        #region Fields

        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmChartsDisplay));

        /// <summary>
        /// Sentinel Y value. A nearest point whose Y reaches this is not treated as a hit: MouseUp
        /// tests for equality with it, MouseMove tests for being below it.
        /// </summary>
        private const double HugeVal = 1.0E+308;
        /// <summary>
        /// Hit radius for the nearest point, scaled by ZoomFactor. At zoom 1.5 a point counts as
        /// under the cursor when its reported distance is 3 or less.
        /// </summary>
        private const int Closeness = 2; // proximity factor for cursor-to-curve

        /// <summary>
        /// Persists label moves at the end of a drag and deletes labels from the store.
        /// </summary>
        private readonly LabelEditService _labelEditService = new LabelEditService();
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();
        /// <summary>
        /// Last screen mouse position seen while the left button is held. It is updated on every
        /// move event, so panning and label drags use the delta since the previous event, not the
        /// delta since the press.
        /// </summary>
        private Point _scrollPosition;
        /// <summary>
        /// Data coordinate under the mouse at the previous drag step, advanced the same way as
        /// _scrollPosition, so label moves are incremental in data units too.
        /// </summary>
        private PointD _dataPosition;

        /// <summary>
        /// Stays true for an ordinary close, so the reports list reopens when the last charts form
        /// goes away. Close(false) turns this off.
        /// </summary>
        private bool _openReportSelect = true;
        /// <summary>
        /// Y of the nearest point from the latest hit test. It is also shown in the hover tooltip.
        /// </summary>
        private double _holdY;
        /// <summary>
        /// Start and end depths of a two-click colour segment. They are ordered before saving.
        /// </summary>
        private double _pointAmd;
        private double _pointBmd;
        private double _xVal;
        /// <summary>
        /// In colour-segment mode this is true after the first click and false again after the
        /// second.
        /// </summary>
        private bool _needSecondPoint;
        /// <summary>
        /// While true, MouseMove does not change the form cursor. The end of a colour segment
        /// clears it.
        /// </summary>
        private bool _changeCursorHand;
        /// <summary>
        /// Ratio of the zoomed charts panel to its parent along the zoom axis. A value of 1 means
        /// the charts exactly fill the view.
        /// </summary>
        private double _zoomFactor;
        /// <summary>
        /// The fields from here to _mnuLabel hold the context captured by the last point click or
        /// right-click. The context-menu handlers read these fields, so they always act on that
        /// last clicked place.
        /// </summary>
        private VisualizerGraph _mnuGraph;
        private Guid _offsetID;
        private frmColorSegment _colorForm;
        private double? _mnuDepth;
        private VisualizerTrack _mnuTrack;
        private Point _mnuPoint;
        private VisualizerLabel _mnuLabel;
        /// <summary>
        /// Set by MouseMove once a label has actually been dragged. MouseUp checks it to save the
        /// move instead of treating the release as a click.
        /// </summary>
        private bool _movingLabel;

        #endregion

        #region Constructors

        /// <summary>
        /// Joins the global form list before the controls exist. FormClosing removes it again and
        /// also drops the TSP subscription.
        /// </summary>
        public frmChartsDisplay(VisualizerReport report)
        {
            modMain.FrmChartsDisplayList.Add(this);
            VReport = report;
            IsModeColorSegment = false;
            InitializeComponent();
            // Unsubscribed in FormClosing. Without that, the memory manager would keep calling
            // into a closed form.
            modMain.MemoryManager.TSPChanged += MemoryManager_TSPChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Settings key unique to this report's ID.
        /// </summary>
        public override string FormNameForSettings => $"fcd_{VReport.ReportID}";

        /// <summary>
        /// Shared default key built from the horizontal axis ID, or from the vertical Y axis ID
        /// when the former is null.
        /// </summary>
        public override string FormNameForSettingsDefault => $"fcddef_{VReport.Report.XAxisID ?? VReport.Report.VerticalYAxisID}";

        public double ZoomFactor
        {
            get => _zoomFactor;
            // Every change, including the reset to 1 in Load, pushes the new value to the main
            // form's zoom combo.
            private set
            {
                _zoomFactor = value;
                modMain.FrmMainForm.SetComboZoom();
            }
        }

        /// <summary>
        /// Set from outside the form. When true, left clicks on standard-graph points collect the
        /// two depths of a colour segment instead of acting only as point selections.
        /// </summary>
        public bool IsModeColorSegment { private get; set; }

        /// <summary>
        /// DisplayCharts replaces this with the memory manager's instance that has the same
        /// ReportID.
        /// </summary>
        public VisualizerReport VReport { get; private set; }

        /// <summary>
        /// When header drawn, no need to do it again. We *clear controls*
        /// and mark flag false on report select, etc., if to refresh.
        /// </summary>
        private bool HeaderIsDrawn { get; set; }

        /// <summary>
        /// Left button only, and only for a chart hosted in a Panel. It records the track, the
        /// starting screen position and any label under the cursor. A non-null label makes
        /// MouseMove drag that label; a null label makes it pan the view.
        /// </summary>
        private void chtChart2D_MouseDown(object sender, MouseEventArgs e)
        {
            var chart = sender as Control;
            if (!(chart?.Parent is Panel panel))
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // First throws for a chart that is not in the report. This handler is attached in
            // DisplayCharts only to charts taken from AllTracks.
            var track = VReport.AllTracks.First(c => c.Chart == chart);

            _mnuTrack = track;
            _scrollPosition = MousePosition;
            _mnuLabel = _mnuTrack.GetLabel(MousePosition);
            if (_mnuLabel != null)
            {
                UpdateLabelAddForm(_mnuLabel.GraphLabel, track);
            }

            // The drag baseline is refreshed only when the press is inside the plot area.
            // Otherwise the earlier value is kept.
            var vp = _mnuTrack.GetPoint(MousePosition);
            if (vp.IsOnChart)
            {
                _dataPosition = vp.DataCoord;
            }

            panel.Cursor = Cursors.Hand;
        }

        protected override Point? DefaultLocation => GetTopLeftLocation();

        #region Zoom

        /// <summary>
        /// Converts an absolute zoom into a factor relative to the current one. From 1.5 to 3: (3 −
        /// 1.5) / 1.5 + 1 = 2. This needs a non-zero ZoomFactor, which holds once Load has set it
        /// to 1.
        /// </summary>
        public void ZoomTo(double absoluteFactor, bool widthOnly)
        {
            var relativeFactor = (absoluteFactor - ZoomFactor) / ZoomFactor + 1;

            AdjustChartsPanelAndScroll(relativeFactor, widthOnly, GetDefaultZoomPanel());
        }

        /// <summary>
        /// Enlarges the default panel by 10% along its zoom axis, keeping the view centred.
        /// </summary>
        public void ZoomIn(bool widthOnly)
        {
            AdjustChartsPanelAndScroll(1.1, widthOnly, GetDefaultZoomPanel());
        }

        /// <summary>
        /// Keeps the centre of the view fixed while zooming. The centre is read in content
        /// coordinates before resizing, scaled by the requested factor, and the panel is then
        /// scrolled so that the scaled point sits in the middle.
        /// </summary>
        private void AdjustChartsPanelAndScroll(double factor, bool widthOnly, TableLayoutPanel chartsPanel)
        {
            var scrollPanel = chartsPanel.Parent as Panel;
            var viewCenter = GetViewableCenterOfChart(scrollPanel);
            AdjustChartsPanel(factor, widthOnly, chartsPanel);
            var newCenter = GetNewPoint(viewCenter, factor);
            ScrollToCenter(scrollPanel, newCenter);
        }

        /// <summary>
        /// Resizes a charts panel by the factor along its main axis and never lets it shrink below
        /// its parent. ZoomFactor becomes the new extent divided by the parent's extent. Example:
        /// parent 600 wide, panel 600 wide, factor 1.1 gives width 660 and ZoomFactor 1.1. The
        /// height scales by the same ratio unless widthOnly is set.
        /// </summary>
        private void AdjustChartsPanel(double factor, bool widthOnly, TableLayoutPanel chartsPanel)
        {
            var parentDiv = chartsPanel.Parent;
            var parentSize = parentDiv.Size;
            int newWidth, newHeight;
            DockStyle dock;

            // The vertical-track panel zooms along its height; any other panel zooms along its
            // width.
            if (chartsPanel != pnlVerticalCharts)
            {
                // The Math.Max stops zooming out at the parent's size. A 620-wide panel in a
                // 600-wide parent at factor 0.9 gives 558, which is raised to 600.
                newWidth = Math.Max(parentSize.Width, (int) Math.Round(chartsPanel.Width*factor));
                ZoomFactor = newWidth/(parentDiv.Width*1.0);
                // The cross-axis ratio is taken from the width actually reached after clamping,
                // not from the requested factor.
                var yFactor = newWidth/(chartsPanel.Width*1.0);
                var useFactor = widthOnly ? 1 : yFactor;
                newHeight = Math.Max(parentSize.Height, (int) Math.Round(chartsPanel.Height*useFactor));
                // When only the width overflows, a horizontal scrollbar appears and takes height.
                // Subtracting its height keeps a vertical scrollbar from appearing as well.
                if (newHeight == parentSize.Height && newWidth > parentSize.Width)
                {
                    newHeight -= SystemInformation.HorizontalScrollBarHeight;
                }

                // Dock None lets a panel larger than its parent be scrolled. Fill, used when it
                // fits, makes it follow the parent's size again.
                dock = newWidth > parentSize.Width
                    ? DockStyle.None
                    : DockStyle.Fill;
            }
            else
            {
                // Mirror of the branch above for the vertical-track panel: height is the zoom axis
                // and the vertical scrollbar width is the allowance.
                newHeight = Math.Max(parentSize.Height, (int) Math.Round(chartsPanel.Height*factor));
                ZoomFactor = newHeight/(parentDiv.Height*1.0);
                var xFactor = newHeight/(chartsPanel.Height*1.0);
                var useFactor = widthOnly ? 1 : xFactor;
                newWidth = Math.Max(parentSize.Width, (int) Math.Round(chartsPanel.Width*useFactor));
                if (newWidth == parentSize.Width && newHeight > parentSize.Height)
                {
                    newWidth -= SystemInformation.VerticalScrollBarWidth;
                }

                dock = newHeight > parentSize.Height
                    ? DockStyle.None
                    : DockStyle.Fill;
            }

            // The dock style is applied before the size. Under Fill, the layout engine overrides
            // the explicit width and height.
            chartsPanel.Dock = dock;
            chartsPanel.Width = newWidth;
            chartsPanel.Height = newHeight;
        }

        /// <summary>
        /// Scales both coordinates, with rounding. (100, 50) at factor 1.1 becomes (110, 55).
        /// </summary>
        private Point GetNewPoint(Point current, double factor)
        {
            var y = (int) Math.Round(current.Y*factor);
            return new Point((int) Math.Round(current.X*factor), y);
        }

        /// <summary>
        /// Prefers the horizontal panel whenever it holds any chart, so zoom commands act on it
        /// when both panels are in use.
        /// </summary>
        private TableLayoutPanel GetDefaultZoomPanel()
        {
            return pnlHorizontalCharts.Controls.Count > 0
                ? pnlHorizontalCharts
                : pnlVerticalCharts;
        }

        /// <summary>
        /// Shrinks the default panel by 10%. AdjustChartsPanel stops it at the parent's size.
        /// </summary>
        public void ZoomOut(bool widthOnly)
        {
            AdjustChartsPanelAndScroll(0.9, widthOnly, GetDefaultZoomPanel());
        }

        #endregion

        /// <summary>
        /// Handles a release in a fixed order: finish a label drag; otherwise hit-test and act on a
        /// nearby point (offset, standard or other graph); otherwise toggle a legend entry;
        /// otherwise handle a click on the empty area.
        /// </summary>
        private void chtChart2D_MouseUp(object eventSender, MouseEventArgs eventArgs)
        {
            var chart = (Control) eventSender;
            // Charts that belong to no track of this report are ignored.
            var track = VReport.AllTracks.FirstOrDefault(c => c.Chart == chart);
            if (track == null)
            {
                return;
            }

            // A drag only happened if MouseMove set the flag. The final position is saved, labels
            // are redrawn with the current display settings, and the method returns so the release
            // is not also treated as a click.
            if (_movingLabel)
            {
                var labelLocation = _mnuLabel.GetChartLabelLocation();
                _labelEditService.SaveLabelMove(_mnuLabel.GraphLabel, labelLocation);
                _movingLabel = false;
                track.RestoreLabels(new BuildChartOptions
                {
                    ShowLegend = Settings.Default.ShowLegends,
                    ShowShading = Settings.Default.ShowShading,
                    ShowLabels = Settings.Default.ShowLabels
                });
                UpdateLabelAddForm(_mnuLabel.GraphLabel, track);
                return;
            }

            // Uses the same screen position form that MouseDown passes to the track for
            // hit-testing and label lookup.
            var mousePos = MousePosition;
            var vp = track.GetPoint(mousePos);
            var label = track.GetLabel(mousePos);
            var hasLabel = label != null;
            var isOnLegend = vp.IsOnLegend;
            var isOnChart = vp.IsOnChart;
            try
            {
                // _holdY is updated for any nearest point inside the plot, even one too far away
                // to count as a hit. The next test reads it.
                if (isOnChart)
                {
                    if (vp.NearestPoint != null)
                    {
                        _holdY = vp.NearestPoint.DataPoint.Y;
                    }
                }

                // A point counts as clicked only within Closeness × ZoomFactor and when its Y is
                // not the HugeVal sentinel.
                if (isOnChart && vp.NearestPoint != null && vp.NearestPoint.Distance <= Closeness*ZoomFactor &&
                    !_doubleUtility.Equals(_holdY, HugeVal))
                {
                    _xVal = vp.NearestPoint.DataPoint.X;

                    if (eventArgs.Button == MouseButtons.Left)
                    {
                        // A left click on a point feeds the label form either the label under the
                        // cursor or the data coordinate. This only has an effect while that form
                        // is visible.
                        UpdateLabelAddForm(label?.GraphLabel, vp.DataCoord, track, false);
                    }

                    var vc = vp.NearestPoint.Graph;
                    // Offset graphs get their own handling only when the CanSelectOffset setting
                    // allows it. Otherwise an offset graph falls through to the IsStandard test.
                    if (vc.IsOffset && Settings.Default.CanSelectOffset)
                    {
                        // The offset ID is read from the graph's key collection. A missing key
                        // makes First throw, which the outer catch logs.
                        var offsetData = modMain.MemoryManager.OffsetsManager[new Guid(
                            vc.Graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeyOffsetID).Value)];
                        // A right-click stores the depth, graph, offset ID, track, point and label
                        // for the offset menu, hides the tooltip, and relabels Add/Edit Label and
                        // shows Delete Label according to whether a label is under the cursor.
                        if (eventArgs.Button == MouseButtons.Right)
                        {
                            var pointValues = vc.GetPointDataFromChartPoint(vp.NearestPoint.SeriesIndex, vp.NearestPoint.PointIndex);
                            mnuDepthOffset.Text = $@"{pointValues.MeasureDepth:0.00}";
                            _mnuGraph = vc; //hold for add formation
                            _offsetID = offsetData.OffsetID; //hold for add formation
                            _mnuDepth = pointValues.MeasureDepth; //hold for add formation
                            _mnuTrack = track;
                            _mnuGraph = vc;
                            _mnuPoint = MousePosition;
                            _mnuLabel = label;
                            track.FloatingToolTip.Hide(this);
                            addLabelToolStripMenuItem1.Text = hasLabel ? @"Edit Label..." : @"Add Label...";
                            mnuDeleteLabelOffset.Visible = hasLabel;
                            // The menu opens at the cursor, converted to form client coordinates.
                            mnuOffsetContext.Show(this, PointToClient(Cursor.Position).X,
                                PointToClient(Cursor.Position).Y);
                        }
                        else if (offsetData != null && Settings.Default.ShowPointForms)
                        {
                            DisplayOffsetRange(offsetData, vp.NearestPoint.PointIndex, vc);
                        }

                        // Returning here skips the cursor reset at the end of the hit branch.
                        return;
                    }
                    else if (vc.IsStandard)
                    {
                        // Depth falls back to 0 when the point has none. The right-click menu
                        // caption formats the raw nullable value instead.
                        var pointValues = vc.GetPointDataFromChartPoint(vp.NearestPoint.SeriesIndex, vp.NearestPoint.PointIndex);
                        var md = pointValues.MeasureDepth.HasValue ? pointValues.MeasureDepth.Value : 0;

                        if (eventArgs.Button == MouseButtons.Right)
                        {
                            mnuDepthGamma.Text = $@"{pointValues.MeasureDepth:0.00}";
                            _mnuDepth = pointValues.MeasureDepth; //hold for add formation
                            _mnuTrack = track;
                            _mnuGraph = vc;
                            _mnuPoint = MousePosition;
                            _mnuLabel = label;
                            track.FloatingToolTip.Hide(this);
                            // Copying colours from TSP is hidden when the report itself is plotted
                            // against the TSP axis.
                            mnuCopySegmentColors.Visible = VReport.Report.XAxisID != XAxis.XAxisTspID;
                            addLabelToolStripMenuItem.Text = hasLabel ? @"Edit Label..." : @"Add Label...";
                            mnuDeleteLabelGamma.Visible = hasLabel;
                            mnuGammaContext.Show(this, PointToClient(Cursor.Position).X,
                                PointToClient(Cursor.Position).Y);
                            return;
                        }
                        else
                        {
                            // Modifier keys are read at release time. Ctrl brings up the dip form,
                            // and Shift decides whether the dependent forms take this depth as
                            // start or end.
                            bool ctrl2Pressed = (ModifierKeys & Keys.Control) == Keys.Control;
                            bool shift2Pressed = (ModifierKeys & Keys.Shift) == Keys.Shift;
                            DisplayPointRange(md);
                            UpdateOpenForms(md, ctrl2Pressed, shift2Pressed);

                            // Two-click colour segment: the first click stores the start depth and
                            // waits; the second click stores the end depth and leaves the mode.
                            if (IsModeColorSegment)
                            {
                                if (!_needSecondPoint)
                                {
                                    _pointAmd = md;
                                    _needSecondPoint = true;
                                    track.FloatingToolTip.Hide(this);
                                }
                                else
                                {
                                    _pointBmd = md;
                                    Cursor = Cursors.Default;
                                    _needSecondPoint = false;
                                    IsModeColorSegment = false;
                                }

                                // Runs only after the second click. The endpoints are swapped if
                                // needed, so clicks at 5200 and then 5100 give a start of 5100 and
                                // an end of 5200.
                                if (!IsModeColorSegment)
                                {
                                    if (_pointAmd > _pointBmd)
                                    {
                                        var holdPoint = _pointBmd;
                                        _pointBmd = _pointAmd;
                                        _pointAmd = holdPoint;
                                    }

                                    // The segment is saved only when the memory manager can be
                                    // locked. Its colour comes from the report data form, or black
                                    // when that form is not open.
                                    if (CanLockMemoryManager())
                                    {
                                        SegmentColorFunctions.RecordSegSave(VReport, null, _pointAmd, _pointBmd, modMain.FrmRptData?.NewColor ?? Color.Black);
                                        VReport.UpdateChartSegments();
                                        modMain.MemoryManager.Persist(this, true);
                                    }

                                    // Clears the cursor lock and puts back the hand cursor on all
                                    // charts and the header.
                                    _changeCursorHand = false;
                                    foreach (var t in VReport.AllTracks)
                                    {
                                        t.Chart.Cursor = Cursors.Hand;
                                    }
                                    pnlHeader.Cursor = Cursors.Hand;
                                    Cursor = Cursors.Default;
                                }
                            }
                        }
                    }
                    else if (eventArgs.Button == MouseButtons.Right)
                    {
                        _mnuTrack = track;
                        _mnuGraph = vc;
                        _mnuPoint = MousePosition;
                        _mnuLabel = label;
                        SetQuickAxisTextBoxes(_mnuTrack, vp);
                        mnuCopyColorsFromTSP2.Visible = VReport.Report.XAxisID != XAxis.XAxisTspID;
                        addLabelToolStripMenuItem2.Text = hasLabel ? @"Edit Label..." : @"Add Label...";
                        mnuDeleteLabelCharts.Visible = hasLabel;
                        mnuCharts.Show(this, PointToClient(Cursor.Position).X, PointToClient(Cursor.Position).Y);
                    }

                    Cursor = Cursors.Default;
                }
                else if (isOnLegend)
                {
                    track.ToggleDataSeries(new Point(eventArgs.X, eventArgs.Y));
                }
                else
                {
                    // On empty chart area a right-click opens the general menu. _mnuGraph is not
                    // updated here, so it keeps the graph from an earlier point click.
                    if (eventArgs.Button == MouseButtons.Right)
                    {
                        _mnuTrack = track;
                        _mnuPoint = MousePosition;
                        _mnuLabel = label;
                        SetQuickAxisTextBoxes(_mnuTrack, vp);
                        mnuCopyColorsFromTSP2.Visible = VReport.Report.XAxisID != XAxis.XAxisTspID;
                        addLabelToolStripMenuItem2.Text = hasLabel ? @"Edit Label..." : @"Add Label...";
                        mnuDeleteLabelCharts.Visible = hasLabel;
                        mnuCharts.Show(this, PointToClient(Cursor.Position).X, PointToClient(Cursor.Position).Y);
                    }
                    else
                    {
                        // openForm is false, so a left click only retargets a label form that is
                        // already visible.
                        OpenLabelFormFromChart(label?.GraphLabel, track, false, vp.XYCoord.X, vp.XYCoord.Y);
                    }

                    Cursor = Cursors.Default;
                    modMain.FrmMainForm.staStatusBar.Items[0].Text = @"Ready";
                }
            }
            catch (Exception ee)
            {
                // Every failure in the click handling is logged and swallowed.
                Logger.Error(ee);
            }
        }

        /// <summary>
        /// Fills the Quick Adjust submenu. The editable boxes are prefilled with the clicked X and
        /// Y; the disabled boxes show the chart's current scale; the Min/Max items show the track's
        /// scale limits, which the Grow handlers apply. Values use two decimals, for example "X:
        /// 12.35, Y: 4.00".
        /// </summary>
        private void SetQuickAxisTextBoxes(VisualizerTrack track, VisualizerPoint vp)
        {
            var x = vp.DataCoord.X;
            var y = vp.DataCoord.Y;
            mnuXY.Text = string.Format("X: {0:F2}, Y: {1:F2}", x, y);
            txtXMin.Text = $"{x:F2}";
            txtXMax.Text = $"{x:F2}";
            txtYMin.Text = $"{y:F2}";
            txtYMax.Text = $"{y:F2}";
            var currentScaleX = _mnuTrack.GetXScaleFromChart();
            var currentScaleY = _mnuTrack.GetYScaleFromChart();
            txtMinYCurrent.Text = $"Current: {currentScaleY.Min:F2}";
            txtMaxYCurrent.Text = $"Current: {currentScaleY.Max:F2}";
            txtMinXCurrent.Text = $"Current: {currentScaleX.Min:F2}";
            txtMaxXCurrent.Text = $"Current: {currentScaleX.Max:F2}";
            var xScaleMinMax = track.GetXScaleMinMax();
            var yScaleMinMax = track.GetYScaleMinMax();
            setMinXMin.Text = $@"Min: {xScaleMinMax.Min:F2}";
            setMaxXMax.Text = $@"Max: {xScaleMinMax.Max:F2}";
            setMinYMin.Text = $@"Min: {yScaleMinMax.Min:F2}";
            setMaxYMax.Text = $@"Max: {yScaleMinMax.Max:F2}";
        }

        /// <summary>
        /// Ctrl makes sure the dip form exists and is shown before it receives the depth. The dip
        /// form gets the inverse of Shift (true without Shift, matching the Start MD menu item),
        /// while the gamma and colour forms get Shift directly.
        /// </summary>
        private void UpdateOpenForms(double depth, bool ctrlPressed, bool shiftPressed)
        {
            if (ctrlPressed)
            {
                ShowAdjustDip();
            }

            modMain.FrmDr?.SetMeasureDepthClicked(depth, !shiftPressed);
            modMain.FrmAdjGamma?.SetMeasureDepthClicked(depth, shiftPressed);
            _colorForm?.SetStartEndMD(depth, shiftPressed);
        }

        /// <summary>
        /// Does nothing unless the label form is open and visible. Otherwise it points that form at
        /// this report, the track and the given label.
        /// </summary>
        private void UpdateLabelAddForm(GraphLabel label, VisualizerTrack track)
        {
            if (modMain.FrmReportLabel == null || !modMain.FrmReportLabel.Visible)
            {
                return;
            }

            modMain.FrmReportLabel.VReport = VReport;
            modMain.FrmReportLabel.Track = track;
            modMain.FrmReportLabel.GraphLabel = label;
        }

        /// <summary>
        /// An existing label takes priority. With no label, the form gets a point; isXY marks that
        /// the point is in pixels rather than data units.
        /// </summary>
        private void UpdateLabelAddForm(GraphLabel label, PointD point, VisualizerTrack track, bool isXY)
        {
            if (modMain.FrmReportLabel == null || !modMain.FrmReportLabel.Visible)
            {
                return;
            }

            modMain.FrmReportLabel.VReport = VReport;
            modMain.FrmReportLabel.Track = track;
            if (label != null)
            {
                modMain.FrmReportLabel.GraphLabel = label;
            }
            else
            {
                modMain.FrmReportLabel.SetDataPoint(point, isXY);
            }
        }

        /// <summary>
        /// Needs a chart → Panel → Panel chain, where the outer panel is the scrolling container.
        /// With the left button held it pans or drags a label; with no button it shows the hover
        /// tooltip for the nearest point.
        /// </summary>
        private void chtChart2D_MouseMove(object eventSender, MouseEventArgs eventArgs)
        {
            var chart = (Control) eventSender;
            var panel = chart?.Parent as Panel;
            if (!(panel?.Parent is Panel divMain))
            {
                return;
            }

            VisualizerTrack track = VReport.AllTracks.First(c => c.Chart == chart);
            Point mouseToCtl = chart.PointToClient(MousePosition);
            bool mouseCloseEnough = false;
            VisualizerPoint vp = track.GetPoint(MousePosition);

            if (eventArgs.Button == MouseButtons.Left)
            {
                if (_mnuLabel == null)
                {
                    // Pans by the delta since the last event. The AutoScrollPosition getter
                    // returns negated offsets while the setter takes positive ones, hence the sign
                    // flips. Moving the mouse right by 10 scrolls 10 back, so the content follows
                    // the mouse.
                    var change = new Point(MousePosition.X - _scrollPosition.X, MousePosition.Y - _scrollPosition.Y);
                    _scrollPosition = MousePosition;
                    divMain.AutoScrollPosition = new Point(-divMain.AutoScrollPosition.X - change.X,
                        -divMain.AutoScrollPosition.Y - change.Y);
                }
                else if (mouseToCtl.X > 0 && mouseToCtl.Y > 0)
                {
                    if (mouseToCtl.X < chart.Size.Width)
                    {
                        if (mouseToCtl.Y < chart.Size.Height)
                        {
                            //moving a label
                            var change = new Point(MousePosition.X - _scrollPosition.X, MousePosition.Y - _scrollPosition.Y);
                            _scrollPosition = MousePosition;
                            var x = vp.DataCoord.X;
                            var y = vp.DataCoord.Y;
                            // The label moves by both a pixel delta and a data delta, and both
                            // baselines are advanced on every step.
                            var dataChange = new PointD(x - _dataPosition.X, y - _dataPosition.Y);
                            _dataPosition = vp.DataCoord;
                            _mnuLabel.MoveLabel(change, mouseToCtl, dataChange);
                            _movingLabel = true;
                        }
                    }
                }

                panel.Cursor = Cursors.Hand;
                return;
            }

            // Outside a drag, the panel shows the form's cursor.
            panel.Cursor = Cursor; //for upper and left edge scroll

            try
            {
                if (vp.IsOnChart)
                {
                    if (vp.NearestPoint != null)
                    {
                        _holdY = vp.NearestPoint.DataPoint.Y;
                    }

                    // Same hit rule as MouseUp, except that the sentinel is tested with "below"
                    // instead of "not equal".
                    if (vp.NearestPoint != null && vp.NearestPoint.Distance <= Closeness*ZoomFactor &&
                        _holdY < HugeVal)
                    {
                        _xVal = vp.NearestPoint.DataPoint.X;
                        // No tooltip for points without a graph, or for offset graphs when offsets
                        // can't be selected. The early return leaves any earlier tooltip and
                        // status text in place.
                        if (vp.NearestPoint.Graph == null || vp.NearestPoint.Graph.IsOffset && !Settings.Default.CanSelectOffset)
                        {
                            return;
                        }

                        // Offset points get a light cyan tooltip and all others a lemon one.
                        var gray = vp.NearestPoint.Graph.IsOffset
                            ? Color.LightCyan
                            : Color.LemonChiffon;
                        
                        PointData pointdata = vp.NearestPoint.Graph.GetPointDataFromChartPoint(vp.NearestPoint.SeriesIndex, vp.NearestPoint.PointIndex);
                        // Depth fields that are null or zero, and a null dip, become empty strings
                        // that the join drops. MD 5123.4 with TVD 0 gives "MD = 5123.4, X = …, Y =
                        // …". X and Y are always shown.
                        var s = new[]
                        {
                            _doubleUtility.IsZero(pointdata.MeasureDepth ?? 0) ? string.Empty : $"MD = {pointdata.MeasureDepth:0.0}",
                            _doubleUtility.IsZero(pointdata.TrueVerticalDepth ?? 0) ? string.Empty : $"TVD = {pointdata.TrueVerticalDepth:0.0}",
                            _doubleUtility.IsZero(pointdata.VerticalSection ?? 0) ? string.Empty : $"VS = {pointdata.VerticalSection:0.0}",
                            $"X = {_xVal:0.00}",
                            $"Y = {_holdY:0.00}",
                            pointdata.Dip==null ? string.Empty : $"Dip = {pointdata.Dip:0.00}",
                        };

                        var str = string.Join(", ", s.Where(item => !string.IsNullOrEmpty(item)));

                        track.FloatingToolTip.BackColor = gray;
                        track.FloatingToolTip.ForeColor = Color.Black;
                        var lastMouse = PointToClient(MousePosition);                        
                        // The tooltip is shown at the cursor in form coordinates for 2000 ms.
                        track.FloatingToolTip.Show(str, this, lastMouse, 2000);

                        // Colour-segment mode shows a hand cursor. Otherwise the cursor becomes a
                        // cross unless it is locked.
                        if (IsModeColorSegment)
                        {
                            Cursor = Cursors.Hand;
                        }
                        else if (!_changeCursorHand)
                        {
                            Cursor = Cursors.Cross; // show our cursor
                        }

                        // DoEvents lets the tooltip paint before the status bar is updated. It
                        // also processes any other queued messages at this point.
                        Application.DoEvents();
                        modMain.FrmMainForm.staStatusBar.Items[0].Text = str;
                        mouseCloseEnough = true;
                    }
                }

                // Away from any point, the tooltip is hidden, the status returns to Ready, and the
                // cursor resets unless it is locked.
                if (!mouseCloseEnough)
                {
                    if (!_changeCursorHand)
                    {
                        Cursor = Cursors.Default;
                    }

                    track.FloatingToolTip.Hide(this);
                    modMain.FrmMainForm.staStatusBar.Items[0].Text = @"Ready";
                }
            }
            catch (InvalidCastException)
            {
            }
            catch (Exception ee)
            {
                Logger.Error(ee);
            }
        }

        /// <summary>
        /// Reuses the global offset-history form or creates one, then lists up to 41 rows around
        /// the clicked index, clipped to the table. Index 5 gives rows 0 to 25. The clicked row is
        /// flagged. The form is shown before the rows are added and is kept globally for reuse.
        /// </summary>
        private void DisplayOffsetRange(OffsetData offsetData, int pointIndex, VisualizerGraph vc)
        {
            var frm = modMain.FrmOffHist ?? new frmOffsetHistory();
            frm.ClearContents();
            frm.OffsetID = offsetData.OffsetID;
            frm.OffsetName = offsetData.Offset.OperatorName + " " + offsetData.Offset.Name + offsetData.Offset.Number;
            frm.Graph = vc;
            var data = new double[3];
            var startIndex = Math.Max(pointIndex - 20, 0);
            var stopIndex = Math.Min(pointIndex + 20, offsetData.DataTable.Rows.Count - 1);
            modMain.FrmMainForm.ShowForm(frm, false);

            for (var index = startIndex; index <= stopIndex; index++)
            {
                var row = offsetData.DataTable.Rows[index];
                data[0] = Convert.ToDouble(row["MD_Plot"].ToString());
                data[1] = Convert.ToDouble(row["Gamma_Plot"].ToString());
                data[2] = Convert.ToDouble(row["MeasureDepth"].ToString());
                frm.AddLine(data, index == pointIndex);
            }

            modMain.FrmOffHist = frm;
        }

        /// <summary>
        /// Lists curve-table rows within step × 20 (rounded to two places) of the clicked depth. A
        /// step of 0.5 gives ±10, so depth 5000 lists rows from 4990 to 5010. When the lateral has
        /// no step, the form is still shown, but empty.
        /// </summary>
        private void DisplayPointRange(double measureDepth)
        {
            if (Settings.Default.ShowPointForms)
            {
                var frm = modMain.FrmRptData ?? new frmReportData(this);
                frm.ClearContents();
                var data = new double[5];
                modMain.FrmMainForm.ShowForm(frm, false);
                if (VReport.Report.Lateral.Step != null)
                {
                    int stepDividingFactor = 20;                    
                    var stepDividingDoubled = Math.Round(VReport.Report.Lateral.Step.Value * stepDividingFactor, 2);
                    var mdStartRange = measureDepth - stepDividingDoubled;
                    var mdEndRange = measureDepth + stepDividingDoubled;
                    // Rows are matched on the table's first column as a double. The row equal to
                    // the clicked depth is highlighted.
                    var lateralSetpointRows = modMain.MemoryManager.CurveDataTable.AsEnumerable()
                        .Where(myrows => myrows.Field<double>(0) >= mdStartRange &&
                                          myrows.Field<double>(0) <= mdEndRange);

                    foreach (var row in lateralSetpointRows)
                    {
                        // Cells equal to the lateral's null value become zero through the utility.
                        data[0] =
                            _doubleUtility.GetDoubleOrZeroIfNull(row["MeasureDepth"],
                                modMain.MemoryManager.Lateral.NullValue);
                        data[1] =
                            _doubleUtility.GetDoubleOrZeroIfNull(row[CurveType.WB_Dip_TSP.ToString()],
                                modMain.MemoryManager.Lateral.NullValue);
                        data[2] =
                            _doubleUtility.GetDoubleOrZeroIfNull(row[CurveType.Up_Log.ToString()],
                                modMain.MemoryManager.Lateral.NullValue);
                        data[3] =
                            _doubleUtility.GetDoubleOrZeroIfNull(row[CurveType.Down_Log.ToString()],
                                modMain.MemoryManager.Lateral.NullValue);
                        data[4] =
                            _doubleUtility.GetDoubleOrZeroIfNull(row[CurveType.WB_Adj_Gamma_Ray.ToString()],
                                modMain.MemoryManager.Lateral.NullValue);
                        frm.AddLine(data, _doubleUtility.AreEqual(data[0], measureDepth));
                    }
                }

                modMain.FrmRptData = frm;
            }
        }

        /// <summary>
        /// Creates the dip form when none exists or it was disposed, using the report of the
        /// topmost charts form, which may be a different form. It then shows the form without
        /// recreating an existing one.
        /// </summary>
        private void ShowAdjustDip()
        {
            if (modMain.FrmDr?.IsDisposed ?? true)
            {
                modMain.FrmDr = new frmFormationDip(modMain.FrmChartsDisplayTop?.VReport);
            }
            
            modMain.FrmMainForm.ShowForm(modMain.FrmDr, false);
        }

        /// <summary>
        /// Builds the header only once until HeaderIsDrawn is cleared. It clears the panel and adds
        /// a picture box and rotated labels. In AddHeaderLabel, x is the column offset and y is the
        /// distance from the panel's bottom.
        /// </summary>
        private void DrawHeader()
        {
            if (HeaderIsDrawn)
            {
                return;
            }

            pnlHeader.Controls.Clear();
            pnlHeader.BorderStyle = BorderStyle.FixedSingle;
            splitContainer1.BackColor = Color.White;

            var l = VReport.Report.Lateral;
            var wellName = BuildHeader1();
            var image = Resources.hsilogom1;
            var pb = new PictureBox
            {
                Image = image,
                Size = new Size(141, 141),
                Location = new Point(10, 5)
            };

            pnlHeader.Controls.Add(pb);
            // The axis display name is the bold, 20-pixel title. A missing axis gives an empty
            // label.
            var xAxis = VReport.Report.XAxis?.DisplayName ?? "";
            AddHeaderLabel(10, 20, 20, xAxis, true);
            AddHeaderLabel(40, 20, 12, wellName, true);
            AddHeaderLabel(95, 20, 12, "API Code: " + l.APICode, false);

            if (!string.IsNullOrEmpty(VReport.Report.Header))
            {
                AddHeaderLabel(65, 20, 12, VReport.Report.Header, false);
            }

            if (!string.IsNullOrEmpty(VReport.Report.Trailer))
            {
                AddHeaderLabel(80, 20, 12, VReport.Report.Trailer, false);
            }

            // Only TSP-axis reports fill the three right-hand rows from GetRlst. Other reports get
            // empty labels in the same places.
            if (VReport.Report.XAxisID == XAxis.XAxisTspID)
            {
                var rlst = GetRlst();
                AddHeaderLabel(95, 220, 12, rlst[0] ?? "", false);
                AddHeaderLabel(110, 220, 12, rlst[1] ?? "", false);
                AddHeaderLabel(125, 220, 12, rlst[2] ?? "", false);
            }
            else
            {
                AddHeaderLabel(95, 220, 12, "", false);
                AddHeaderLabel(110, 220, 12, "", false);
                AddHeaderLabel(125, 220, 12, "", false);
            }

            // Print timestamp with day name and 12-hour time.
            var print = DateTime.Now.ToString("ddd, MM-dd-yyyy hh:mm:ss tt");
            AddHeaderLabel(110, 20, 12, print, false);
            HeaderIsDrawn = true;

            // Bottom anchoring keeps each label at its fixed distance from the bottom when the
            // panel's height changes, matching the bottom-relative placement.
            foreach (var label in pnlHeader.Controls.OfType<OrientedTextLabel>())
            {
                label.Anchor = AnchorStyles.Bottom;
            }
        }

        /// <summary>
        /// Gets the well name and UWI through ref parameters, plus the operator name, giving
        /// "Operator: Well    UWI ".
        /// </summary>
        private string BuildHeader1()
        {
            var retVal = string.Empty;
            var uwi = string.Empty;
            var guid = Guid.Empty;
            DbTools.GetWellInfoByLateral(ref retVal, ref uwi, ref guid, VReport.Report.LateralID);
            var operatorName = DbTools.GetOperatorNameByLateral(VReport.Report.LateralID);
            var title = operatorName + ": " + retVal + new string(' ', 4) + uwi + new string(' ', 1);
            return title;
        }

        /// <summary>
        /// Clearing the flag first forces a full redraw, for example after the header or trailer
        /// text has changed.
        /// </summary>
        public void ApplyNote()
        {
            HeaderIsDrawn = false;
            DrawHeader();
        }

        /// <summary>
        /// Returns three strings. When the lateral is not zeroed, only the RLST text is queried and
        /// the other two become the placeholder. Otherwise all three are queried, each with the
        /// same fallback. The first two are then joined and re-split by SplitEven into two display
        /// lines; the third is returned unchanged.
        /// </summary>
        private List<string> GetRlst()
        {
            string retVal = string.Empty;
            string tmH = string.Empty;
            string referenceTopText = string.Empty;
            if (!RptSupport.LateralIsZeroed(VReport.Report.LateralID))
            {
                if (!RptSupport.GetFormattedRLST(ref retVal))
                {
                    retVal = "Information not available";
                }

                tmH = "Information not available";
                referenceTopText = "Information not available";
            }
            else
            {
                if (!RptSupport.GetFormattedRLST(ref retVal))
                {
                    retVal = "Information not available";
                }

                if (!RptSupport.GetPositionRLST(ref tmH))
                {
                    tmH = "Information not available";
                }

                if (!RptSupport.GetReferenceTopRLST(ref referenceTopText))
                {
                    referenceTopText = "Information not available";
                }
            }

            string firstLine = string.Empty;
            string secondLine = string.Empty;
            RptSupport.SplitEven(retVal + new string(' ', 1) + tmH, ref firstLine, ref secondLine);
            retVal = firstLine;
            tmH = secondLine;
            return new List<string> {retVal, tmH, referenceTopText};
        }

        /// <summary>
        /// Font size is in pixels. The label is rotated 270°, so the measured text height becomes
        /// its width and the text length becomes its height.
        /// </summary>
        private void AddHeaderLabel(int x, int y, float size, string texto, bool bold)
        {
            var font = new Font("Arial", size, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);

            var lbl = new OrientedTextLabel
            {
                Padding = new Padding(0),
                Text = texto,
                BorderStyle = BorderStyle.None,
                Margin = new Padding(0),
                Font = font,
                ForeColor = Color.Black,
                TextOrientation = General.Utilities.Orientation.VerticalDown,
                TextDirection = General.Utilities.Direction.Horizontal,
                RotationAngle = 270
            };

            // The Graphics object is only needed for measuring and is disposed right away.
            using (var graphics = CreateGraphics())
            {
                var size2 = graphics.MeasureString(texto, font);
                lbl.Width = Convert.ToInt32(size2.Height);
                lbl.Height = Convert.ToInt32(size2.Width);
            }

            // Bottom-relative placement: with a panel 570 high, y 20 and a label 100 high, the top
            // is at 450, which leaves 20 pixels below the label.
            var yLoc = pnlHeader.Height - (y + lbl.Height);
            lbl.Location = new Point(x, yLoc);
            pnlHeader.Controls.Add(lbl);
        }

        /// <summary>
        /// The zoom is reset and the header visibility applied before the report check. A missing
        /// report closes the form. A report without tracks shows a warning and leaves the form open
        /// with no charts.
        /// </summary>
        private void frmChartsDisplay_Load(object sender, EventArgs e)
        {
            ZoomFactor = 1;
            ShowHeader(Settings.Default.ShowHeader);
            if (VReport == null)
            {
                MessageBox.Show(@"Report not found.");
                Close();
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                Text = @"Report: " + VReport.Report.Name;
                if (VReport.AllTracks.Count <= 0)
                {
                    MessageBox.Show(@"No Tracks found for selected Report.", @"Lat Nav Net --- Report Tracks not found",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Lets the window paint before the chart build, which can take time.
                Application.DoEvents();
                
                DisplayCharts(new BuildChartOptions
                {
                    ShowLegend = Settings.Default.ShowLegends,
                    ShowShading = Settings.Default.ShowShading,
                    ShowLabels = Settings.Default.ShowLabels,
                });

                modMain.FrmMainForm.SetRibbonState();
                Cursor = Cursors.Default;
            }
            catch (Exception ee)
            {
                Logger.Error(ee);
                MessageBox.Show(ee.Message, @"An error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        public bool IsVerticalSectionChart => VReport?.Report?.XAxisID == XAxis.XAxisVerticalSectionID;

        /// <summary>
        /// The full rebuild path. The report is re-fetched from the memory manager by ReportID, and
        /// First throws if it is no longer there. After building, layout stops if any track has no
        /// chart.
        /// </summary>
        public void DisplayCharts(BuildChartOptions options)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                VReport = modMain.MemoryManager.VisualizerReports.First(vr => vr.Report.ReportID == VReport.Report.ReportID);
                VReport.BuildCharts(options);

                if (VReport.AllTracks.Any(t => t.Chart == null))
                {
                    return;
                }

                foreach (var chart in VReport.AllTracks.Select(t => t.Chart))
                {
                    // Removing before adding keeps each handler attached once when the same chart
                    // objects survive a rebuild.
                    chart.MouseDown -= chtChart2D_MouseDown;
                    chart.MouseMove -= chtChart2D_MouseMove;
                    chart.MouseUp -= chtChart2D_MouseUp;
                    chart.MouseWheel -= chtChart2D_MouseWheel;
                    chart.MouseDown += chtChart2D_MouseDown;
                    chart.MouseMove += chtChart2D_MouseMove;
                    chart.MouseUp += chtChart2D_MouseUp;
                    chart.MouseWheel += chtChart2D_MouseWheel;
                    // Painting stays off while the charts are moved into the panels.
                    // SetupChartPanels turns it back on.
                    chart.Repaint = false;
                }

                // Clearing the panel and the flag makes ApplyNote redraw the header completely.
                pnlHeader.Controls.Clear();
                HeaderIsDrawn = false;
                ApplyNote();
                // Both panels are emptied so SetupChartPanels can add the charts again.
                pnlHorizontalCharts.Controls.Clear();
                pnlVerticalCharts.Controls.Clear();
                VReport.RestoreAllLabels(new BuildChartOptions
                {
                    ShowLegend = Settings.Default.ShowLegends,
                    ShowShading = Settings.Default.ShowShading,
                    ShowLabels = Settings.Default.ShowLabels
                }, true);
                VReport.SetDefaultAppearance();
                SetupChartPanels();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Chooses the primary panel (left side) and the optional secondary panel. split is the
        /// percentage of splCharts' width given to the left side. A HorizontalProportion of 0 means
        /// an even split.
        /// </summary>
        private void SetupChartPanels()
        {
            var hasHorizontal = VReport.HorizontalTracks.Any();
            var hasVertical = VReport.VerticalTracks.Any();
            Panel primaryPanel;
            Panel secondaryPanel = null;
            var split = 100;

            //Need a horizontal split
            if (VReport.Report.IsVerticalLeft && hasVertical && hasHorizontal)
            {
                primaryPanel = pnlVerticalCharts;
                secondaryPanel = pnlHorizontalCharts;
                // With the vertical panel on the left, the horizontal share is inverted: a
                // proportion of 30 gives the left side 70%.
                split = VReport.Report.HorizontalProportion != 0 ? 100 - VReport.Report.HorizontalProportion : 50;
            }

            else if (hasVertical && hasHorizontal)
            {
                primaryPanel = pnlHorizontalCharts;
                secondaryPanel = pnlVerticalCharts;
                split = VReport.Report.HorizontalProportion == 0 ? 50 : VReport.Report.HorizontalProportion;
            }

            else if (hasVertical)
            {
                primaryPanel = pnlVerticalCharts;
            }

            else
            {
                primaryPanel = pnlHorizontalCharts;
            }

            splCharts.Panel1.Controls.Clear();
            splCharts.Panel2.Controls.Clear();
            splCharts.Panel1.Controls.Add(primaryPanel);

            if (secondaryPanel != null)
            {
                splCharts.Panel2.Controls.Add(secondaryPanel);
                // Example: width 933 with split 70 gives a splitter at 653.
                splCharts.SplitterDistance = (int)(splCharts.Width * (split/100.0));
            }
            else
            {
                // With a single panel, the right side is collapsed.
                splCharts.Panel2Collapsed = true;
            }

            if (hasHorizontal)
            {
                // One row per horizontal track, each row's height being the track's percentage.
                pnlHorizontalCharts.RowCount = VReport.HorizontalTracks.Count;
                pnlHorizontalCharts.RowStyles.Clear();

                foreach (var track in VReport.HorizontalTracks.Where(t => t.Chart != null))
                {
                    var chart = track.Chart;
                    pnlHorizontalCharts.Controls.Add(chart);
                    pnlHorizontalCharts.RowStyles.Add(new RowStyle(SizeType.Percent, track.TrackPercentage));
                    chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
            }

            if (hasVertical)
            {
                // Mirror for vertical tracks: one column per track, sized by the track's
                // percentage.
                pnlVerticalCharts.ColumnCount = VReport.VerticalTracks.Count;
                pnlVerticalCharts.ColumnStyles.Clear();
                foreach (var track in VReport.VerticalTracks.Where(t => t.Chart != null))
                {
                    var chart = track.Chart;
                    pnlVerticalCharts.Controls.Add(chart);
                    pnlVerticalCharts.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, track.TrackPercentage));
                    chart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                }
            }

            // Painting is re-enabled only after every chart is in place.
            VReport.AllTracks.ForEach(t => t.Chart.Repaint = true);

            // Axis positions are aligned after layout, because they depend on the final chart
            // sizes.
            if (hasVertical)
            {
                VReport.AdjustAxisPositionsVertical();
            }

            if (hasHorizontal)
            {
                VReport.AdjustAxisPositionsHorizontal();
            }
        }

        /// <summary>
        /// Sets the track's X scale. For a horizontal track it also becomes the report-wide X
        /// setting, so the other horizontal tracks follow. Then everything is rebuilt. Errors are
        /// only logged.
        /// </summary>
        public static void SetXScaleSettings(frmChartsDisplay form, VisualizerTrack track, Scale xScale)
        {
            try
            {
                track.Scale.SetXScale(xScale);
                
                if (track.IsHorizontal)
                {
                    form.VReport.SetXScaleSettings(xScale);
                }

                form.RefreshCharts();
            }
            catch (Exception ee)
            {
                Logger.Error(ee);
            }
        }

        /// <summary>
        /// Rebuilds through DisplayCharts, then re-aligns the axes and reapplies the default
        /// appearance.
        /// </summary>
        private void RefreshCharts()
        {
            DisplayCharts(new BuildChartOptions
            {
                ShowLegend = Settings.Default.ShowLegends,
                ShowShading = Settings.Default.ShowShading,
                ShowLabels = Settings.Default.ShowLabels
            });
            VReport.AdjustAxisPositionsVertical();
            VReport.AdjustAxisPositionsHorizontal();
            VReport.SetDefaultAppearance();
        }

        /// <summary>
        /// Mirror of SetXScaleSettings: vertical tracks share the Y scale through the report.
        /// </summary>
        public static void SetYScaleSettings(frmChartsDisplay form, VisualizerTrack track, Scale scale)
        {
            try
            {
                track.Scale.SetYScale(scale);

                if (track.IsVertical)
                {
                    form.VReport.SetYScaleSettings(scale);
                }

                form.RefreshCharts();
            }
            catch (Exception ee)
            {
                Logger.Error(ee);
            }
        }

        /// <summary>
        /// Wheel zoom on the panel that holds the chart. One notch (Delta 120) gives 1.1, −120
        /// gives 0.9, and 240 gives 1.2. The point under the cursor stays under it. Marking the
        /// event handled keeps the scrolling parent from also scrolling.
        /// </summary>
        private void chtChart2D_MouseWheel(object sender, MouseEventArgs mouseEventArgs)
        {
            if (!(sender is Control control) || !(control.Parent is TableLayoutPanel table) ||
                !(table.Parent is Panel scrollPanel))
            {
                return;
            }

            var location = table.PointToClient(Cursor.Position);
            var zoomFactor = 1 + mouseEventArgs.Delta/120.0*.1;
            AdjustChartsPanel(zoomFactor, Settings.Default.ZoomWidthOnly, table);

            var newPoint = GetNewPoint(location, zoomFactor);
            ScrollToSameLocation(scrollPanel, location, newPoint);
            ((HandledMouseEventArgs) mouseEventArgs).Handled = true;
        }

        /// <summary>
        /// Special close method allows differentiation of context calling close
        /// </summary>
        /// <param name="openReportSelect">false if we should NOT show reports</param>
        public new void Close(bool openReportSelect)
        {
            // The form leaves the list before Close, so FormClosed already sees the list without
            // it when deciding whether to reopen the reports list.
            modMain.FrmChartsDisplayList.Remove(this);
            _openReportSelect = openReportSelect;
            Close();
        }

        /// <summary>
        /// The reports list reopens only when the flag allows it and no charts form remains. The
        /// shared label form is closed and every track is cleaned up.
        /// </summary>
        private void frmChartsDisplay_FormClosed(object sender, FormClosedEventArgs e)
        {
            modMain.FrmMainForm.SetRibbonState();
            modMain.FrmReportLabel?.Close();

            if (_openReportSelect && !modMain.FrmChartsDisplayList.Any())
            {
                modMain.FrmMainForm.ShowReports(false);
            }

            foreach (var track in VReport.AllTracks)
            {
                track.Cleanup();
            }
        }

        /// <summary>
        /// Removes the form from the list here as well, for closes that don't go through
        /// Close(bool). Removing an item that is already gone has no effect.
        /// </summary>
        private void frmChartsDisplay_FormClosing(object sender, FormClosingEventArgs e)
        {
            modMain.MemoryManager.TSPChanged -= MemoryManager_TSPChanged;
            modMain.FrmChartsDisplayList.Remove(this);
            _colorForm?.Close();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Determines what the center of the scrollPanel's viewable is,
        /// for  purpose of restoring so that the zoom is centered around it.
        /// </summary>
        private Point GetViewableCenterOfChart(Panel scrollPanel)
        {
            var centerX = Math.Abs(scrollPanel.DisplayRectangle.X) + scrollPanel.Bounds.Width/2;
            var centerY = Math.Abs(scrollPanel.DisplayRectangle.Y) + scrollPanel.Bounds.Height/2;
            return new Point(centerX, centerY);
        }

        /// <summary>
        /// ScrollTo the specified center on the specified scrollPanel
        /// </summary>
        private void ScrollToCenter(Panel scrollPanel, Point center)
        {
            var x = center.X - (int) Math.Round(scrollPanel.Width/2.0);
            var y = center.Y - (int) Math.Round(scrollPanel.Height/2.0);
            scrollPanel.AutoScrollPosition = new Point(x, y);
        }

        /// <summary>
        /// Relocate the scroll panel so the specified point appears at the oldLocation
        /// </summary>
        private void ScrollToSameLocation(Panel panel, Point oldLocation, Point newLocation)
        {
            var x = panel.HorizontalScroll.Value + newLocation.X - oldLocation.X;
            var y = panel.VerticalScroll.Value + newLocation.Y - oldLocation.Y;
            panel.AutoScrollPosition = new Point(x, y);
        }

        /// <summary>
        /// Uses the depth and offset stored by the last offset right-click. Depth defaults to 0.
        /// </summary>
        private void mnuAddFormation_Click(object sender, EventArgs e)
        {
            var depth = _mnuDepth ?? 0;
            modMain.FrmMainForm.ShowForm(new frmFormationAddEstimated
            {
                MeasureDepth = depth,
                OffsetID = _offsetID
            }, true);
        }

        private void mnuManipulate_Click(object sender, EventArgs e)
        {
            modMain.FrmMainForm.ShowForm(new frmOffsetManipDyna(_offsetID), true);
        }

        /// <summary>
        /// The clicked item's text is the colour name, with any mnemonic "&amp;" stripped. It is
        /// mapped to the colour enum, saved on the graph, and then the memory manager reinitialises
        /// its report objects. Errors are shown to the user.
        /// </summary>
        private void mnuChangeOffsetColor_Click(object sender, EventArgs e)
        {
            try
            {
                if (_mnuGraph != null)
                {
                    var color = Color.FromName(((ToolStripItem) sender).Text.Replace("&", string.Empty));
                    var graph = _mnuGraph.Graph;
                    graph.ChangeState = ChangeState.Modified;
                    graph.Color = (int) ColorEnum.GetEnumConstFromColor(color);
                    var repository = new DranerelRepository<Graph>();
                    repository.Save(graph);
                    modMain.MemoryManager.InitReportObjects(Array.Empty<Guid>());
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// true marks a start depth, matching UpdateOpenForms, which passes true when Shift is not
        /// held.
        /// </summary>
        private void startMDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowAdjustDip();
            modMain.FrmDr?.SetMeasureDepthClicked(_mnuDepth ?? 0, true);
        }

        private void addFaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var depth = _mnuDepth ?? 0;
            modMain.FrmMainForm.ShowForm(new frmFltAdd {MD = depth}, true);
        }

        /// <summary>
        /// false marks an end depth in the dip form.
        /// </summary>
        private void endMDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var depth = _mnuDepth ?? 0;
            ShowAdjustDip();
            modMain.FrmDr?.SetMeasureDepthClicked(depth, false);
        }

        /// <summary>
        /// Asks first. The range reset and persist run only if the memory manager can be locked.
        /// The segment update and the wait for persisting run either way. The previous cursor comes
        /// back even on failure.
        /// </summary>
        private void resetDipFromHereToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var depth = _mnuDepth ?? 0;
            if (MessageBox.Show($@"Are you sure you want to reset all interpreted dip after {depth:0.00}?",
                    @"Reset Dip", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            var oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (CanLockMemoryManager())
                {
                    CalcEngine.ResetRange(depth);
                    modMain.MemoryManager.Persist(this, true);
                }

                VReport.UpdateChartSegments();
                modMain.MemoryManager.WaitForPersist();
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Refreshes only formation and fault graphs on wellbore-formation tracks and dip graphs on
        /// dip tracks. Other graphs are left as they are.
        /// </summary>
        private void MemoryManager_TSPChanged(object sender, EventArgs e)
        {
            var gs = VReport.AllTracks.Where(vt => vt.IsWellboreFormation).SelectMany(t => t.VGraphs).Where(vg => vg.Graph.IsFormationGraph).ToList();
            gs.AddRange(VReport.AllTracks.Where(vt => vt.IsWellboreFormation).SelectMany(t => t.VGraphs).Where(vg => vg.Graph.IsFaultGraph));     //Get formation and fault graphs
            gs.AddRange(VReport.AllTracks.Where(vt => vt.IsDipTrack).SelectMany(t => t.VGraphs).Where(vg => vg.Graph.IsDipGraph));          //Get dip graphs
            VisualizerTrack.UpdateAllChartSegments(gs);
        }

        /// <summary>
        /// Shows or hides the header by collapsing the left split panel.
        /// </summary>
        public void ShowHeader(bool show)
        {
            splitContainer1.Panel1Collapsed = !show;
        }

        public void ShowLegend(bool show)
        {
            foreach (var track in VReport.AllTracks.Where(vt => vt.Chart != null))
            {
                track.ShowLegend(show);
            }
        }

        /// <summary>
        /// Closes a visible colour form and opens a new one with the right-clicked depth as its
        /// start.
        /// </summary>
        private void mnuChangeColors_Click(object sender, EventArgs e)
        {
            var depth = _mnuDepth ?? 0;
            if (_colorForm?.Visible ?? false)
            {
                _colorForm.Close();
                _colorForm = null;
            }

            _colorForm = new frmColorSegment(VReport, depth);
            _colorForm.SetStartMD(depth, true);
            modMain.FrmMainForm.ShowForm(_colorForm, false);
        }

        /// <summary>
        /// Reuses the colour form unless it is missing or disposed. A new one starts with no depth.
        /// </summary>
        public void ShowColorSegmentForm()
        {
            if (_colorForm?.IsDisposed ?? true)
            {
                _colorForm = new frmColorSegment(VReport, null);
            }

            modMain.FrmMainForm.ShowForm(_colorForm, false);
        }

        private void addLabelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLabelFormFromMenu();
        }

        /// <summary>
        /// Always opens a fresh label form, then feeds it the stored right-click point and label.
        /// It relies on _mnuTrack being set by an earlier right-click.
        /// </summary>
        private void OpenLabelFormFromMenu()
        {
            OpenLabelForm();
            var vp = _mnuTrack.GetPoint(_mnuPoint);
            UpdateLabelAddForm(_mnuLabel?.GraphLabel, vp.DataCoord, _mnuTrack, false);
        }

        /// <summary>
        /// Converts pixels to data coordinates. Inside the chart bounds the form gets the data
        /// point; outside, it gets the raw pixels flagged as XY.
        /// </summary>
        private void OpenLabelFormFromChart(GraphLabel label, VisualizerTrack track, bool openForm, int x, int y)
        {
            if (openForm)
            {
                OpenLabelForm();
            }

            var dblX = 0d;
            var dblY = 0d;
            track.Chart.ChartGroups.Group0.CoordToDataCoord(x, y, ref dblX, ref dblY);
            if (track.InChartBounds(dblX, dblY))
            {
                UpdateLabelAddForm(label, new PointD(dblX, dblY), track, false);
            }
            else
            {
                UpdateLabelAddForm(label, new PointD(x, y), track, true);
            }
        }

        private void addLabelToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            OpenLabelFormFromMenu();
        }

        /// <summary>
        /// Any visible label form is closed. The new one is bound to the topmost charts form's
        /// report, which may belong to another form. Nothing opens when there is no top form.
        /// </summary>
        private void OpenLabelForm()
        {
            if (modMain.FrmReportLabel != null && modMain.FrmReportLabel.Visible)
            {
                modMain.FrmReportLabel.Close();
            }

            if (modMain.FrmChartsDisplayTop == null)
            {
                return;
            }

            modMain.FrmReportLabel = new frmReportLabel(modMain.FrmChartsDisplayTop.VReport);
            modMain.FrmMainForm.ShowForm(modMain.FrmReportLabel, false);
        }
        
        /// <summary>
        /// Only a zoomed horizontal panel (not docked Fill) needs the main form to recompute the
        /// zoom after a resize.
        /// </summary>
        private void frmChartsDisplay_Resize(object sender, EventArgs e)
        {
            if (pnlHorizontalCharts.Dock == DockStyle.None)
            {
                modMain.FrmMainForm.AdjustChartZoom();
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            modMain.FrmMainForm.ShowForm(new frmFaultEditMenu(), true);
        }

        /// <summary>
        /// Exports using the right-clicked chart's current size and the track's position on the
        /// report.
        /// </summary>
        private void mnuExportToImage_Click(object sender, EventArgs e)
        {
            var width = _mnuTrack.Chart.Width;
            var height = _mnuTrack.Chart.Height;
            var position = _mnuTrack.Track.PositionOnReport;
            modMain.FrmMainForm.ShowForm(new frmChartExport(VReport.Report.ReportID, position, width, height), true);
        }

        /// <summary>
        /// The axes are aligned once the form is shown and again after each user resize, when the
        /// sizes are final.
        /// </summary>
        private void frmChartsDisplay_Shown(object sender, EventArgs e)
        {
            VReport.AdjustAxisPositionsHorizontal();
            VReport.AdjustAxisPositionsVertical();
        }

        private void frmChartsDisplay_ResizeEnd(object sender, EventArgs e)
        {
            VReport.AdjustAxisPositionsHorizontal();
            VReport.AdjustAxisPositionsVertical();
        }

        /// <summary>
        /// After normal processing, message 274 with a WParam of 61488 or 61728 triggers the same
        /// axis realignment as Shown and ResizeEnd.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 274)
            {
                if (m.WParam == new IntPtr(61488) ||
                    m.WParam == new IntPtr(61728))
                {
                    VReport.AdjustAxisPositionsHorizontal();
                    VReport.AdjustAxisPositionsVertical();
                }
            }
        }

        /// <summary>
        /// Requires the lock, then copies TSP colour segments into the right-clicked track.
        /// </summary>
        private void mnuCopySegmentColors_Click(object sender, EventArgs e)
        {
            if (!CanLockMemoryManager())
            {
                return;
            }

            SegmentColorFunctions.CopyColorSegmentsFromTSPToReport(this, VReport, _mnuTrack.Track);
        }

        /// <summary>
        /// The lock is checked before asking. After confirmation, the segments are removed, the
        /// charts updated and the changes persisted.
        /// </summary>
        private void mnuRemoveSegmentColors_Click(object sender, EventArgs e)
        {
            if (!CanLockMemoryManager())
            {
                return;
            }

            if (MessageBox.Show(@"Are you sure you want to remove all color segments?",
                    @"Remove Color Segments", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            SegmentColorFunctions.RemoveAllColorSegments(VReport, _mnuTrack.Track);
            VReport.UpdateChartSegments();
            modMain.MemoryManager.Persist(this, true);
        }

        /// <summary>
        /// Recomputes the hit point from the stored right-click position and opens the label form
        /// for it.
        /// </summary>
        private void addLabelToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            var vp = _mnuTrack.GetPoint(_mnuPoint);
            OpenLabelFormFromChart(_mnuLabel?.GraphLabel, _mnuTrack, true, vp.XYCoord.X, vp.XYCoord.Y);
        }

        /// <summary>
        /// Shared by all three menus. After confirmation, the label is deleted from the store,
        /// removed from its track's list (found by TrackID), taken off the chart, and the label
        /// form's lists are refreshed.
        /// </summary>
        private void mnuDeleteLabelOffset_Click(object sender, EventArgs e)
        {
            if (_mnuLabel == null)
            {
                return;
            }

            if (MessageBox.Show($@"Delete label ""{_mnuLabel.GraphLabel.LabelText}""?", @"Delete Label?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                _labelEditService.DeleteLabel(VReport.Report.LateralID, _mnuLabel.GraphLabel.GraphLabelID);
                var track = VReport.AllTracks.FirstOrDefault(vt => vt.TrackID == _mnuLabel.GraphLabel.TrackID);
                track?.Labels?.Remove(_mnuLabel);
                _mnuLabel.RemoveFromChart();
                ResetLabelForm();
            }
        }

        private static void ResetLabelForm()
        {
            if (modMain.FrmReportLabel?.Visible ?? false)
            {
                modMain.FrmReportLabel.ResetLists();
            }
        }

        /// <summary>
        /// Only ShowLabels is set; the other options keep their defaults.
        /// </summary>
        public void ShowLabels(bool show)
        {
            VReport.RestoreAllLabels(new BuildChartOptions {ShowLabels = show}, false);
        }

        private void adjustScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var frm = new frmReportScale(this, _mnuTrack);
            modMain.FrmMainForm.ShowForm(frm, true);
        }

        /// <summary>
        /// These menu items just focus their text box. The value is applied when Enter is pressed
        /// in the box.
        /// </summary>
        private void setMinY_Click(object sender, EventArgs e)
        {
            txtYMin.SelectAll();
            txtYMin.Focus();
        }

        /// <summary>
        /// Applies any number that parses as soon as the box gets focus, including the prefilled
        /// clicked X. Focusing the box through Set Min therefore rebuilds the charts right away.
        /// </summary>
        private void txtXMin_Enter(object sender, EventArgs e)
        {
            if (!double.TryParse(txtXMin.Text, out var value))
            {
                return;
            }

            _mnuTrack?.Scale.SetMinX(value);
            RefreshCharts();
        }

        private void setMinXTo_Click(object sender, EventArgs e)
        {
            txtXMin.SelectAll();
            txtXMin.Focus();
        }

        /// <summary>
        /// Acts only on Enter. Text that does not parse leaves the menu open. A valid value sets
        /// the minimum, rebuilds, consumes the key and closes the menu.
        /// </summary>
        private void txtXMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }

            if (!double.TryParse(txtXMin.Text, out var value))
            {
                return;
            }

            _mnuTrack?.Scale.SetMinX(value);
            RefreshCharts();
            e.Handled = true;
            mnuCharts.Hide();
        }

        private void setXMaxTo_Click(object sender, EventArgs e)
        {
            txtXMax.SelectAll();
            txtXMax.Focus();
        }

        /// <summary>
        /// Same Enter handling as for the X minimum, applied to the X maximum.
        /// </summary>
        private void txtXMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }

            if (!double.TryParse(txtXMax.Text, out var value))
            {
                return;
            }

            _mnuTrack?.Scale.SetMaxX(value);
            RefreshCharts();
            e.Handled = true;
            mnuCharts.Hide();
        }

        private void setMaxY_Click(object sender, EventArgs e)
        {
            txtYMax.SelectAll();
            txtYMax.Focus();
        }

        /// <summary>
        /// Same Enter handling, applied to the Y minimum.
        /// </summary>
        private void txtYMin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }

            if (!double.TryParse(txtYMin.Text, out var value))
            {
                return;
            }

            _mnuTrack?.Scale.SetMinY(value);
            RefreshCharts();
            e.Handled = true;
            mnuCharts.Hide();
        }

        /// <summary>
        /// Same Enter handling, applied to the Y maximum.
        /// </summary>
        private void txtYMax_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }

            if (!double.TryParse(txtYMax.Text, out var value))
            {
                return;
            }

            _mnuTrack?.Scale.SetMaxY(value);
            RefreshCharts();
            e.Handled = true;
            mnuCharts.Hide();
        }

        /// <summary>
        /// These four items widen one end of the right-clicked track's scale to the limit shown in
        /// their caption, then rebuild.
        /// </summary>
        private void setMinXMin_Click(object sender, EventArgs e)
        {
            _mnuTrack?.Scale.GrowMinX();
            RefreshCharts();
        }

        private void setMaxXMax_Click(object sender, EventArgs e)
        {
            _mnuTrack?.Scale.GrowMaxX();
            RefreshCharts();
        }

        private void setMinYMin_Click(object sender, EventArgs e)
        {
            _mnuTrack?.Scale.GrowMinY();
            RefreshCharts();
        }

        private void setMaxYMax_Click(object sender, EventArgs e)
        {
            _mnuTrack?.Scale.GrowMaxY();
            RefreshCharts();
        }

        /// <summary>
        /// All three appearance items open the same dialog for the graph of the last point click.
        /// When no graph was stored, it receives null.
        /// </summary>
        private void mnuChangeAppearanceGamma_Click(object sender, EventArgs e)
        {
            var frm = new frmReportCurveAppearance(VReport.Report, _mnuGraph?.Graph);
            modMain.FrmMainForm.ShowForm(frm, false);
        }

        private void mnuChangeAppearanceOffset_Click(object sender, EventArgs e)
        {
            var frm = new frmReportCurveAppearance(VReport.Report, _mnuGraph?.Graph);
            modMain.FrmMainForm.ShowForm(frm, false);
        }

        private void mnuChangeAppearance_Click(object sender, EventArgs e)
        {
            var frm = new frmReportCurveAppearance(VReport.Report, _mnuGraph?.Graph);
            modMain.FrmMainForm.ShowForm(frm, false);
        }

        /// <summary>
        /// Marshals onto the UI thread and blocks the caller until the rebuild finishes.
        /// DisplayCharts re-fetches the report by ReportID, so the instance passed in mainly
        /// selects which report is shown.
        /// </summary>
        public void SetNewReportObject(VisualizerReport vreport)
        {
            Invoke(new MethodInvoker(() =>
            {
                VReport = vreport;
                DisplayCharts(new BuildChartOptions
                {
                    ShowLegend = Settings.Default.ShowLegends,
                    ShowShading = Settings.Default.ShowShading,
                    ShowLabels = Settings.Default.ShowLabels
                });
            }));
        }

        #endregion
    }
}
