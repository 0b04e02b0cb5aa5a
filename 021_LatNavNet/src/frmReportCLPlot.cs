using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using C1.Win.C1Chart;
using Label = System.Windows.Forms.Label;
using DRANEREL.Infrastructure.Entity;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    /// <summary>
    /// Centerline plot tool for a zeroed lateral. From the target's distance below the
    /// stratigraphic datum and the structural dip it works out the drilling centerline: its KB
    /// TVD at 0 VS (TSP 0 plus the target distance) and the inclination that follows the dip
    /// (90 plus the dip, a positive dip rising along the section). The values are kept on the
    /// lateral and the line TVD = KB TVD - VS * tan(dip) is drawn on the report's horizontal
    /// tracks while the tool is open.
    /// </summary>
    internal class frmReportCLPlot : FormBase
    {
        private readonly VisualizerReport _vReport;
        private readonly List<KeyValuePair<C1Chart, ChartDataSeries>> _lines = new List<KeyValuePair<C1Chart, ChartDataSeries>>();

        private TextBox txtTargetTsp;
        private TextBox txtDip;
        private Label lblResult;
        private Button cmdPlot;
        private Button cmdClose;

        public frmReportCLPlot(VisualizerReport vReport)
        {
            _vReport = vReport;
            InitializeComponent();
            var lateral = modMain.MemoryManager.Lateral;
            txtTargetTsp.Text = (lateral.CenterLineTargetTSP ?? 0).ToString("0.00", CultureInfo.CurrentCulture);
            txtDip.Text = (lateral.TargetCenterLineDip ?? 0).ToString("0.00", CultureInfo.CurrentCulture);
            ShowResult();
            FormClosed += (sender, args) => RemoveLines();
        }

        protected override Point? DefaultLocation => GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);

        private void ShowResult()
        {
            var lateral = modMain.MemoryManager.Lateral;
            lblResult.Text = lateral.CenterLineKbTVD.HasValue
                ? $@"Centerline: {lateral.CenterLineKbTVD:0.00} KB TVD at 0 VS, {lateral.CenterLineInclination:0.00} inc"
                : @"No centerline set";
        }

        private void cmdPlot_Click(object sender, EventArgs e)
        {
            if (!double.TryParse(txtTargetTsp.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var targetTsp) ||
                !double.TryParse(txtDip.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var dip))
            {
                MessageBox.Show(@"Enter the target TSP and the dip.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!CanLockMemoryManager())
            {
                return;
            }

            var kbTvd = modMain.MemoryManager.Tsp0 + targetTsp;
            var lateral = modMain.MemoryManager.Lateral;
            lateral.CenterLineTargetTSP = targetTsp;
            lateral.TargetCenterLineDip = dip;
            lateral.CenterLineKbTVD = kbTvd;
            lateral.CenterLineInclination = 90 + dip;
            lateral.ChangeState = ChangeState.Modified;
            modMain.MemoryManager.Persist(this, false);

            ShowResult();
            DrawLines(kbTvd, Math.Tan(dip * Math.PI / 180));
        }

        private void DrawLines(double kbTvd, double slope)
        {
            RemoveLines();
            foreach (var track in _vReport.HorizontalTracks)
            {
                if (track.Chart == null)
                {
                    continue;
                }

                var xAxis = track.GetXAxis();
                var series = new ChartDataSeries {Label = "Target Centerline"};
                series.X.CopyDataIn(new[] {xAxis.Min, xAxis.Max});
                series.Y.CopyDataIn(new[] {kbTvd - xAxis.Min * slope, kbTvd - xAxis.Max * slope});
                series.LineStyle.Color = Color.Red;
                series.LineStyle.Thickness = 2;
                series.SymbolStyle.Shape = SymbolShapeEnum.None;
                track.Chart.ChartGroups.Group0.ChartData.SeriesList.Add(series);
                _lines.Add(new KeyValuePair<C1Chart, ChartDataSeries>(track.Chart, series));
            }
        }

        private void RemoveLines()
        {
            foreach (var line in _lines)
            {
                line.Key.ChartGroups.Group0.ChartData.SeriesList.Remove(line.Value);
            }

            _lines.Clear();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            txtTargetTsp = new TextBox {Location = new Point(130, 12), Size = new Size(90, 20), TabIndex = 0};
            txtDip = new TextBox {Location = new Point(130, 40), Size = new Size(90, 20), TabIndex = 1};
            lblResult = new Label {Location = new Point(12, 70), Size = new Size(300, 17)};
            cmdPlot = new Button {Location = new Point(156, 96), Size = new Size(75, 23), TabIndex = 2, Text = @"&Plot"};
            cmdClose = new Button {Location = new Point(237, 96), Size = new Size(75, 23), TabIndex = 3, Text = @"&Close", DialogResult = DialogResult.Cancel};
            cmdPlot.Click += cmdPlot_Click;
            cmdClose.Click += cmdClose_Click;

            Controls.Add(new Label {Location = new Point(12, 15), AutoSize = true, Text = @"Target TSP (from datum):"});
            Controls.Add(new Label {Location = new Point(12, 43), AutoSize = true, Text = @"Structural dip (deg):"});
            Controls.AddRange(new Control[] {txtTargetTsp, txtDip, lblResult, cmdPlot, cmdClose});

            AcceptButton = cmdPlot;
            CancelButton = cmdClose;
            ClientSize = new Size(324, 131);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmReportCLPlot";
            StartPosition = FormStartPosition.Manual;
            Text = @"Centerline Plot";
        }
    }
}
