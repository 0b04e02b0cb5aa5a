using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    /// <summary>
    /// The two free-text lines of a report (its Header and Trailer), shown in the chart window's
    /// header and on the report's PDF chart page.
    /// </summary>
    internal class frmReportFreeText : FormBase
    {
        private readonly VisualizerReport _vReport;
        private readonly IEntityRepository<Report> _reportRepository = new DranerelRepository<Report>();

        private TextBox txtLine1;
        private TextBox txtLine2;

        public frmReportFreeText(VisualizerReport vReport)
        {
            _vReport = vReport;
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmReportFreeText_Load(object sender, EventArgs e)
        {
            Text = $"Free Text - {_vReport.Name}";
            txtLine1.Text = _vReport.Report.Header;
            txtLine2.Text = _vReport.Report.Trailer;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            var report = _vReport.Report;
            report.Header = txtLine1.Text.Trim();
            report.Trailer = txtLine2.Text.Trim();
            report.ChangeState = ChangeState.Modified;
            _reportRepository.Save(report);

            foreach (var chartForm in modMain.FrmChartsDisplayList.Where(cd => cd.VReport.ReportID == _vReport.ReportID))
            {
                chartForm.ApplyNote();
            }
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Controls.Add(new Label { Text = "Line 1:", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = "Line 2:", AutoSize = true, Location = new Point(12, 45) });
            txtLine1 = new TextBox { Name = "txtLine1", Location = new Point(60, 12), Size = new Size(400, 20) };
            txtLine2 = new TextBox { Name = "txtLine2", Location = new Point(60, 42), Size = new Size(400, 20) };
            var cmdOK = new Button { Name = "cmdOK", Text = "OK", Location = new Point(304, 75), Size = new Size(75, 23) };
            cmdOK.Click += cmdOK_Click;
            var cmdCancel = new Button { Name = "cmdCancel", Text = "Cancel", Location = new Point(385, 75), Size = new Size(75, 23) };
            cmdCancel.Click += cmdCancel_Click;
            Controls.AddRange(new Control[] { txtLine1, txtLine2, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(472, 110);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmReportFreeText";
            Load += frmReportFreeText_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
