using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Reports;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    /// <summary>
    /// Lists the labels of a report's tracks; Delete removes the selected ones from storage,
    /// from their track and from the chart, as the chart menu's Delete Label does.
    /// </summary>
    internal class frmReportDeleteLabel : FormBase
    {
        private readonly VisualizerReport _vReport;
        private readonly LabelEditService _labelEditService = new LabelEditService();

        private ListBox lstLabels;

        public frmReportDeleteLabel(VisualizerReport vReport)
        {
            _vReport = vReport;
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationToTheRightOf(modMain.FrmChartsDisplayTop, true);

        private void frmReportDeleteLabel_Load(object sender, EventArgs e)
        {
            Text = $"Delete Labels - {_vReport.Name}";
            LoadLabels();
        }

        private void LoadLabels()
        {
            lstLabels.DataSource = _vReport.AllTracks
                .SelectMany(t => t.Labels.Select(l => Tuple.Create(t, l, $"{t.TrackName}: {l.GraphLabel.LabelText}")))
                .ToList();
            lstLabels.DisplayMember = "Item3";
            lstLabels.ClearSelected();
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            var selected = lstLabels.SelectedItems.OfType<Tuple<VisualizerTrack, VisualizerLabel, string>>().ToList();
            if (!selected.Any() ||
                MessageBox.Show($"Delete {selected.Count} label(s)?", @"Delete Label?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            foreach (var item in selected)
            {
                _labelEditService.DeleteLabel(_vReport.Report.LateralID, item.Item2.GraphLabel.GraphLabelID);
                item.Item1.Labels.Remove(item.Item2);
                item.Item2.RemoveFromChart();
            }
            LoadLabels();
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            lstLabels = new ListBox
            {
                Name = "lstLabels", SelectionMode = SelectionMode.MultiExtended, Location = new Point(12, 12), Size = new Size(300, 238),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            var cmdDelete = new Button { Name = "cmdDelete", Text = "Delete", Location = new Point(156, 258), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            cmdDelete.Click += cmdDelete_Click;
            var cmdClose = new Button { Name = "cmdClose", Text = "Close", Location = new Point(237, 258), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            cmdClose.Click += cmdClose_Click;
            Controls.AddRange(new Control[] { lstLabels, cmdDelete, cmdClose });
            CancelButton = cmdClose;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(324, 292);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "frmReportDeleteLabel";
            Load += frmReportDeleteLabel_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
