using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Charting.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using NamedColor = DRANEREL.Infrastructure.Color.ColorEnum.Color;

namespace LatNavNet
{
    /// <summary>
    /// Colour, line style, line weight and dots of each graph of a report. A formation or offset
    /// graph passes its style to the graphs of the same formation or offset on the other reports.
    /// </summary>
    internal class frmReportCurveAppearance : FormBase
    {
        private readonly Report _report;
        private readonly Graph _graph;
        private readonly IEntityRepository<Graph> _graphRepository = new DranerelRepository<Graph>();

        private ComboBox cmbGraphs;
        private ComboBox cmbColor;
        private ComboBox cmbLineStyle;
        private NumericUpDown numLineWeight;
        private CheckBox chkUseDots;

        public frmReportCurveAppearance(Report report, Graph graph = null)
        {
            _report = report;
            _graph = graph;
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private Graph SelectedGraph => (cmbGraphs.SelectedItem as Tuple<Graph, string>)?.Item1;

        private void frmReportCurveAppearance_Load(object sender, EventArgs e)
        {
            Text = $"Change Curve Appearance - {_report.Name}";
            var graphs = _report.Tracks.OrderBy(t => t.PositionOnReport)
                .SelectMany(t => t.Graphs.Select(g => Tuple.Create(g, $"{t.Name}: {g.Description}"))).ToList();
            cmbGraphs.DataSource = graphs;
            cmbGraphs.DisplayMember = "Item2";
            cmbGraphs.SelectedIndex = Math.Max(graphs.FindIndex(g => g.Item1.GraphID == _graph?.GraphID), graphs.Any() ? 0 : -1);
            ShowGraph();
        }

        private void cmbGraphs_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowGraph();
        }

        private void ShowGraph()
        {
            var graph = SelectedGraph;
            if (graph == null)
            {
                return;
            }
            // A colour stored as ARGB rather than a named colour shows no name and is kept unless
            // one is picked.
            cmbColor.SelectedItem = Enum.IsDefined(typeof(NamedColor), graph.Color) ? (object)(NamedColor)graph.Color : null;
            cmbLineStyle.SelectedItem = Enum.IsDefined(typeof(LineStyle), (int)graph.LineStyle) ? (object)(LineStyle)graph.LineStyle : null;
            numLineWeight.Value = Math.Max(numLineWeight.Minimum, Math.Min(numLineWeight.Maximum, graph.LineWeight));
            chkUseDots.Checked = graph.UseDots;
        }

        private void cmdApply_Click(object sender, EventArgs e)
        {
            var graph = SelectedGraph;
            if (graph == null)
            {
                return;
            }
            if (cmbColor.SelectedItem != null)
            {
                graph.Color = (int)(NamedColor)cmbColor.SelectedItem;
            }
            if (cmbLineStyle.SelectedItem != null)
            {
                graph.LineStyle = (short)(LineStyle)cmbLineStyle.SelectedItem;
            }
            graph.LineWeight = (short)numLineWeight.Value;
            graph.UseDots = chkUseDots.Checked;
            graph.ChangeState = ChangeState.Modified;
            _graphRepository.Save(graph);

            var key = graph.GetGraphKeyCollection().FirstOrDefault(k => k.KeyName == GraphKey.KeyFormationID || k.KeyName == GraphKey.KeyOffsetID);
            if ((graph.IsFormationGraph || graph.IsOffsetGraph) && key != null)
            {
                new GraphService().UpdateGraphsAcrossReports(graph.Color, graph.LineStyle, graph.LineWeight, new Guid(key.Value), graph.LateralID);
            }

            // The open chart windows are rebound to the reloaded reports.
            modMain.MemoryManager.InitReportObjects();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            var captions = new[] { "Curve:", "Color:", "Line Style:", "Line Weight:" };
            for (var i = 0; i < captions.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], AutoSize = true, Location = new Point(12, 15 + i * 30) });
            }
            cmbGraphs = new ComboBox { Name = "cmbGraphs", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 12), Size = new Size(300, 21) };
            cmbGraphs.SelectedIndexChanged += cmbGraphs_SelectedIndexChanged;
            cmbColor = new ComboBox { Name = "cmbColor", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 42), Size = new Size(160, 21) };
            cmbColor.Items.AddRange(Enum.GetValues(typeof(NamedColor)).Cast<object>().ToArray());
            cmbLineStyle = new ComboBox { Name = "cmbLineStyle", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 72), Size = new Size(160, 21) };
            cmbLineStyle.Items.AddRange(Enum.GetValues(typeof(LineStyle)).Cast<object>().ToArray());
            numLineWeight = new NumericUpDown { Name = "numLineWeight", Minimum = 0, Maximum = 10, Location = new Point(90, 102), Size = new Size(60, 20) };
            chkUseDots = new CheckBox { Name = "chkUseDots", Text = "Show dots", AutoSize = true, Location = new Point(90, 132) };
            var cmdApply = new Button { Name = "cmdApply", Text = "Apply", Location = new Point(234, 160), Size = new Size(75, 23) };
            cmdApply.Click += cmdApply_Click;
            var cmdClose = new Button { Name = "cmdClose", Text = "Close", Location = new Point(315, 160), Size = new Size(75, 23) };
            cmdClose.Click += cmdClose_Click;
            Controls.AddRange(new Control[] { cmbGraphs, cmbColor, cmbLineStyle, numLineWeight, chkUseDots, cmdApply, cmdClose });
            CancelButton = cmdClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(404, 195);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmReportCurveAppearance";
            Load += frmReportCurveAppearance_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
