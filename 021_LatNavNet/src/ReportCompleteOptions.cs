/*
 * Restores the report-completion choices saved for the current lateral, lets the user change them,
 * and then acts on the finished report file. On Load, each checkbox and the template combo are
 * filled from user settings keyed by PublicDef.gLateralNumber. On OK, the checkbox states are
 * copied into the public properties, the template is resolved by its name, every choice is saved
 * again, the selected actions run through DoWork, and the dialog closes. The actions are a
 * background upload, opening the file or its folder, and building an Outlook message whose text
 * and attachment name come from the well's output data.
 */
#region Using Directives

using C1.Win.C1Input;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRANEREL.Application.Email;
using DRANEREL.Application.Notes;
using DRANEREL.Application.Output;
using DRANEREL.Application.Templates.Email;
using DRANEREL.Application.UserSetting.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using LatNavNet.Custom.Classes;
using LatNavNet.Properties;
using DRANEREL.Infrastructure.Strings;
using log4net;
using DRANEREL.Application.Well.Service;

#endregion

namespace LatNavNet
{
    /// <summary>
    ///     Report completion options dialog for the application.
    /// </summary>
    /// <seealso cref="FormBase" />
    public partial class ReportCompleteOptions : FormBase
    {
        #region Static Fields

        /// <summary>
        ///     The Logger.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmReportCreatePDFPreview));

        #endregion Static Fields

        /// <summary>
        /// Constructor arguments kept for the actions; _filename is the report path used for
        /// upload, opening, the folder and the attachment, and the rest feed WellOutputMapper when
        /// the email is built.
        /// </summary>
        private readonly string _filename;
        private readonly Guid _lateralID;
        private readonly Guid _wellID;
        private readonly double _offsetTimeZone;
        private readonly bool _includeCl;
        private readonly IEnumerable<FormPenService.FormPenZoneDistance> _formPenZones;

        /// <summary>
        /// The setting service
        /// </summary>
        private readonly UserSettingService _userSettingService = new UserSettingService();
        /// <summary>
        /// Template lookups fall back on the embedded default email template resource handed to the
        /// service here.
        /// </summary>
        private readonly EmailTemplateService _templateService = new EmailTemplateService(Resources.default_email_template);
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportCompleteOptions" /> class.
        /// </summary>
        /// <param name="lateralID"></param>
        /// <param name="filename">The filename.</param>
        /// <param name="wellID"></param>
        /// <param name="offsetTimeZone"></param>
        /// <param name="formPenZones"></param>
        /// <param name="includeCl"></param>
        public ReportCompleteOptions(Guid lateralID, string filename, Guid wellID, double offsetTimeZone, bool includeCl, IEnumerable<FormPenService.FormPenZoneDistance> formPenZones)
        {
            _filename = filename;
            _wellID = wellID;
            _offsetTimeZone = offsetTimeZone;
            _includeCl = includeCl;
            _formPenZones = formPenZones;
            _lateralID = lateralID;

            InitializeComponent();
        }

        /// <summary>
        /// Passed to WellOutputMapper so the email text can draw on lateral notes.
        /// </summary>
        private readonly ILateralNoteService _lateralNoteService = new LateralNoteService();
        #region Port Definition

