/*
 * Handles the main form's ribbon commands: opening the web portal with a login token, closing a
 * lateral, checking the server for new well data, importing or uploading data files, emailing log
 * files, replacing charts from templates, and saving window layouts and display preferences. Most
 * handlers read and change shared static state in PublicDef and modMain, such as the current well
 * and lateral IDs, the open chart windows and the memory manager. Display toggles write to
 * Settings.Default at once. ShowForm is the common route for opening child forms and hooks
 * ChildForm_Closed, so closing such a form restores focus and releases that form's memory-manager
 * lock. Uploads and client-side imports both end by refreshing data: uploads by re-running the
 * new-data check, and the external import tool through its Exited handler.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using FilterInfo = C1.Win.C1TrueDBGrid.FilterInfo;
using C1.Win.C1Ribbon;
using C1.Win.C1TrueDBGrid;
using General.Utilities;
using DRANEREL.Application.Rest;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Logging;
using DRANEREL.Rest.Model.Well;
using DRANEREL.Well.Entity;
using LatNavNet.Custom.Classes;
using LinqKit;
using log4net;
using System.Configuration;
using DRANEREL.Application.Charting;
using DRANEREL.Application.Well;
using LatNavNet.Properties;

namespace LatNavNet
{
    internal partial class frmMain : FormBase
    {
        /// <summary>
        /// The awaited URL falls back to the bare portal address on any error, so the browser opens
        /// either way.
        /// </summary>
        private async void mnuOpenWDMS_Click(object sender, EventArgs e)
        {
            Process.Start(await GetLoginUrlAsync());
        }

        /// <summary>
        /// Asks the REST service for the current user's security token and appends it as
        /// tokenString to the portal's login page. Any exception is logged, and the base URL is
        /// returned without a token.
        /// </summary>
        private static async Task<string> GetLoginUrlAsync()
        {
            var wdmsUrl = RestClientService.WDMSUrl;
            try
            {
                using (var loader = new RestData(PublicDef.BasicAuthToken))
                {
                    // The token is URL-encoded because it is sent as a query-string value. (WebUtility:
                    // under Mono, System.Web's HttpUtility swaps the configuration system out.)
                    var token = System.Net.WebUtility.UrlEncode(await loader.GetAsync<string>("api/v1/users/{0}/securitytoken", PublicDef.gUserID));
                    return $"{wdmsUrl}/home/login?tokenString={token}";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return wdmsUrl;
            }
        }

        /// <summary>
        /// Closes every chart window, then clears the shared well, lateral, data-state and
        /// memory-manager state before refreshing the ribbon.
        /// </summary>
        public void CloseLateral()
        {
            // Iterates over a ToList copy, so the loop is not disturbed if closing a chart changes
            // FrmChartsDisplayList.
            modMain.FrmChartsDisplayList.ToList().ForEach(delegate (frmChartsDisplay cd)
            {
                cd.Close(false);
            });

            PublicDef.gLateralNumber = Guid.Empty;
            PublicDef.gWellID = Guid.Empty;
            PublicDef.DataState = null;
            PublicDef.goLastDip = new LastDip();

            modMain.MemoryManager = null;

            // Runs last so the ribbon state is computed from the cleared IDs.
            SetRibbonState();
        }

        public void OpenLateral()
        {
            modMain.FrmMainForm.SetWellUnits();
        }

        private void btnAddFormationLabels_Click(object sender, EventArgs e)
        {
            // Labels are added to the topmost chart's report, so nothing happens when no chart is
            // open.
            if (modMain.FrmChartsDisplayTop == null) return;

            ShowForm(new frmAddFormationLabels(modMain.FrmChartsDisplayTop.VReport), true);
        }

        private void rbSwitchCorrelation_Click(object sender, EventArgs e)
        {
            ShowForm(new frmSwitchCorrelation(), true);
        }

        private void btnRefreshCharts_Click(object sender, EventArgs e)
        {
            modMain.FrmMainForm.CallUpdateCharts(false);
        }

        /// <summary>
        /// Checks the server for new data on the open well and, if there is any, opens the lateral
        /// selection dialog. This needs an open well and online mode.
        /// </summary>
        private async void btnCheckForNewData_Click(object sender, EventArgs e)
        {
            if (PublicDef.gWellID == Guid.Empty) return;
            if (!PublicDef.IsOnline)
            {
                MessageBox.Show("Cannot perform server actions in offline mode.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Pending client commands for the well are processed before the assignment is queried.
            MainSupport.ProcessClientCommands(PublicDef.gWellID);

            var assignedWell = await frmWellCheckin.GetAssignedWellAsync(PublicDef.gWellID);
            if (assignedWell == null)
            {
                MessageBox.Show(@"Well is not assigned to you.  Please correct well assignment in WDMS.", "LatNav.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // A null DataStatusFlags becomes 0, which matches none of the flags below and
                // leads to the "not found" message.
                var DataStatus = (WellDataStatusFlag)Enum.ToObject(typeof(WellDataStatusFlag),
                    assignedWell.DataStatusFlags ?? 0);

                // Only these five flags count as new data. A status holding only other flags is
                // reported as having nothing new.
                if ((DataStatus & WellDataStatusFlag.NewSurveyData) == WellDataStatusFlag.NewSurveyData ||
                    (DataStatus & WellDataStatusFlag.NewCorrelationData) == WellDataStatusFlag.NewCorrelationData ||
                    (DataStatus & WellDataStatusFlag.NewPlan) == WellDataStatusFlag.NewPlan ||
                    (DataStatus & WellDataStatusFlag.Relogged) == WellDataStatusFlag.Relogged ||
                    (DataStatus & WellDataStatusFlag.NewOffset) == WellDataStatusFlag.NewOffset)
                {
                    // The decoded flags go to the dialog through its DataStatus property.
                    using (frmLateralSelect frm = new frmLateralSelect(PublicDef.gWellID, null) {DataStatus = DataStatus})
                        frm.ShowDialog();

                    modMain.FrmMainForm.SetSbText("Well Opened...", false, 1);
                }
                else
                {
                    MessageBox.Show(@"New data was not found for this well.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Offline, or with the client license checked out, this runs the local import tool named
        /// by the "CSI" app setting, found beside the entry assembly and given the argument
        /// "WellID_" plus the well GUID. Otherwise the user picks files that are uploaded to the
        /// server.
        /// </summary>
        private void btnCSImport_Click(object sender, EventArgs e)
        {
            if (PublicDef.IsOnline == false || PublicDef.ClientLicense.IsCheckedOut)
            {
                try
                {
                    var csi = new FileInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), ConfigurationManager.AppSettings["CSI"]));
                    if (csi.Exists)
                    {
                        var startInfo = new ProcessStartInfo
                        {
                            FileName = csi.FullName,
                            Arguments = "WellID_" + PublicDef.gWellID,
                            UseShellExecute = false,
                            RedirectStandardInput = true
                        };

                        // EnableRaisingEvents is needed for Exited to fire at all.
                        // SynchronizingObject makes the handler run on this form's UI thread,
                        // where it touches shared state.
                        var csiApplication = new Process {StartInfo = startInfo, EnableRaisingEvents = true, SynchronizingObject = this};
                        csiApplication.Exited += csiApplication_Exited;
                        csiApplication.Start();
                    }
                    else
                    {
                        MessageBox.Show("The file import tool does not exist on your machine. Please contact your administrator.");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                var dlg = new OpenFileDialog
                          {
                              Title = @"Select data files to upload",
                              Multiselect = true,
                              Filter = @"Data files|*.csv;*.txt;*.xls;*.xlsx;*.las|Survey files|*.csv;*.txt;*.xls;*.xlsx|Curve data files|*.las|All Files|*.*",
                              CheckFileExists = true
                          };

                // Only Cancel aborts. Any other dialog result proceeds with the chosen files.
                if (dlg.ShowDialog() == DialogResult.Cancel) return;

                var files = dlg.FileNames;
                UploadFiles(sender, e, files);
            }
        }

        /// <summary>
        /// Posts each file to the lateral's upload endpoint one at a time and shows a result box
        /// per file. If any records were loaded, it re-runs the new-data check.
        /// </summary>
        private void UploadFiles(object sender, EventArgs e, string[] files)
        {
            var progressReporter = new ProgressReporter(ToolStripProgressBar);

            // Task.Run with .Result blocks the UI until the request ends. Because the lambda runs
            // on the thread pool, its awaits do not need the blocked UI thread to resume.
            var well = Task.Run(async () => await frmWellCheckin.GetAssignedWellAsync(PublicDef.gWellID)).Result;
            if (well == null)
            {
                MessageBox.Show(@"Well is not assigned to you.  Please correct well assignment in WDMS.", "LatNav.Net", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                progressReporter.Show();
                // Each file advances the bar twice, once before and once after its post, plus one
                // spare step. For example, 3 files give a maximum of 7.
                progressReporter.SetMinMax(0, files.Length * 2 + 1);
                progressReporter.ReportProgress(0);

                int processed = 0;
                using (RestData saver = new RestData(PublicDef.BasicAuthToken))
                {
                    foreach (FileInfo file in files.Select(f => new FileInfo(f)))
                    {
                        progressReporter.IncrementProgress();

                        try
                        {
                            // Opens and immediately closes the file for reading, to find a lock or
                            // access error before anything is sent.
                            using (new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                                ;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            MessageBox.Show(string.Format("An error occurred reading {0}.  Please double check no other applicaiton is accessing the file.\n\n{1}", file.Name, ex.Message), "An error occurred.", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            // The second increment keeps a skipped file at the same two steps as
                            // an uploaded one.
                            progressReporter.IncrementProgress();
                            continue;
                        }

                        var result = Task.Run(async () => await saver.PostWithResultAsync<DRANEREL.Rest.Model.Upload.DataUpload>("api/v1/laterals/{0}/dataupload", file, PublicDef.gLateralNumber)).Result;

                        progressReporter.IncrementProgress();

                        if (result.Success)
                        {
                            // processed sums the record counts from successful files only.
                            processed += result.Count;
                            MessageBox.Show(string.Format("{0} - {1} {2} records loaded in {3} ms.", file.Name, result.Count, result.FileType, result.Duration), "Upload result", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            var msg = string.Join(", ", result.Errors);

                            MessageBox.Show($"{file.Name} - {msg}", @"Upload failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                progressReporter.ReportComplete();
                // Reuses the new-data handler so the freshly loaded data can be picked up. It is
                // async void, so it runs without being awaited.
                if (processed > 0) btnCheckForNewData_Click(sender, e);
            }
            finally
            {
                // The finally block resets the cursor and hides progress even when a post throws.
                Cursor = Cursors.Default;
                progressReporter.Hide();
            }
        }

        /// <summary>
        /// Runs when the import tool exits. It does nothing unless the server reports a CSI start
        /// depth for the lateral. Recalculation and persisting happen only if the memory-manager
        /// lock is obtained, but the data-state updates run either way.
        /// </summary>
        private void csiApplication_Exited(object sender, EventArgs e)
        {
            var wellService = new WellService();
            var csiData = wellService.GetCsiStartDepth(PublicDef.gLateralNumber);

            if (csiData.HasValue)
            {
                if (CanLockMemoryManager())
                {
                    DbTools.RecalculateData(false);

                    modMain.MemoryManager.Persist(this, false);
                }

                var dataStateService = new DRANEREL.Application.Transfer.Service.DataStateService();
                dataStateService.SetAllDepths(PublicDef.DataState);
                dataStateService.SetHasClientSideDataImport(PublicDef.DataState, true);
            }
        }

        private void cbShadeCrossSection_CheckedChanged(object sender, EventArgs e)
        {
            // Each display toggle is saved at once and then applied to every open chart.
            Settings.Default.ShowShading = cbShadeCrossSection.Checked;
            Settings.Default.Save();
            foreach (frmChartsDisplay cd in modMain.FrmChartsDisplayList) cd.VReport.ShowShading(cbShadeCrossSection.Checked);
        }

        private void rbchkDisplayDots_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.UseDots = rbchkDisplayDots.Checked;
            Settings.Default.Save();
            // Pushes the saved setting, not the checkbox, to each chart's report.
            foreach (VisualizerReport report in modMain.FrmChartsDisplayList.Select(cd => cd.VReport)) report.DisplayDots(Settings.Default.UseDots);
        }

        private void btnPlanData_Click(object sender, EventArgs e)
        {
            this.ShowForm(new frmPlanData(), true);
        }

        private void cbShowDipOnCrossSection_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void c1Ribbon1_MinimizedChanged(object sender, EventArgs e)
        {
            C1.Win.C1Ribbon.C1Ribbon ribbon = (C1.Win.C1Ribbon.C1Ribbon)sender;
            // Remembers the ribbon's minimized state across sessions.
            Settings.Default.RibbonMinimized = ribbon.Minimized;
            Settings.Default.Save();
        }

        private void btnEmailLogFiles_Click(object sender, EventArgs e)
        {
            EmailLogFiles($"Log files from {PublicDef.gUserLogonID}", "Please provide some information about why you're emailing the log files.  Error details, actions you were taking...");
        }
        /// <summary>
        /// Attaches each log4net file appender's current file plus rolled files ".1" to ".10",
        /// stopping at the first missing number. For example, if ".1" and ".2" exist but ".3" does
        /// not, three files are attached for that appender. It first tries Outlook and, if that
        /// throws, sends through mailto instead.
        /// </summary>
        public static void EmailLogFiles(string subject, string body)
        {
            Logger.Info("Emailing log files...");

            var template = new DRANEREL.Application.Templates.Email.EmailTemplate()
            {
                ToAddresses = new[] {"helpdesk@support.example"},
                Subject = subject,
                Body = body,
            };

            var files = new List<FileInfo>();
            foreach (log4net.Appender.FileAppender appender in Logger.Logger.Repository.GetAppenders().Where(a => a is log4net.Appender.FileAppender).Cast<log4net.Appender.FileAppender>())
            {
                files.Add(new FileInfo(appender.File));
                for (int i = 1; i <= 10; ++i)
                {
                    string file = appender.File + $".{i}";
                    if (File.Exists(file) == false)
                        break;

                    files.Add(new FileInfo(file));
                }
            }

            var email = new DRANEREL.Application.Email.SendEmail(template,files);
            try
            {
                email.SendUsingOutlook(true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"There was an error creating the outlook message.", Application.ProductName);
                Logger.Error(ex);
                if (files.Any())
                {
                    // Reverse, Take and Reverse keep the last 200 lines of the first log in their
                    // original order, for inclusion in the mailto body.
                    var lines = ReadLines(files.First()).Reverse().Take(200).Reverse();
                    template.Body = $"{template.Body}\n\n{string.Join("\n", lines)}";
                }
                email.SendUsingMailTo();
            }
        }

        /// <summary>
        /// Opens with FileShare.ReadWrite so the log can be read while its appender still holds it
        /// open for writing. The whole file is read into memory.
        /// </summary>
        private static IEnumerable<string> ReadLines(FileInfo file)
        {
            var lines = new List<string>();
            using (var stream = File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                while (!reader.EndOfStream)
                    lines.Add(reader.ReadLine());
            }
            return lines;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnCreateTemplate_Click(object sender, EventArgs e)
        {
            ShowForm(new FormReportTemplateExport(), true);
        }

        /// <summary>
        /// Replaces all charts for the lateral with ones built from chosen templates, carrying over
        /// the saved color user settings. Order matters: close windows, capture settings, purge old
        /// reports, create new ones, reattach settings, then reload report objects and show them.
        /// </summary>
        private async void btnReplaceReports_Click(object sender, EventArgs e)
        {
            var frm = new FormReportTemplateSelect();
            // Shown modally, so DialogResult is final by the next line.
            ShowForm(frm, true);

            if (frm.DialogResult != DialogResult.OK) return;

            if (MessageBox.Show("All current charts will be removed and new charts will be created based on the chosen template.  Press Ok to continue.", "Replace Charts?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                return;

            modMain.FrmChartsDisplayList.ToList().ForEach(delegate (frmChartsDisplay cd)
            {
                cd.Close(false);
            });
            
            foreach (var child in MdiChildren)
            {
                child.Close();
            }
            System.Windows.Forms.Application.DoEvents(); //Must call this so resources get released!

            var colorUserSettings = new List<DRANEREL.Charting.Entity.ColorUserSetting>();

            // Save existing color-user-settings to recreate data on new reports.

            var repos = new DranerelRepository<DRANEREL.Charting.Entity.ColorUserSetting>();
            // The Include calls eager-load the segments, report and track, so the captured
            // settings remain usable after the session is disposed and the reports are purged.
            using(var session = repos.CreateEntitySession())
            {
                var settings = await repos.QueryAll(session)
                    .Include(cus => cus.ColorDynamicSegments)
                    .Include(cus => cus.Report)
                    .Include(cus => cus.Track)
                    .Where(cus => cus.LateralID == PublicDef.gLateralNumber)
                    .ToListAsync();

                colorUserSettings.AddRange(settings);
            }

            // Purge old reports
            await new PurgeService().PurgeReportsFromDBAsync(PublicDef.gWellID);

            // Create new reports
            var reportCreator = new ReportCreator(PublicDef.gWellID, PublicDef.gLateralNumber, new ProgressReporter(ToolStripProgressBar));
            // Reports are created before the color settings are attached, because the settings are
            // matched to these new reports.
            reportCreator.CreateReports(frm.Templates);

            await reportCreator.AttachColorUserSettingsAsync(colorUserSettings);

            // The memory manager's report objects are rebuilt from the new reports before they are
            // displayed.
            modMain.MemoryManager.InitReportObjects();
            ShowReports(false);
        }

        private void cmdEmailTemplateEdit_Click(object sender, EventArgs e)
        {
            this.ShowForm(new FormEmailTemplateEdit(), true);
        }

        private void cbCanSelectOffset_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.CanSelectOffset = cbCanSelectOffset.Checked;
            Settings.Default.Save();
        }

        /// <summary>
        /// A visible form is only activated. A modal form is shown as a dialog and then disposed. A
        /// non-modal form whose type is not in _mdiForms becomes an owned floating window. Any
        /// other form becomes an MDI child.
        /// </summary>
        public void ShowForm(FormBase childForm, bool modal = false)
        {
            if (childForm == null) return;
            if (childForm.Visible)
            {
                childForm.Activate();
                return;
            }
            childForm.AutoScaleMode = AutoScaleMode.Font;
            childForm.ShowInTaskbar = false;

            // Every shown form gets the close handler, so focus is restored and its lock released.
            childForm.FormClosed += ChildForm_Closed;

            if (modal)
            {
                childForm.ShowIcon = false;
                childForm.ShowDialog(this);
                childForm.Dispose();
            }
            else if (!_mdiForms.Contains(childForm.GetType()))
            { // Forms cannot be set as the MdiParent if their ShowInTaskbar property is set to false. 
                childForm.ShowIcon = false;
                childForm.MdiParent = null;
                childForm.Owner = this;
                childForm.Show(this);
            }
            else
            {
                if (ActiveMdiChild?.WindowState == FormWindowState.Maximized)
                {
                    ActiveMdiChild.WindowState = FormWindowState.Normal;
                }

                childForm.MdiParent = this;
                childForm.Show();
            }
        }

        /// <summary>
        /// Restores focus to the closed form's owner, or to this form. It logs when a locking form
        /// is still set outside a persist, then releases any memory-manager lock held by the closed
        /// form.
        /// </summary>
        void ChildForm_Closed(object eventSender, EventArgs eventArgs)
        { // Restore focus
            var closedForm = eventSender as Form;
            (closedForm?.Owner ?? this).Activate();

            if (modMain.MemoryManager?.LockingForm != null && !modMain.MemoryManager.IsInPersist())
            {
                Logger.InfoFormat("Form has lock {0}.", modMain.MemoryManager?.LockingForm);
            }

            modMain.MemoryManager?.Unlock(closedForm as FormBase);
        }

        /// <summary>
        /// Formation penetrations are calculated only when the memory-manager lock can be taken.
        /// </summary>
        private void btnCalculateFormationPenetrations_Click(object sender, EventArgs e)
        {
            if (CanLockMemoryManager())
            {
                CalcFormationPenetration(this, true);
            }
        }

        public void ResetQat()
        {
            // Resets the quick access toolbar to a default item set, written as a
            // semicolon-separated list of control names.
            c1Ribbon1.QatItemNames = string.Join(";",
                btnOpenWDMS.Name,
                btnSurveyReadings.Name,
                btnGammaReadings.Name,
                btnSaveWellToServer.Name,
                btnCreatePDF.Name,
                btnCalculateDipRate.Name,
                btnChangeXAxis.Name,
                btnChangeYAxis.Name,
                cmbZoom.Name
                );
        }
        
        private void cmbZoom_ChangeCommitted(object sender, EventArgs e)
        {
            // A chosen list item supplies its Tag. Otherwise the typed text is used.
            var value = cmbZoom.SelectedItem == null ? cmbZoom.Text : ((C1.Win.C1Ribbon.RibbonItem)cmbZoom.SelectedItem).Tag.ToString();
            AdjustChartZoom(value);
        }

        private void AdjustChartZoom(string value)
        {
            if (modMain.FrmChartsDisplayTop == null) return;
            // Strips "%" and parses the rest as a percentage. For example, "150%" becomes 150 and
            // then ZoomTo(1.5). Unparseable text is ignored.
            value = value.Replace("%", "");
            double zoom;
            if (!double.TryParse(value, out zoom)) return;

            if (modMain.FrmChartsDisplayTop != null) modMain.FrmChartsDisplayTop.ZoomTo(zoom / 100d, Settings.Default.ZoomWidthOnly);
        }

        public void SetComboZoom()
        {
            // The "0%" format turns a factor of 1.25 into "125%", and shows "100%" when no chart
            // is open.
            cmbZoom.Text = $"{modMain.FrmChartsDisplayTop?.ZoomFactor ?? 1d:0%}";
        }

        private void cbShowPointForms_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.ShowPointForms = cbShowPointForms.Checked;
            Settings.Default.Save();
        }

        private void cbShowHeader_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.ShowHeader = cbShowHeader.Checked;
            Settings.Default.Save();

            modMain.FrmChartsDisplayList.ForEach(cd => cd.ShowHeader(cbShowHeader.Checked));
        }

        private void btnChangeColorSegments_Click(object sender, EventArgs e)
        {
            if (!modMain.FrmChartsDisplayList.Any()) return;

            modMain.FrmChartsDisplayTop?.ShowColorSegmentForm();
        }

        private void btnSaveArrange_Click(object sender, EventArgs e)
        {
            // The arrangement is saved as one line per window: the top chart first, then the other
            // charts, then the "D" window only if it is visible.
            var topChart = modMain.FrmChartsDisplayTop;
            if (topChart == null) return;

            var otherCharts = modMain.FrmChartsDisplayList.Where(f => f != topChart);
            var setting = new StringBuilder();

            setting.AppendLine(BuildWindowArrangementSetting("C", topChart.VReport, topChart));
            otherCharts.ForEach(f => setting.AppendLine(BuildWindowArrangementSetting("C", f.VReport, f)));
            if (modMain.FrmDr?.Visible == true) setting.AppendLine(BuildWindowArrangementSetting("D", modMain.FrmDr.VReport, modMain.FrmDr));

            Settings.Default.WindowArrangement = setting.ToString();
            Settings.Default.Save();

            var formSettingsService = new AppSettings.FormSettingsService();
            formSettingsService.SaveDefaults(modMain.FrmChartsDisplayList.Cast<FormBase>().ToList());
        }

        private static string BuildWindowArrangementSetting(string formKey, VisualizerReport vReport, FormBase form)
        {
            // Produces lines such as "C,<XAxisID>,10,20,800,600": key, axis ID, X, Y, width and
            // height.
            return string.Format("{0},{1},{2},{3},{4},{5}", formKey, vReport.Report.XAxisID, form.Location.X, form.Location.Y, form.Size.Width, form.Size.Height);
        }

        private void btnArrange_Click(object sender, EventArgs e)
        {
            ShowDefaultArrangement();
        }
    }
}
