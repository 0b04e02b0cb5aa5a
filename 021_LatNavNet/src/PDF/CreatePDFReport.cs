/*
 * Builds one merged PDF well report. CreatePDF loads the well inside a repository session and maps
 * it to output data. Unless one-page mode is on, it then fills PDF templates for the cover, the
 * lateral-notes and the last pages. Each report, ordered by ReportOrder and then Name, becomes a
 * chart page: ExportChartToPDF draws it, and chart and well fields are stamped onto it. Every page
 * is a temporary file handed to a PdfMerger, which merges them at the end. Each helper adds its
 * temp files to one shared list, and CreatePDF's finally block deletes them whether or not the run
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DRANEREL.Application.Charting;
using DRANEREL.Application.Notes;
using DRANEREL.Application.Output;
using static DRANEREL.Application.Well.Service.FormPenService;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.PDF;
using DRANEREL.Well.Entity;
using log4net;
using LatNavNet.Custom.Classes;
using Scale = DRANEREL.Application.Charting.Scale;

namespace LatNavNet.PDF
{
    public class CreatePDFReport
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CreatePDFReport));
        private readonly string _finalReportName;
        private readonly Guid _wellID;
        private readonly IEnumerable<Report> _reports;
        private readonly IEntityRepository<Well> _wellRepository = new DranerelRepository<Well>();
        private readonly bool _tspCustom;
        private readonly double _offsetTimeZone;
        private readonly bool _includeCl;
        private readonly ILateralNoteService _lateralNoteService = new LateralNoteService();
        private readonly bool _reverseAxisX;
        private readonly bool _rotateTSP;
        private readonly bool _showShading;
        /// <summary>
        /// X scale used only for the extra TSP chart page added when _tspCustom is set.
        /// </summary>
        private readonly Scale _newScale;
        private readonly IEntityRepository<Report> _reportRepository = new DranerelRepository<Report>();
        private readonly bool _useVectorImages;
        private readonly IEnumerable<FormPenZoneDistance> _formPenZones;
        /// <summary>
        /// Always equal to _onePageTemplate, since both come from the same constructor argument.
        /// When set, the cover, notes and last pages are skipped and chart pages use the one-page
        /// template.
        /// </summary>
        private readonly bool _chartPagesOnly;
        private readonly bool _onePageTemplate;

        /// <summary>
        /// Stamper input for notes pages. AllLateralNotes is the text for the page being filled.
        /// AllLateralNotesOverflow is checked after each fill to decide whether another notes page
        /// follows.
        /// </summary>
        private class Notes
        {
            public string AllLateralNotes { get; set; }
            public string AllLateralNotesOverflow { get; set; }
        }

        public CreatePDFReport(string finalReportName, Guid wellID, IEnumerable<Report> reports, bool tspCustom,
            double offsetTimeZone, bool includeCl, bool reverseAxisX, bool rotateTSP, bool showShading, Scale newScale, bool useVectorImages,
            IEnumerable<FormPenZoneDistance> formPenZones, bool onePageTemplate)
        {
            _finalReportName = finalReportName;
            _wellID = wellID;
            _reports = reports;
            _tspCustom = tspCustom;
            _offsetTimeZone = offsetTimeZone;
            _includeCl = includeCl;
            _reverseAxisX = reverseAxisX;
            _rotateTSP = rotateTSP;
            _showShading = showShading;
            _newScale = newScale;
            _useVectorImages = useVectorImages;
            _formPenZones = formPenZones;
            _onePageTemplate = onePageTemplate;
            _chartPagesOnly = onePageTemplate;
        }

        /// <summary>
        /// Reports progress through the optional worker as pageCount over totalCount. Any exception
        /// is logged and rethrown, and the temp files are still deleted.
        /// </summary>
        public void CreatePDF(BackgroundWorker worker)
        {
            var filesToDelete = new List<string>();
            try
            {
                var pageCount = 0;
                // Example: 3 reports with _tspCustom set give 4 + 3 + 1 = 8. The first step is
                // then 1/8 of 100 = 12.5, which the int cast truncates to 12.
                var totalCount = 4 + _reports.Count() + (_tspCustom ? 1 : 0);
                worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));

                var directoryName = Path.GetDirectoryName(_finalReportName) ?? "";
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }
                var pdfMerger = new PdfMerger(new FileInfo(_finalReportName));
                using (var session = _wellRepository.CreateEntitySession(false))
                {
                    var well = WellOutputMapper.GetWellForOutput(session, _wellID);
                    pageCount++;
                    worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));
                    var mapper = new WellOutputMapper(well, PublicDef.gUserName, _offsetTimeZone,
                        new DranerelRepository<Graph>(), _includeCl, _formPenZones, _lateralNoteService);
                    var wellOutput = mapper.MapToOutput();
                    pageCount++;
                    worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));
                    // In one-page mode the cover, notes and last pages are skipped and the counter
                    // restarts at 0. Otherwise the helper returns the count advanced by the steps
                    // it reported.
                    pageCount = _chartPagesOnly ? 0 : OutputReportPagesPdf(pdfMerger, filesToDelete, wellOutput, pageCount, totalCount, worker);
                    // The unit symbol comes from the well held in modMain.MemoryManager, not from
                    // the well loaded above. It is a foot mark for feet, otherwise m.
                    var drillingTargetLineSymbol = modMain.MemoryManager.Well.WellLocation.UsesFeet ? "'" : "m";
                    foreach (var report in _reports.OrderBy(r => r.ReportOrder).ThenBy(r => r.Name))
                    {
                        // With centre-line info requested, the report header is overwritten with
                        // the drilling target line text and the report is saved to the repository.
                        // The change therefore persists beyond this export.
                        if (_includeCl)
                        {
                            report.Header = GetDrillingTargetLineInfo(report.Lateral, drillingTargetLineSymbol);
                            report.ChangeState = ChangeState.Modified;
                            _reportRepository.Save(report);
                        }

                        // Axis reversal applies only to measured-depth and vertical-section X
                        // axes, and rotation only to TSP X axes; any other axis gets neither.
                        var reverse = false;
                        var rotateTSP = false;
                        if (report.XAxisID == XAxis.XAxisMeasureDepthID || report.XAxisID == XAxis.XAxisVerticalSectionID)
                            reverse = _reverseAxisX;
                        else if (report.XAxisID == XAxis.XAxisTspID)
                            rotateTSP = _rotateTSP;

                        var visualizerReport = new VisualizerReport(report, wellOutput);
                        // For a reversed axis, the first horizontal track's X scale is cloned
                        // before it is inverted. The clone is put back after the page is drawn, so
                        // the inversion does not remain on the report.
                        var xScale = reverse ? visualizerReport.HorizontalTracks.FirstOrDefault()?.Scale.XScale : null;
                        var originalXScale = xScale?.Clone() as Scale;
                        if (xScale != null)
                            xScale.Inverted = true;

                        OutputChartPdf(pdfMerger, filesToDelete, visualizerReport, well, wellOutput, reverse,
                            rotateTSP, _showShading, xScale);
                        if (originalXScale != null)
                            visualizerReport.SetXScaleSettings(originalXScale);

                        pageCount++;
                        worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));
                    }

                    if (_tspCustom)
                    {
                        // Reuses the first TSP report loaded in the application's memory and draws
                        // it with _newScale and no reversal. Its original X scale settings are
                        // then restored. Nothing is added when no such report is loaded.
                        var report = modMain.MemoryManager.VisualizerReports.FirstOrDefault(vr => vr.Report.XAxisID == XAxis.XAxisTspID);
                        if (report != null)
                        {
                            var visualizerReport = new VisualizerReport(report.Report, wellOutput);
                            var originalXScale = visualizerReport.GetXScaleSettings();
                            OutputChartPdf(pdfMerger, filesToDelete, visualizerReport, well, wellOutput, false, _rotateTSP, _showShading, _newScale);
                            visualizerReport.SetXScaleSettings(originalXScale);

                            pageCount++;
                            worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));
                        }
                    }
                }
                // All page files must still exist at this point, which is why deletion waits for
                // the finally block.
                pdfMerger.Merge();
                worker?.ReportProgress(100);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
            finally
            {
                filesToDelete.ForEach(File.Delete);
            }
        }

        /// <summary>
        /// Adds template pages 1, 2 (repeated as often as the notes need) and 4, in that order. It
        /// returns pageCount advanced by three, however many notes pages were made.
        /// </summary>
        private int OutputReportPagesPdf(PdfMerger pdfMerger, List<string> filesToDelete, WellOutput wellOutput, int pageCount, int totalCount, BackgroundWorker worker)
        {
            var pdfTemplateFileName = GetPDFTemplate(1, filesToDelete);
            pdfMerger.AddFile(OutputPdf(filesToDelete, pdfTemplateFileName, wellOutput));
            pageCount++;
            worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));

            // Both properties start with the full notes text, so non-empty notes give at least one
            // page and empty notes give none. Each pass moves the leftover text into
            // AllLateralNotes and clears the overflow. Another page follows only if filling the
            // template writes text back into AllLateralNotesOverflow.
            var notes = new Notes { AllLateralNotes = wellOutput.AllLateralNotes, AllLateralNotesOverflow = wellOutput.AllLateralNotes };
            var pdfTemplateFileName2 = GetPDFTemplate(2, filesToDelete);
            while (!string.IsNullOrEmpty(notes.AllLateralNotesOverflow))
            {
                notes.AllLateralNotes = notes.AllLateralNotesOverflow;
                notes.AllLateralNotesOverflow = null;
                pdfMerger.AddFile(OutputPdf(filesToDelete, pdfTemplateFileName2, notes, wellOutput));
            }
            pageCount++;
            worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));

            // Number 4 has no case of its own in GetPDFTemplate and falls to the default, the
            // last-page resource.
            var pdfTemplateFileName3 = GetPDFTemplate(4, filesToDelete);
            pdfMerger.AddFile(OutputPdf(filesToDelete, pdfTemplateFileName3, wellOutput));
            pageCount++;
            worker?.ReportProgress((int)((pageCount / (double)totalCount) * 100));
            return pageCount;
        }

        /// <summary>
        /// An existing file at the fixed local path for the requested number takes precedence, and
        /// it is checked before the one-page override. Otherwise the embedded resource is written
        /// to a new temp file that is registered for deletion. One-page mode turns every request
        /// into 10. Example: request 2 with one-page mode off writes ReportPageTwoNew.
        /// </summary>
        private string GetPDFTemplate(int pageNumber, List<string> filesToDelete)
        {
            var testFileName = $"c:\\pdf\\Report Page {pageNumber}.pdf";
            if (File.Exists(testFileName))
                return testFileName;

            var tempPdf = Path.GetTempFileName();
            filesToDelete.Add(tempPdf);
            pageNumber = _onePageTemplate ? 10 : pageNumber;
            switch (pageNumber)
            {
                case 1:
                    File.WriteAllBytes(tempPdf, Properties.Resources.ReportPageOneNew);
                    break;
                case 2:
                    File.WriteAllBytes(tempPdf, Properties.Resources.ReportPageTwoNew);
                    break;
                case 3:
                    File.WriteAllBytes(tempPdf, Properties.Resources.ReportChartNew);
                    break;
                case 10:
                    File.WriteAllBytes(tempPdf, Properties.Resources.OnePage);
                    break;
                default:
                    File.WriteAllBytes(tempPdf, Properties.Resources.ReportPageLastNew);
                    break;
            }

            return tempPdf;
        }
        /// <summary>
        /// Draws the charts into a copy of the chart template, then stamps chart and well fields
        /// onto that copy and inserts the stamped file into the merger. When reverseAxisX is set
        /// and no scale is passed, the first horizontal track's X scale is inverted in place.
        /// </summary>
        private void OutputChartPdf(PdfMerger pdfMerger, List<string> filesToDelete, VisualizerReport report, Well well, WellOutput wellOutput, bool reverseAxisX, bool rotate, bool showShading, Scale xScale = null)
        {
            var chartOutput = new ChartOutputMapper(report.Report, well).MapToOutput();

            var finalReport = new FileInfo(Path.GetTempFileName());
            filesToDelete.Add(finalReport.FullName);

            var pdfTemplateFileName = _chartPagesOnly ? GetPDFTemplate(10, filesToDelete) : GetPDFTemplate(3, filesToDelete);
            if (reverseAxisX)
            {
                xScale = xScale ?? report.HorizontalTracks.FirstOrDefault()?.Scale.XScale;
                if (xScale != null)
                    xScale.Inverted = true;
            }

            new ExportChartToPDF(_useVectorImages).Export(report, pdfTemplateFileName, finalReport.FullName, rotate, showShading, xScale);
            pdfMerger.InsertFileAtPage(OutputPdf(filesToDelete, finalReport.FullName, chartOutput, wellOutput), -1);
        }
        /// <summary>
        /// Fills the form fields of fileName from the given objects, in the order passed, into a
        /// new temp file. The file is registered for deletion and returned to the merger.
        /// </summary>
        private FileInfo OutputPdf(List<string> filesToDelete, string fileName, params object[] objects)
        {
            var pdfFile = new FileInfo(fileName);
            var tempPdf = new FileInfo(Path.GetTempFileName());
            var stamper = new PdfStamper(pdfFile, tempPdf, new StamperFieldHelper(), objects);
            stamper.FillForm();
            filesToDelete.Add(tempPdf.FullName);

            return tempPdf;
        }

        /// <summary>
        /// Returns an empty string when the lateral has no centre-line TVD. Example: TVD 8523.6, a
        /// foot symbol and inclination 90 give "Drilling Target Line: 8524' TVD 0VS @ 90 inc".
        /// Math.Round rounds halves to even, so 8522.5 becomes 8522.
        /// </summary>
        private static string GetDrillingTargetLineInfo(Lateral lateral, string feetMetersSymbol)
        {
            if (!lateral.CenterLineKbTVD.HasValue)
            {
                return "";
            }
            return "Drilling Target Line: " + Math.Round(lateral.CenterLineKbTVD.Value, 0) + feetMetersSymbol + " TVD 0VS @ " + lateral.CenterLineInclination + " inc";
        }
    }
}