        /// <summary>
        ///     Gets a value indicating whether [upload report].
        /// </summary>
        /// <value><c>true</c> if [upload report]; otherwise, <c>false</c>.</value>
        public bool UploadReport { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether [open report].
        /// </summary>
        /// <value><c>true</c> if [open report]; otherwise, <c>false</c>.</value>
        public bool OpenReport { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether [open report folder].
        /// </summary>
        /// <value><c>true</c> if [open report folder]; otherwise, <c>false</c>.</value>
        public bool OpenReportFolder { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [email report].
        /// </summary>
        /// <value><c>true</c> if [email report]; otherwise, <c>false</c>.</value>
        public bool EmailReport { get; private set; }

        /// <summary>
        /// Gets the template.
        /// </summary>
        /// <value>The template.</value>
        public EmailTemplate Template { get; private set; }

        /// <summary>
        /// Gets the default location, centered.
        /// </summary>
        protected override Point? DefaultLocation
        {
            // Centers the dialog through the base class rather than using a fixed position.
            get { return GetLocationCenter(); }
        }
        #endregion Port Definition

        #region Public Methods

        /// <summary>
        ///     The handler for form closing and save actions to the maintain information.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // These properties are set only here, so a caller should read them after the dialog
            // has closed through OK.
            UploadReport = chkUploadReport.Checked;
            OpenReport = chkOpenReport.Checked;
            OpenReportFolder = chkOpenFolder.Checked;
            EmailReport = chkEmail.Checked;

            // The combo is a DropDownList, so its text is either one of the listed template names
            // or empty when the list is empty.
            var selectedTemplate = cmbTemplate.Text;

            // Template stays null when email is unchecked or when no template matches the name;
            // SendEmailReport then builds a subject-only template.
            Template = EmailReport
                ? _templateService.GetTemplates(selectedTemplate).FirstOrDefault()
                : null;

            // Booleans are stored as "True"/"False" strings, which Load turns back into bools with
            // Convert.ToBoolean.
            _userSettingService.SaveUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteUpload, chkUploadReport.Checked.ToString(), false);
            _userSettingService.SaveUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteOpenReport, chkOpenReport.Checked.ToString(), false);
            _userSettingService.SaveUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteOpenFolder, chkOpenFolder.Checked.ToString(), false);
            _userSettingService.SaveUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteEmailReport, chkEmail.Checked.ToString(), false);
            _userSettingService.SaveUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteSelectedTemplate, selectedTemplate, false);

            // Every action except the upload runs before Close, so the dialog stays on screen
            // while the file or folder opens and the Outlook message is built.
            DoWork();

            Close();
        }

        /// <summary>
        /// Does the work.
        /// </summary>
        private void DoWork()
        {
            // A single try covers every action, so an exception from one step skips the steps
            // after it and is only logged.
            try
            {
                if(UploadReport)
                {
                    // The task is not awaited: the dialog goes on without waiting, and exceptions
                    // raised inside the upload do not reach the catch below.
                    Task.Run(async () => {
                            await modMain.FrmMainForm.UploadReportsAsync(_lateralID, _filename);
                        });
                }

                if (OpenReport)
                {
                    // Starting a file path opens the report in whatever program the shell
                    // associates with its type.
                    Process.Start(_filename);
                }

                if (OpenReportFolder)
                {
                    // GetDirectoryName returns null for a root path, hence the check before
                    // opening the folder.
                    var folder = Path.GetDirectoryName(_filename);

                    if (folder != null)
                    {
                        Process.Start(folder);
                    }
                }

                if (EmailReport)
                {
                    // SendEmailReport catches its own errors and shows a message, so a failed
                    // email is not logged a second time here.
                    SendEmailReport(_filename, Template);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Sends the email report.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="template">The template.</param>
        private void SendEmailReport(string filename, EmailTemplate template)
        {
            try
            {
                // Fallback subject is the bare file name, e.g. C:\Reports\Run.pdf gives "Run.pdf";
                // FileName stays empty, so the original file is attached as it is.
                if (template == null)
                {
                    template = new EmailTemplate
                    {
                        Subject = Path.GetFileName(filename)
                    };
                }

                // The session only needs to live while the well is loaded and mapped; the stamped
                // strings are kept after it is disposed.
                using (IEntitySession session = new DranerelRepository<Well>().CreateEntitySession())
                {
                    Well well = WellOutputMapper.GetWellForOutput(session, _wellID);
                    WellOutputMapper mapper = new WellOutputMapper(well, PublicDef.gUserName, _offsetTimeZone, new DranerelRepository<Graph>(), _includeCl, _formPenZones, _lateralNoteService);
                    var map = mapper.MapToOutput();

                    StringStamper stamper = new StringStamper(map);
                    // Subject, attachment name and body are each passed through the StringStamper
                    // built from this well's output map.
                    template.Subject = stamper.Stamp(template.Subject);
                    template.FileName = stamper.Stamp(template.FileName);
                    template.Body = stamper.Stamp(template.Body);
                }

                // possibleCopy starts as the report itself and is swapped for a renamed copy only
                // when the template asks for a different name.
                var copiedEmailAttachment = false;
                FileInfo fileInfo = new FileInfo(filename);
                FileInfo possibleCopy = fileInfo;

                if (!string.IsNullOrEmpty(template.FileName))
                {
                    // The copy is placed in the report's own folder; with no directory the name is
                    // combined with "", so it resolves against the current directory.
                    FileInfo copy = new FileInfo(Path.Combine(fileInfo.DirectoryName ?? "", template.FileName));

                    // Example: report Run.pdf with template FileName "Well 7.pdf" gives a copy
                    // named Well 7.pdf, but "RUN.PDF" counts as the same name and no copy is made.
                    // File.Copy does not overwrite, so an existing file with that name throws and
                    // ends in the catch.
                    if (!fileInfo.Name.Equals(copy.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        File.Copy(fileInfo.FullName, copy.FullName);
                        possibleCopy = copy;
                        copiedEmailAttachment = true;
                    }
                }

                SendEmail mail = new SendEmail(template, new[] { possibleCopy });
                mail.SendUsingOutlook();

                // Only the temporary copy is deleted; the original report is never removed here.
                if (copiedEmailAttachment)
                {
                    possibleCopy.Delete();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"There was an error creating the outlook message.", Application.ProductName);
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Handles the Load event of the ReportCompleteOptions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ReportCompleteOptions_Load(object sender, EventArgs e)
        {
            // When nothing has been saved, the default "False" leaves the box unchecked.
            chkUploadReport.Checked = Convert.ToBoolean(_userSettingService.GetUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteUpload, false.ToString()));
            chkOpenReport.Checked = Convert.ToBoolean(_userSettingService.GetUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteOpenReport, false.ToString()));
            chkOpenFolder.Checked = Convert.ToBoolean(_userSettingService.GetUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteOpenFolder, false.ToString()));
            chkEmail.Checked = Convert.ToBoolean(_userSettingService.GetUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteEmailReport, false.ToString()));

            // The list of template names becomes the combo's data source, so the first entry is
            // selected until a saved name replaces it.
            var templatesList = _templateService.GetTemplates(true).ToList();
            cmbTemplate.DataSource = templatesList;
            var setting = _userSettingService.GetUserSetting(PublicDef.gLateralNumber, UserSettingKey.ReportCompleteSelectedTemplate, "");

            // A saved name is applied only if it is still in the list, so a deleted template falls
            // back to the first entry.
            if (string.IsNullOrEmpty(setting) == false && templatesList.Contains(setting))
            {
                cmbTemplate.Text = setting;
            }
        }
    }

    #endregion Public Methods
}
