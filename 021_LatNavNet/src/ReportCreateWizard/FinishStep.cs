using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DRANEREL.Application.Reports;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;

namespace LatNavNet.ReportCreateWizard
{
    /// <summary>
    /// Last wizard step: shows what will be created, and Finish writes the report, its tracks and
    /// their graphs in one transaction, then opens the new report in a chart window.
    /// </summary>
    public class FinishStep : UserControl, IWizardStep
    {
        private readonly ReportCreateContext _context;
        private readonly ReportEditService _reportEditService = new ReportEditService();

        private TextBox txtSummary;
        private Button btnFinish;

        public FinishStep(ReportCreateContext context)
        {
            _context = context;
            InitializeComponent();
        }

        public UserControl UserControl => this;

        public bool ShouldSkip => false;

        public void OnShow()
        {
            var summary = new StringBuilder();
            summary.AppendLine($"Report: {_context.ReportOption.ReportName}");
            foreach (var trackOption in _context.TrackOptions)
            {
                summary.AppendLine();
                summary.AppendLine($"{(trackOption.IsVertical ? "Vertical" : "Horizontal")} track: {trackOption.Name} ({trackOption.Percent}%)");
                foreach (var graphOption in GetGraphOptions(trackOption))
                {
                    summary.AppendLine($"    {graphOption.Description}");
                }
            }
            txtSummary.Text = summary.ToString();
        }

        private IEnumerable<GraphOption> GetGraphOptions(TrackOption trackOption)
        {
            return _context.Graphs.TryGetValue(trackOption, out var graphOptions) ? graphOptions : new List<GraphOption>();
        }

        public void OnAfterShow()
        {
            btnFinish.Focus();
        }

        public void OnMoveNext()
        {
        }

        public void OnMoveBack()
        {
        }

        public bool CanMoveBack()
        {
            return true;
        }

        public bool CanMoveNext()
        {
            return true;
        }

        private void btnFinish_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // New reports go after the existing ones.
                _context.ReportOption.ReportOrder = (short)modMain.MemoryManager.VisualizerReports.Count;
                Report report;
                using (var session = (DranerelContext)new DranerelRepository<Report>().CreateEntitySession())
                using (var txn = session.BeginTransaction())
                {
                    report = _reportEditService.WriteToReports(PublicDef.gWellID, PublicDef.gLateralNumber, _context.ReportOption, txn);
                    // WriteToTracks returns the tracks in the order of the options given.
                    var tracks = _reportEditService.WriteToTracks(report, _context.TrackOptions, txn).ToList();
                    for (var i = 0; i < tracks.Count; i++)
                    {
                        _reportEditService.WriteToGraphs(tracks[i], GetGraphOptions(_context.TrackOptions[i]), txn);
                    }
                    session.Commit();
                }

                modMain.MemoryManager.InitReportObjects(report.ReportID);
                modMain.FrmMainForm.DisplayReport(report.ReportID);
                FindForm()?.Close();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            var lblDirections = new Label { Text = "Press Finish to create the report.", AutoSize = true, Location = new System.Drawing.Point(12, 9), ForeColor = System.Drawing.SystemColors.ControlLight };
            txtSummary = new TextBox
            {
                Name = "txtSummary", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical,
                Location = new System.Drawing.Point(3, 32), Size = new System.Drawing.Size(425, 222),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            btnFinish = new Button
            {
                Name = "btnFinish", Text = "Finish", BackColor = System.Drawing.SystemColors.ControlLight,
                Location = new System.Drawing.Point(353, 260), Size = new System.Drawing.Size(75, 23),
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            btnFinish.Click += btnFinish_Click;
            Controls.AddRange(new Control[] { lblDirections, txtSummary, btnFinish });
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(139, 139, 139);
            Name = "FinishStep";
            Size = new System.Drawing.Size(431, 293);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
