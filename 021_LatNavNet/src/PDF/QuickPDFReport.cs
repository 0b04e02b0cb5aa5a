/*
 * Creates a quick PDF for a single report's lateral and then shows the report-complete form. It
 * first works out the hour offset between the user's saved time zone and the machine's local zone.
 * It then generates a lateral note, puts it in front of the existing notes and saves the result.
 * Next it loads the lateral with its well, operator and location, builds the output path from a
 * user setting or a Documents default, and fetches the FormPen zones. Finally it creates the PDF
 * and opens the completion form. Any exception is logged and shown in an error message box, and
 * nothing is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using System.Windows.Forms;
using DRANEREL.Infrastructure.File;
using static DRANEREL.Application.Well.Service.FormPenService;
using DRANEREL.Application.Well.Service;
using DRANEREL.Application.Notes;
using DRANEREL.Application.UserSetting.Service;
using log4net;

namespace LatNavNet.PDF
{
    public class QuickPDFReport
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(QuickPDFReport));
        private readonly Report _report;
        private readonly IEntityRepository<DRANEREL.Well.Entity.Lateral> _lateralRepository = new DranerelRepository<DRANEREL.Well.Entity.Lateral>();
        private readonly UserSettingService _userSettingService = new UserSettingService();
        private readonly ILateralNoteService _lateralNoteService = new Custom.Classes.LateralNoteService();
        private readonly LateralService _lateralService = new LateralService();

        public QuickPDFReport(Report report)
        {
            _report = report;
        }

        public void CreateQuickReport()
        {
            try
            {
                // When no zone is saved, the machine's local zone id is the default.
                var userTimeZoneId = _userSettingService.GetUserSetting(_report.LateralID, UserSettingKey.TimeZoneId, TimeZoneInfo.Local.Id);

                // Throws if the saved zone ID matches no system time zone (looked up by id: Mono's
                // zone list leaves out Etc/UTC); the catch below reports it.
                var userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(userTimeZoneId);
                var localTimeSpan = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                var userTimeSpan = userTimeZone.GetUtcOffset(DateTime.Now);
                var diffTimeSpan = userTimeSpan.Subtract(localTimeSpan);
                // For example, a user zone at UTC-5 on a machine at UTC-6 gives -5 - (-6) = +1
                // hour.
                var localDateOffset = (double)diffTimeSpan.TotalHours;

                string strTextToAdd = _lateralNoteService.GenerateLateralNote(_report.LateralID, localDateOffset);
                // The new note comes before the existing notes, and they are joined with no
                // separator.
                strTextToAdd = strTextToAdd + _lateralService.GetLateralNotes(_report.LateralID);
                _lateralService.AddLateralNote(_report.LateralID, strTextToAdd);

                using (var session = _lateralRepository.CreateEntitySession(false))
                {
                    var lateral = _lateralRepository.QueryAll(session).Where(l => l.LateralID == _report.LateralID)
                        .Include(l => l.Well.OperatorContact.Operator).Include(l => l.Well.WellLocation).First();
                    var defaultQuickReportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\LatNav Reports\";
                    //default path: C:\Users\{user}\Documents\LatNav Reports
                    var qrPath = _userSettingService.GetUserSetting(PublicDef.gLateralNumber, UserSettingKey.QuickReportPath, defaultQuickReportPath);
                    // The name includes the current day, month, year and a 12-hour time with
                    // AM/PM.
                    var qrFileName = $"Quick Report for {lateral.Well.QualifiedName} - {DateTime.Now:d MMM yyyy hhmm tt}.pdf";
                    var qrFullQualifiedFileName = new FileNameHelper().CreateValidFileNameAndPath(qrPath, qrFileName);

                    var frmPenService = new FormPenService();
                    var zones = frmPenService.GetFormPenZones(lateral.LateralID, null, null, null);
                    var pdf = new CreatePDFReport(qrFullQualifiedFileName, lateral.WellID.GetValueOrDefault(Guid.Empty),
                        new List<Report> { _report }, false, localDateOffset, true, false, false,
                        true, null, false, zones, true);
                    pdf.CreatePDF(null);
                    // The completion form gets the file path, a zero and an empty distance list.
                    var completeOptions = new ReportCompleteOptions(lateral.LateralID, qrFullQualifiedFileName, lateral.WellID.GetValueOrDefault(Guid.Empty),
                        0, false, new List<FormPenZoneDistance>());
                    modMain.FrmMainForm.ShowForm(completeOptions, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message, @"An error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
