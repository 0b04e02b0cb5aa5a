using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.UserSetting.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.Well.Entity;
using LatNavNet.PDF;
using log4net;
using Scale = DRANEREL.Application.Charting.Scale;

namespace LatNavNet
{
    /// <summary>
    /// Builds the report PDF chosen in frmReportCreatePDF through CreatePDFReport on a background
    /// worker, showing its progress, and then offers the finished file through
    /// ReportCompleteOptions (open, open folder, upload, e-mail).
    /// </summary>
    internal class frmReportCreatePDFPreview : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmReportCreatePDFPreview));
        private readonly string _file;
        private readonly bool _onePage;
        private readonly BackgroundWorker _worker = new BackgroundWorker { WorkerReportsProgress = true };

        private ProgressBar prgReport;
        private double _offsetTimeZone;
        private IEnumerable<FormPenService.FormPenZoneDistance> _formPenZones;

        public frmReportCreatePDFPreview(string file, bool onePage)
        {
            _file = file;
            _onePage = onePage;
            InitializeComponent();

            // The custom TSP scale starts from the TSP report's own X scale; the caller overrides
            // the values its boxes hold.
            var tspScale = modMain.MemoryManager.VisualizerReports.FirstOrDefault(vr => vr.Report.XAxisID == XAxis.XAxisTspID)?
                .HorizontalTracks.FirstOrDefault()?.Scale.XScale ?? new Scale();
            FromDepth = tspScale.Min;
            ToDepth = tspScale.Max;
            GridSize = tspScale.Major;
            MinorGridSize = tspScale.Minor;

            _worker.DoWork += worker_DoWork;
            _worker.ProgressChanged += (sender, e) => prgReport.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            _worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        public Well Well { get; set; }
        public WellLocation WellLocation { get; set; }
        public Lateral ReportLateral { get; set; }
        public IEnumerable<Report> Reports { get; set; }
        public bool IncludeCl { get; set; }
        public bool TSPCustom { get; set; }
        public bool ReverseAxisX { get; set; }
        public bool RotateTSP { get; set; }
        public bool ShowShading { get; set; }
        public double FromDepth { get; set; }
        public double ToDepth { get; set; }
        public double GridSize { get; set; }
        public double MinorGridSize { get; set; }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmReportCreatePDFPreview_Shown(object sender, EventArgs e)
        {
            Text = $"Creating Report PDF - {Well?.QualifiedName}";
            // Dates on the report pages are written in the report's time zone.
            var zoneId = new UserSettingService().GetUserSetting(ReportLateral.LateralID, UserSettingKey.ReportTimeZone, TimeZoneInfo.Local.Id);
            var zone = TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(t => t.Id == zoneId) ?? TimeZoneInfo.Local;
            _offsetTimeZone = zone.GetUtcOffset(DateTime.Now).Subtract(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now)).TotalHours;
            _formPenZones = new FormPenService().GetFormPenZones(ReportLateral.LateralID, null, null, null).ToList();
            _worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var newScale = new Scale { Min = FromDepth, Max = ToDepth, Major = GridSize, Minor = MinorGridSize };
            new CreatePDFReport(_file, Well.WellID, Reports.ToList(), TSPCustom, _offsetTimeZone, IncludeCl, ReverseAxisX, RotateTSP,
                ShowShading, newScale, false, _formPenZones, _onePage).CreatePDF(_worker);
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.Error(e.Error);
                MessageBox.Show(e.Error.Message, @"An error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                modMain.FrmMainForm.ShowForm(new ReportCompleteOptions(ReportLateral.LateralID, _file, Well.WellID, _offsetTimeZone, IncludeCl, _formPenZones), true);
            }
            Close();
        }

        private void frmReportCreatePDFPreview_FormClosed(object sender, FormClosedEventArgs e)
        {
            modMain.FrmRptPDFPreview = null;
            _worker.Dispose();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Controls.Add(new Label { Text = "Creating the report, please wait...", AutoSize = true, Location = new Point(12, 12) });
            prgReport = new ProgressBar { Name = "prgReport", Location = new Point(12, 35), Size = new Size(360, 23) };
            Controls.Add(prgReport);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 72);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmReportCreatePDFPreview";
            Shown += frmReportCreatePDFPreview_Shown;
            FormClosed += frmReportCreatePDFPreview_FormClosed;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
