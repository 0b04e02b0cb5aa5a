/*
 * Partial main-form code holding the menu, button and timer handlers that act on the open well and
 * lateral, open tool and report windows, and keep the status bar and online state current. Most
 * handlers read shared state from modMain (the MemoryManager data and the references to open
 * forms) and PublicDef (current well and lateral IDs, online flag, license). Status text goes
 * through a queue that tmrQueue drains one message per tick; once it is empty, tmrStatusBar writes
 * a single resting message. A license heartbeat re-arms its own timer after each run, and the
 * notification timer shows queued alerts one at a time. Well checkin and deletion first close the
 * well UI, then work from IDs captured beforehand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Well.Entity;
using DRANEREL.Transfer.Entity;
using LatNavNet.Custom.Classes;
using LatNavNet.ReportCreateWizard;
using log4net;
using System.Configuration;
using System.Drawing;
using DRANEREL.Rest.Model.License;
using DRANEREL.Application.Transfer.Service;
using System.Net.Http;
using DRANEREL.Application.Rest;
using DeployLX.Licensing.v5;
using File = System.IO.File;
using System.Threading.Tasks;
using DRANEREL.Application.Notification;
using DRANEREL.Infrastructure.Entity;

namespace LatNavNet
{
    internal partial class frmMain : FormBase
    {
        private void mnuAdjustGamma_Click(object eventSender, EventArgs eventArgs)
        {
            // Refuses to open the adjuster when the curve table has no rows, so the gamma form
            // never starts on empty data.
            if (modMain.MemoryManager.CurveDataTable.Rows.Count < 1)
            {
                MessageBox.Show("There is no gamma data to adjust.", "Adjust Gamma Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Only one gamma adjuster is kept: a visible one is closed and replaced by a new
            // instance in modMain.FrmAdjGamma, which CloseWellUi also closes.
            if (modMain.FrmAdjGamma?.Visible ?? false)
            {
                modMain.FrmAdjGamma.Close();
            }
            modMain.FrmAdjGamma = new frmGammaAdjust();
            ShowForm(modMain.FrmAdjGamma, false);
            if (modMain.FrmChartsDisplayList.Any())
            {
                SetSbText("Charts Updated...");
                Cursor = Cursors.WaitCursor;
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Runs the formation penetration calculation for the current lateral and, unless persist
        /// is false, saves the MemoryManager under lockingForm. Any exception is shown in a message
        /// box with the method name and is not rethrown, so callers go on as if it had run.
        /// </summary>
        public void CalcFormationPenetration(FormBase lockingForm, bool persist = true)
        {
            try
            {
                clsFormPenCalc ClsFormPenCalc = new clsFormPenCalc();
                // The constructor sets Status; NoDipFaultTSPValues stops the run before
                // CalculateFormPen touches the lateral.
                if (ClsFormPenCalc.Status == clsFormPenCalc.StatusEnum.NoDipFaultTSPValues)
                {
                    MessageBox.Show("No Dip Fault TSP values in Gamma data", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The global lateral ID is passed by ref, so the calculation may update
                // PublicDef.gLateralNumber itself.
                ClsFormPenCalc.CalculateFormPen(ref PublicDef.gLateralNumber);
                if (persist)
                {
                    modMain.MemoryManager.Persist(lockingForm, true);
                }
                SetSbText("Formation Penetrations calculated...");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + " In CalcFormationPenetration", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void mnuCalcGammaReadings_Click(object eventSender, EventArgs eventArgs)
        {
            CalculateGammaReadings(this);
        }

        /// <summary>
        /// Static so other forms can start a recalculation; nothing runs unless lockingForm can
        /// take the MemoryManager lock, and then the data are recalculated before the result is
        /// persisted under that same form.
        /// </summary>
        public static void CalculateGammaReadings(FormBase lockingForm)
        {
            if(lockingForm.CanLockMemoryManager())
            {
                DbTools.RecalculateData();
                modMain.MemoryManager.Persist(lockingForm);
            }
        }

        private void mnuChangeTargetFormation_Click(object eventSender, EventArgs eventArgs)
        {
            modMain.FrmMainForm.ShowForm(new frmFormationChangeTarget());
            Application.DoEvents();
        }

        private void mnuClose_Click(object eventSender, EventArgs eventArgs)
        {
            CloseWellUi();
            MainSupport.CheckAssignedWells();
        }

        /// <summary>
        /// Shuts down everything tied to the open well: pending saves first, then every chart and
        /// tool window, then the lateral, and finally the caption goes back to the plain product
        /// text.
        /// </summary>
        public void CloseWellUi()
        {
            // Waits for any running persist so in-memory changes are written before the forms that
            // use them close.
            modMain.MemoryManager?.WaitForPersist();
            // Iterates over a copy made by ToList, so the chart list may change while each chart
            // closes.
            modMain.FrmChartsDisplayList.ToList().ForEach(cd => cd.Close(false));
            modMain.FrmDr?.Close();
            _frmFormPenView?.Close();
            _frmViewFaults?.Close();
            modMain.FrmAdjGamma?.Close();
            _frmReportSelect?.Close();
            _frmGrv?.Close();
            _frmSrv?.Close();
            CloseLateral();
            Text = PublicDef.CAPTIONSTR;
        }

        private void mnuDeleteLabel_Click(object eventSender, EventArgs eventArgs)
        {
            if(modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            ShowForm(new frmReportDeleteLabel(modMain.FrmChartsDisplayTop.VReport));
        }

        /// <summary>
        /// Deletes the open well and lateral from the local database, only when online and after
        /// the user confirms with OK.
        /// </summary>
        private async void mnuDeleteLateral_Click(object eventSender, EventArgs eventArgs)
        {
            if (!PublicDef.IsOnline)
            {
                MessageBox.Show("Cannot delete well in offline mode.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (MessageBox.Show("WARNING!! This will delete all data for this well from the local database.", "Delete Well", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;
            Cursor = Cursors.WaitCursor;
            // The IDs are copied into locals before CloseWellUi, so the delete works on the well
            // that was open when the command was chosen.
            Guid prevWellID = PublicDef.gWellID;
            Guid prevLatID = PublicDef.gLateralNumber;
            modMain.FrmMainForm.CloseWellUi();

            // The form stays responsive during the delete; the cursor is set back and the
            // assigned-wells check runs only after it completes.
            await DbTools.DeleteWellAsync(prevWellID, prevLatID, true);
            Cursor = Cursors.Arrow;
            MainSupport.CheckAssignedWells();
        }

        private void mnuDiprate_Click(object eventSender, EventArgs eventArgs)
        {
            // Reuses the existing dip form unless none exists or it was disposed; the new one
            // starts on the top chart's report, or null when no chart is open.
            if (modMain.FrmDr == null || modMain.FrmDr.IsDisposed)
            {
                modMain.FrmDr = new frmFormationDip(modMain.FrmChartsDisplayTop?.VReport);
            }
            ShowForm(modMain.FrmDr, false);
        }

        /// <summary>
        /// Opens the add-survey form, then recalculates surveys and redraws every chart; the charts
        /// are redrawn even when CalculateSurvey returns false, and that case is only logged.
        /// </summary>
        private void mnuDirectionalAddSurvey_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // Guid.Empty means no lateral is loaded, so there is nothing to attach a survey
                // to.
                if (PublicDef.gLateralNumber == Guid.Empty)
                {
                    MessageBox.Show("Lateral ID not set before Calling Add Survey", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                ShowForm(new frmSurveyAdd());
                Application.DoEvents();

                Cursor = Cursors.WaitCursor;
                if (CalcEngine.CalculateSurvey() == true)
                {
                    SetSbText("Data updated...");
                }
                else
                {
                    Logger.Warn("CalculateSurvey returned error: " + DateTime.Now);
                }
                modMain.FrmMainForm.CallUpdateCharts();
            }
            catch (Exception ex)
            {
                // The cursor is reset here and again in finally, so it is back to normal before
                // the error box appears.
                Cursor = Cursors.Default;
                MessageBox.Show("Error :" + ex.Message + " in Add Survey", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void mnuEditEstimatedTops_Click(object eventSender, EventArgs eventArgs)
        {
            if (!CheckLateralExists("Edit Primary Offset Tops", "formations"))
                return;
            modMain.FrmMainForm.ShowForm(new frmFormationEditEst());
        }

        private void mnuEditFaultCut_Click(object eventSender, EventArgs eventArgs)
        {
            Application.DoEvents();
            // With no faults there is nothing to edit; otherwise the menu form is used when charts
            // are open and the plain fault editor when none are.
            if (modMain.MemoryManager.Faults.Any() == false)
            {
                MessageBox.Show("No faults defined for this lateral", "Edit Fault", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Application.DoEvents();
            }
            else
            {
                Application.DoEvents();
                if (modMain.FrmChartsDisplayList.Any())
                {
                    ShowForm(new frmFaultEditMenu());
                }
                else
                {
                    ShowForm(new frmFaultEdit());
                }
            }
        }

        private void mnuLateralNotes_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                ShowForm(new frmLatNote());
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void mnuManipulateOffsetData_Click(object eventSender, EventArgs eventArgs)
        {
            // Checks that at least one offset ID exists before opening the offset manipulation
            // form.
            if (!modMain.MemoryManager.OffsetsManager.GetAll().Select(od => od.OffsetID).Any())
            {
                MessageBox.Show("There are no offsets to manipulate. Please add offsets before performing this function.");
                return;
            }
            ShowForm(new frmOffsetManipDyna());
        }

        /// <summary>
        /// Sets IsRptInFeet from the well units string: any 'F' in it means feet, so "FT" gives
        /// true and "M" gives false; IndexOf is case-sensitive, so a lowercase "ft" gives false.
        /// </summary>
        public void SetWellUnits()
        {
            var wellUnits = RptSupport.GetWellUnits();
            IsRptInFeet = wellUnits.IndexOf('F') >= 0;
        }

        private void mnuPreferences_Click(object eventSender, EventArgs eventArgs)
        {
            ShowForm(new frmOptions());
        }

        private void mnuReportChangeCurveAppearance_Click(object eventSender, EventArgs eventArgs)
        {
            if(modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            ShowForm(new frmReportCurveAppearance(modMain.FrmChartsDisplayTop?.VReport?.Report));
        }

        private void mnuReportCLPlot_Click(object eventSender, EventArgs eventArgs)
        {
            if (modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            // The centerline plot needs a zeroed lateral; the new plot form is kept in
            // modMain.FrmClPlot.
            if (RptSupport.LateralIsZeroed(PublicDef.gLateralNumber))
            {
                modMain.FrmClPlot = new frmReportCLPlot(modMain.FrmChartsDisplayTop.VReport);
                ShowForm(modMain.FrmClPlot, false);
            }
            else
            {
                MessageBox.Show("Lateral must be Zero'ed before the Centerline Plot tool can be used.", "Lateral Not Zero'ed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void mnuReportCreate_Click(object eventSender, EventArgs eventArgs)
        {
            ShowForm(new frmReportCreate2());
        }

        private void mnuReportDisplay_Click(object eventSender, EventArgs eventArgs)
        {
            ShowReports();
        }

        /// <summary>
        /// With openDefault, opens every report marked IsDefaultOpen; if none is marked, falls back
        /// to the first report on the TSP x-axis, ordered by ReportOrder and then Name. Without
        /// openDefault, or when no report qualifies, the list stays empty and the report selector
        /// is shown instead.
        /// </summary>
        public void ShowReports(bool openDefault = false)
        {
            var vReports = new List<VisualizerReport>();
            if (openDefault)
            {
                vReports.AddRange(modMain.MemoryManager.VisualizerReports.Where(vr => vr.Report.IsDefaultOpen).ToList());
                if (!vReports.Any())
                {
                    var report = modMain.MemoryManager.VisualizerReports.OrderBy(vr => vr.Report.ReportOrder).ThenBy(vr => vr.Report.Name).FirstOrDefault(vr => vr.Report.XAxisID == DRANEREL.Charting.Entity.XAxis.XAxisTspID);
                    if (report != null)
                        vReports.Add(report);
                }
            }

            DisplayReportSelect(vReports);
        }

        private void DisplayReportSelect(IEnumerable<VisualizerReport> vReports)
        {
            // Reuses the sequence when it already is a list, so it is enumerated only once for Any
            // and Select.
            var reports = vReports as IList<VisualizerReport> ?? vReports.ToList();
            if (reports.Any())
            {
                DisplayReport(reports.Select(vr => vr.ReportID).ToArray());
            }
            else
            {
                // Only one selector is kept: an earlier one is closed before a new one is made.
                _frmReportSelect?.Close();
                _frmReportSelect = new frmReportSelect();
                ShowForm(_frmReportSelect, false);
                Cursor = Cursors.Default;
            }
        }

        private void mnuReportEdit_Click(object eventSender, EventArgs eventArgs)
        {
            // Opens the editor with the top chart's report, or null when no chart is open.
            frmReportEdit frmReportEdit = new frmReportEdit(modMain.FrmChartsDisplayTop?.VReport?.Report);
            ShowForm(frmReportEdit);
        }

        private void mnuReportFreeText_Click(object eventSender, EventArgs eventArgs)
        {
            if(modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            ShowForm(new frmReportFreeText(modMain.FrmChartsDisplayTop?.VReport));
        }

        private void mnuSurveyEditFull_Click(object eventSender, EventArgs eventArgs)
        {
            ShowForm(new frmSurveyEditFull());
        }

        /// <summary>
        /// ZoomIn and ZoomOut both take the ZoomWidthOnly setting and act only on the topmost
        /// chart.
        /// </summary>
        private void mnuZoomIn_Click(object eventSender, EventArgs eventArgs)
        {
            if(modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            modMain.FrmChartsDisplayTop.ZoomIn(Properties.Settings.Default.ZoomWidthOnly);
        }

        private void mnuZoomOut_Click(object eventSender, EventArgs eventArgs)
        {
            if (modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            modMain.FrmChartsDisplayTop.ZoomOut(Properties.Settings.Default.ZoomWidthOnly);
        }

        private void mnuViewFaults_Click(object eventSender, EventArgs eventArgs)
        {
            _frmViewFaults = new frmFaultsView();
            ShowForm(_frmViewFaults, false);
        }

        private void mnuViewFormPens_Click(object eventSender, EventArgs eventArgs)
        {
            _frmFormPenView = new frmFormPenView();
            ShowForm(_frmFormPenView, false);
        }

        private void mnuViewGammaReadings_Click(object eventSender, EventArgs eventArgs)
        {
            // Same empty-table guard as the gamma adjuster; an earlier readings view is closed
            // before a new one opens.
            if(modMain.MemoryManager.CurveDataTable.Rows.Count < 1)
            {
                MessageBox.Show("There are no gamma readings to display for this lateral.", "View Gamma Readings", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            _frmGrv?.Close();
            _frmGrv = new frmGammaReadingsView();

            ShowForm(_frmGrv, false);
        }

        private void mnuViewOffsetWells_Click(object eventSender, EventArgs eventArgs)
        {
            ShowForm(new frmOffsetInfoView());
        }

        private void mnuViewSurveyReadings_Click(object eventSender, EventArgs eventArgs)
        {
            clsDataState DataState = new clsDataState();
            // NeedsTieInData is taken to mean there are no survey readings, so the view is not
            // opened.
            if (DataState.DBStatus == clsDataState.DBStatusEnum.NeedsTieInData)
            {
                MessageBox.Show("There are no survey readings to display for this lateral.", "View Survey Readings", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Application.DoEvents();
                return;
            }
            Application.DoEvents();

            _frmSrv?.Close();
            _frmSrv = new frmSurveyReadingsView();

            ShowForm(_frmSrv, false);
        }

        private void mnuXaxisChange_Click(object eventSender, EventArgs eventArgs)
        {
            if (modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            ShowForm(new frmReportScale(modMain.FrmChartsDisplayTop));
        }

        private void mnuYaxisChange_Click(object eventSender, EventArgs eventArgs)
        {
            if (modMain.FrmChartsDisplayTop == null)
            {
                return;
            }
            ShowForm(new frmReportScale(modMain.FrmChartsDisplayTop));
        }

        /// <summary>
        /// Drains the status queue one message per tick into status panel 0. When the queue is
        /// empty, this timer stops and tmrStatusBar is started so the resting message appears after
        /// the last queued one.
        /// </summary>
        private void tmrQueue_Tick(object eventSender, EventArgs eventArgs)
        {
            if (_messageQueue.Count == 0)
            {
                tmrStatusBar.Enabled = true;
                tmrQueue.Enabled = false;
            }
            else
            {
                try
                {
                    tmrQueue.Enabled = true;
                    SetStatus(_messageQueue.Dequeue(), 0);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Runs once per start and then disables itself: with a well open it shows "Well Save
        /// Required" when SyncTrackingService.CheckLast returns false for that well, and with no
        /// well open it shows "Ready".
        /// </summary>
        private void tmrStatusBar_Tick(object eventSender, EventArgs eventArgs)
        {
            try
            {
                if (PublicDef.gWellID != Guid.Empty)
                {
                    SyncTrackingService sT = new SyncTrackingService();
                    if (!sT.CheckLast(PublicDef.gWellID))
                    {
                        SetSbText("Well Save Required");
                    }
                }
                else
                {
                    SetStatus("Ready", 0);
                }

                // Reached only when no exception was thrown; after an error the timer stays
                // enabled and the check runs again on its next tick.
                tmrStatusBar.Enabled = false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Queues pStr count times and starts tmrQueue, so with count 3 the message stays through
        /// three queue ticks. With now set, the text is also written to the status bar at once and
        /// still queued.
        /// </summary>
        public void SetSbText(string pStr, bool now = false, int count = 1)
        {
            if (now)
            {
                SetStatus(pStr, 0);
            }

            for (var i = 0; i < count; i++)
            {
                try
                {
                    // _setSbText wraps back to 1 once it passes 3000 and is never left at 0 before
                    // being incremented.
                    if (_setSbText > 3000)
                    {
                        _setSbText = 1;
                    }

                    if (_setSbText == 0)
                    {
                        _setSbText = 1;
                    }

                    _setSbText += 1;
                    _messageQueue.Enqueue(pStr);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }

            tmrQueue.Enabled = true;
        }

        /// <summary>
        /// Opens a separate chart window for each report ID, looking each one up in the
        /// MemoryManager's visualizer reports.
        /// </summary>
        public void DisplayReport(params Guid[] plReportIDs)
        {
            foreach (Guid plReportID in plReportIDs)
            {
                var frmChartsDisplay = new frmChartsDisplay(modMain.MemoryManager.VisualizerReports.FirstOrDefault(r => r.Report.ReportID == plReportID));
                ShowForm(frmChartsDisplay, false);
            }
        }

        public bool IsRptInFeet { get; private set; }

        public ToolStripProgressBar ToolStripProgressBar => toolStripProgressBar;

        /// <summary>
        /// Returns false and tells the user, with the given caption and entity name in the text,
        /// when the current lateral ID is not found in the repository.
        /// </summary>
        private bool CheckLateralExists(string caption, string entity)
        {
            Lateral lateral = _lateralRepository.FindById(PublicDef.gLateralNumber);
            if (lateral == null)
            {
                MessageBox.Show("There are no " + entity + " to display for this lateral.", caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Redraws every open chart with the legend, shading and label settings read on each call.
        /// refreshFromDb first rebuilds the report objects in MemoryManager, so charts show
        /// reloaded data. Errors are logged and shown, not rethrown.
        /// </summary>
        public void CallUpdateCharts(bool refreshFromDb = false)
        {
            try
            {
                if(refreshFromDb)
                {
                    modMain.MemoryManager.InitReportObjects();
                }

                foreach (frmChartsDisplay frmChartsDisplay in modMain.FrmChartsDisplayList)
                {
                    frmChartsDisplay.DisplayCharts(
                        new BuildChartOptions()
                        {
                            ShowLegend = Properties.Settings.Default.ShowLegends,
                            ShowShading = Properties.Settings.Default.ShowShading,
                            ShowLabels = Properties.Settings.Default.ShowLabels
                        }
                    );
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message);
            }
        }

        private void checkoutLicenseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowForm(new frmCheckoutLicense(), true);
        }

        /// <summary>
        /// Uploads a report file for the lateral, with a progress bar and status text while it
        /// runs. A missing file stops before any UI changes.
        /// </summary>
        public async Task UploadReportsAsync(Guid lateralID, string reportPath)
        {
            if (!File.Exists(reportPath))
            {
                MessageBox.Show("The report file was not found.  It was not uploaded to the server.", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                ToolStripProgressBar.Visible = true;
                ToolStripProgressBar.Maximum = 100;
                ToolStripProgressBar.Minimum = 0;

                Status.Text = "Your report is being uploaded...";
                Application.DoEvents();

                // The progress values are fixed steps and are not tied to the bytes sent.
                ToolStripProgressBar.Value = 20;

                ToolStripProgressBar.Value = 60;
                await UploadDocumentAsync(lateralID, reportPath);

                ToolStripProgressBar.Value = 100;
                MessageBox.Show(@"Your report has been uploaded to the server.", "File Uploading", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An exception has occurred while uploading your files. Please try again.", "File Uploading", MessageBoxButtons.OK);
                Logger.Error(ex);
            }

            // Reached after both success and failure, so the status text and progress bar are
            // always cleared.
            Status.Text = string.Empty;
            ToolStripProgressBar.Visible = false;
        }

        private async Task UploadDocumentAsync(Guid lateralID, string reportPath)
        {
            var file = new System.IO.FileInfo(reportPath);
            using (var saver = new RestData(PublicDef.BasicAuthToken))
            {
                // The route has a {0} placeholder, and the lateral ID is passed along with the
                // file.
                await saver.PostFileAsync("api/v1/laterals/{0}/document", file, lateralID);
            }
        }
        /// <summary>
        /// Formation penetrations are recalculated only when the memory lock is free, but the PDF
        /// form opens either way.
        /// </summary>
        private void btnCreatePDF_Click(object sender, EventArgs e)
        {
            if (CanLockMemoryManager())
            {
                CalcFormationPenetration(this);
            }
            ShowForm(new frmReportCreatePDF());
        }

        /// <summary>
        /// License heartbeat run by a timer, and also called directly from the assigned-wells menu.
        /// A checked-out license or CheckForOnline being off forces offline mode and returns
        /// without calling Change, so this path does not schedule another tick. Otherwise it
        /// reports the seat in use, tries to get a license again on failure, and re-arms the timer.
        /// </summary>
        public async void tmrHeartbeat_Tick(object state)
        {
            if (PublicDef.ClientLicense.IsCheckedOut || !PublicDef.CheckForOnline)
            {
                // Invoke runs SetOnlineMode on the thread that owns the form, because it changes
                // controls.
                this.Invoke(new MethodInvoker(() =>
                {
                    SetOnlineMode(false);
                }));
                return;
            }
            // Pushes the next tick out to int.MaxValue milliseconds while this run is awaiting, so
            // a slow heartbeat is not overlapped by the next tick.
            _tmrHeartbeat.Change(int.MaxValue, int.MaxValue);

            // Number of failed heartbeats in a row that must be reached before the UI switches to
            // offline mode.
            int licenseTimerThreshHold = int.Parse(ConfigurationManager.AppSettings["LicenseCheckThreshHold"]);

            try
            {
                PublicDef.IsOnline = await HeartbeatAsync(PublicDef.ClientLicense.LicenseID, PublicDef.gUserLogonID, MachineProfile.Profile.Hash);
                if (!PublicDef.IsOnline)
                {
                    Logger.Warn("User is offline due to false heartbeat.  Trying to get license now.");

                    LicenseHelper licenseHelper = new LicenseHelper();
                    PublicDef.IsOnline = await licenseHelper.GetLicenseAsync();
                }

                // If both the heartbeat and the license retry fail, the main form's exit routine
                // is called.
                if(!PublicDef.IsOnline)
                {
                    FrmMainExit(null);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("User is offline.", ex);
                PublicDef.IsOnline = false;
            }

            if (PublicDef.IsOnline)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    SetOnlineMode(true);
                }));
                _licenseCheckThreshHold = 0; //User is online, set back to zero
            }
            else
            {
                // Counts failed runs in a row; with a threshold of 3, the offline banner appears
                // on the third failure, and any success resets the count to 0.
                _licenseCheckThreshHold++;
                if (_licenseCheckThreshHold >= licenseTimerThreshHold)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        SetOnlineMode(false);
                    }));
                }
            }

            int interval = int.Parse(ConfigurationManager.AppSettings["HeartbeatInterval"]);
            // Offline runs retry four times as often: with an interval of 60000, the next tick
            // comes after 15000 while offline.
            int nextClockTickInterval = PublicDef.IsOnline ? interval : (interval / 4);
            // The period argument is int.MaxValue, so each Change schedules one tick and the next
            // run must re-arm the timer again.
            _tmrHeartbeat.Change(nextClockTickInterval, int.MaxValue);
        }

        /// <summary>
        /// Sets the online flag and updates status panel 1 through _callbackDelegate: red "OFFLINE
        /// MODE" with the connect button shown, or the server URL on dark grey with the button
        /// hidden.
        /// </summary>
        private void SetOnlineMode(bool online)
        {
            PublicDef.IsOnline = online;

            if (!online)
            {
                Invoke(_callbackDelegate, "OFFLINE MODE", Color.Red);
                if(btnConnect != null)
                {
                    btnConnect.Visible = true;
                }
            }
            else
            {
                Invoke(_callbackDelegate, RestClientService.WDMSUrl, Color.FromArgb(70, 70, 70));
                if (btnConnect != null)
                {
                    btnConnect.Visible = false;
                } 
            }
        }

        /// <summary>
        /// Reports the seat as in use for this license, user and machine profile hash. It returns
        /// false when there is no license ID or when the PUT throws, and true only after the PUT
        /// completes.
        /// </summary>
        private async Task<bool> HeartbeatAsync(Guid licenseID, string gUserLogonID, string hash)
        {
            var seat = new LicenseSeat() {IsInUse = true, LicenseID = licenseID, UserLogin = gUserLogonID, MachineProfileHash = hash};
            try
            {
                if (!seat.LicenseID.HasValue)
                    return false;
                using (var rest = new RestData(PublicDef.BasicAuthToken))
                {
                    await rest.PutAsync("api/v1/licenseseats/{0}", seat, seat.LicenseID.Value);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Panel 0 carries general messages and panel 1 the online state; DoEvents lets the new
        /// text paint at once, even during long work on the UI thread.
        /// </summary>
        private void SetStatus(string text, int index)
        {
            staStatusBar.Items[index].Text = text;
            Application.DoEvents();
        }

        private void SetOnlineStatus(string text, Color color)
        {
            SetStatus(text, 1);
            staStatusBar.Items[1].BackColor = color;
        }

        private void assignedWellsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The heartbeat is async void and is not awaited, so the assigned-wells check can
            // start before the heartbeat finishes.
            modMain.FrmMainForm.tmrHeartbeat_Tick(null);
            MainSupport.CheckAssignedWells();
        }

        /// <summary>
        /// Each tick closes and disposes the alert shown before, then shows the next queued
        /// notification. The timer stops when the queue is empty.
        /// </summary>
        private void tmrNotifications_Tick(object sender, EventArgs e)
        {
            if (_notificationAlert != null)
            {
                _notificationAlert.Close();
                _notificationAlert.Dispose();
            }

            if (_notificationQueue.Count == 0)
            {
                tmrNotifications.Enabled = false;
            }
            else
            {
                _notificationAlert = new frmNotificationAlert
                {
                    Notification = _notificationQueue.Dequeue()
                };
                _notificationAlert.Show();
            }
        }

        /// <summary>
        /// Treats a notification as already queued when one with the same well name and
        /// notification type is waiting, whatever its other fields hold.
        /// </summary>
        private bool CheckNotificationQueue(DRANEREL.Application.Notification.Notification notification)
        {
            return _notificationQueue.Any(n => n.WellName == notification.WellName && n.NotificationType == notification.NotificationType);
        }

        private void mnuLoadUserData_Click(object sender, EventArgs e)
        {
            ShowForm(new frmUserCurves());
        }

        /// <summary>
        /// Opens the well checkin form in save mode (IsCheckin false), passing both the global data
        /// state and a new clsDataState snapshot.
        /// </summary>
        private void saveWellDataToServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clsDataState DataState = new clsDataState();
            frmWellCheckin f = new frmWellCheckin(PublicDef.gWellID)
            {
                IsCheckin = false,
                DataState = PublicDef.DataState,
                DataStateC = DataState
            };
            modMain.FrmMainForm.ShowForm(f);
        }

        /// <summary>
        /// Archives the well to the server and then removes it locally; this needs online mode and
        /// a Yes from the user.
        /// </summary>
        private async void archiveWellToServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PublicDef.IsOnline)
            {
                MessageBox.Show("Cannot perform server actions in offline mode.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (MessageBox.Show("WARNING! Once the data has been archived to the server, it will be deleted from your local database and will no longer be available unless the well is checked out again. Do you wish to continue?", "Well Checkin", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            var service = new DataStateService();
            // Marks all depths and the offsets as needing save, so the checkin sends the whole
            // well.
            service.SetAllDepths(PublicDef.DataState);
            service.SetOffsetNeedsSave(PublicDef.DataState, true);

            // Captured before CloseWellUi, so the checkin and purge use the well that was open.
            Guid wellID = PublicDef.gWellID;
            Guid latID = PublicDef.gLateralNumber;
            DataState dataState = PublicDef.DataState;

            clsDataState DataState = new clsDataState();
            CloseWellUi();
            frmWellCheckin f = new frmWellCheckin(wellID)
            {
                IsCheckin = true,
                DataState = dataState,
                DataStateC = DataState
            };
            modMain.FrmMainForm.ShowForm(f, true);

            //remove well data from local database
            if (f.WasSaved)
            {
                await DbTools.PurgeWellFromDBAsync(wellID, latID);
            }
            MainSupport.CheckAssignedWells();
        }
    }
}
