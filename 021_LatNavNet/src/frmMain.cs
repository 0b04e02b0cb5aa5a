/*
 * Acts as the application's main MDI window: its Load handler restores ribbon and display
 * settings, shows a splash form, logs the user in, starts a heartbeat timer and checks assigned
 * wells. The ribbon layout is derived from shared state in PublicDef and modMain (the open well ID
 * and the list of open chart displays) and is reapplied through SetRibbonState whenever that state
 * may have changed. On closing, FrmMainExit offers to save an assigned well to the server,
 * releases a login license seat when online, and the Quick Access Toolbar items are saved. The
 * remaining handlers open dialogs through ShowForm, some after checking the well's data state or
 * the open charts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.C1Ribbon;
using DRANEREL.Application.Logging;
using DRANEREL.Application.Notification;
using DRANEREL.Application.Rest;
using DRANEREL.Application.UserSetting.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Licensing.DataAccess;
using DRANEREL.Licensing.Entity;
using DRANEREL.Logging.Service;
using DRANEREL.Rest.Model.Well;
using DRANEREL.Transfer.Entity;
using DRANEREL.Well.Entity;
using LatNavNet.AppSettings;
using LatNavNet.Properties;
using log4net;



namespace LatNavNet
{
    internal partial class frmMain : FormBase
    {
        private frmNotificationAlert _notificationAlert;
        private MdiClient _client;
        private System.Threading.Timer _tmrHeartbeat;
        /// <summary>
        /// Holds SetOnlineStatus once Load assigns it; Load calls it through Invoke so the status
        /// update runs on the UI thread.
        /// </summary>
        private SetTextCallback _callbackDelegate;
        private int _setSbText;
        private frmGammaReadingsView _frmGrv;
        private frmSurveyReadingsView _frmSrv;
        private int _licenseCheckThreshHold;
        private frmReportSelect _frmReportSelect;
        private frmFaultsView _frmViewFaults;
        private frmFormPenView _frmFormPenView;
        public System.Windows.Forms.Timer tmrQueue;
        public System.Windows.Forms.Timer tmrStatusBar;
        public ToolStripStatusLabel Status;
        public ToolStripStatusLabel Database;
        public ToolStripStatusLabel Date;
        public ToolStripStatusLabel Numlock;
        public StatusStrip staStatusBar;
        private ToolStripMenuItem assignedWellsToolStripMenuItem;
        private System.Windows.Forms.Timer tmrLicenseExpired;
        private ToolStripProgressBar toolStripProgressBar;
        private C1.Win.C1Ribbon.C1Ribbon c1Ribbon1;
        private RibbonApplicationMenu ribbonApplicationMenu1;
        private RibbonConfigToolBar ribbonConfigToolBar1;
        private RibbonQat ribbonQat1;
        private RibbonTab tabFile;
        private RibbonGroup WellLateralGroup;
        private RibbonButton btnAssignedWells;
        private RibbonTab tabView;
        private RibbonGroup dataGroup;
        private RibbonButton btnOpenWDMS;
        private RibbonButton btnCloseWell;
        private RibbonTab tabTools;
        private RibbonGroup toolsGroup;
        private RibbonTab tabInterpretation;
        private RibbonGroup faultsGroup;
        private RibbonTab tabCharts;
        private RibbonTab tabHelp;
        private RibbonGroup helpGroup;
        private RibbonButton btnSurveyReadings;
        private RibbonGroup LicensingGroup;
        private RibbonButton btnCheckoutLicense;
        private RibbonButton btnGammaReadings;
        private RibbonButton btnFaults;
        private RibbonButton btnOffsetWells;
        private RibbonButton btnFormationPenetrations;
        private RibbonGroup statisicsGroup;
        private RibbonLabel lblXValue;
        private RibbonLabel lblYValue;
        private RibbonButton btnAdjGammaData;
        private RibbonButton btnSeriesData;
        private RibbonButton btnSaveWellToServer;
        private RibbonButton btnArchiveToServer;
        private RibbonButton btnDeleteWell;
        private RibbonGroup calculateGroup;
        private RibbonButton btnCalculateGamma;
        private RibbonButton btnCenterlinePlot;
        private RibbonButton btnAddFaults;
        private RibbonButton btnEditFaults;
        private RibbonButton btnRenameFault;
        private RibbonGroup ribbonGroup1;
        private RibbonButton btnAddEstimatedTops;
        private RibbonButton btnEditEstimatedTops;
        private RibbonButton btnChangeTarget;
        private RibbonSeparator ribbonSeparator1;
        private RibbonButton btnAbout;
        private PictureBox picWaterMark;
        private RibbonGroup surveyGroup;
        private RibbonButton btnAddSurvey;
        private RibbonButton btnEditSurvey;
        private RibbonButton rbSwitchCorrelation;
        private RibbonGroup reportsGroup;
        private RibbonButton btnCreatePDF;
        private System.Windows.Forms.Timer tmrNotifications;
        private RibbonButton btnCheckForNewData;
        private RibbonButton btnPlanData;
        private RibbonButton btnEmailLogFiles;
        private RibbonGroup chartGroup;
        private RibbonButton btnCreateChartFromEditor;
        private RibbonButton btnDisplayChart;
        private RibbonButton btnEditChart;
        private RibbonButton btnChangeColorSegments;
        private RibbonButton btnRefreshCharts;
        private RibbonButton btnExit;
        private RibbonButton btnCreateTemplate;
        private RibbonButton btnReplaceReports;
        private RibbonButton cmdEmailTemplateEdit;
        private RibbonTab tabLabels;
        private RibbonGroup labelsGroup;
        private RibbonButton btnAddFormationLabels;
        private RibbonButton btnEditLabels;
        private RibbonButton btnDeleteLabel;
        private RibbonButton btnAddEditLateralNotes;
        private RibbonButton btnAddFreeText;
        private RibbonBottomToolBar ribbonBottomToolBar1;
        private RibbonTopToolBar ribbonTopToolBar1;
        private RibbonButton btnCalculateFormationPenetrations;
        private RibbonGroup ribbonGroup5;
        private RibbonButton btnCalculateDipRate;
        private RibbonGroup ribbonGroup3;
        private RibbonGroup ribbonGroup2;
        private RibbonButton btnZoomIn;
        private RibbonButton btnZoomOut;
        private RibbonGroup offsetsGroup;
        private RibbonButton btnManipulateOffset;
        private RibbonTab tabDisplay;
        private RibbonGroup ribbonGroup6;
        private RibbonGroup ribbonGroup4;
        private RibbonCheckBox rbchkDisplayDots;
        private RibbonCheckBox cbShowDipOnCrossSection;
        private RibbonCheckBox cbShadeCrossSection;
        private RibbonCheckBox cbCanSelectOffset;
        private RibbonGroup optionsGroup;
        private RibbonButton btnOptions;
        private RibbonButton btnCSImport;
        private RibbonComboBox cmbZoom;
        private RibbonButton ribbonButton2;
        private RibbonButton ribbonButton3;
        private RibbonButton ribbonButton4;
        private RibbonButton ribbonButton5;
        private RibbonButton ribbonButton6;
        public ImageList imlRptTree;
        private RibbonSeparator ribbonSeparator2;
        private RibbonButton btnChangeXAxis;
        private RibbonButton btnChangeYAxis;
        private RibbonGroup scaleGroup;
        private RibbonButton btnStandard;
        private RibbonButton btnScaleF2100;
        private RibbonButton btnScaleF5100;
        private RibbonButton btnScaleF10100;
        private RibbonButton btnScaleF20100;
        private RibbonButton btnScaleF40100;
        private RibbonButton btnScaleM30;
        private RibbonButton btnScaleM60;
        private RibbonButton btnScaleM120;
        private RibbonButton btnScaleM240;
        private RibbonButton btnScaleM600;
        private RibbonButton ribbonButton1;
        private RibbonCheckBox cbShowPointForms;
        private RibbonCheckBox cbShowHeader;
        private RibbonButton btnChangeCurveAppearance;
        private RibbonGroup ribbonGroup7;
        private RibbonButton btnArrange;
        private RibbonButton btnSaveArrange;
        private RibbonCheckBox cbZoomWidthOnly;
        private RibbonGroup scaleGroup1;
        private RibbonButton btnChangeXAxis1;
        private RibbonButton btnChangeYAxis1;
        private RibbonButton ribbonButton11;
        private RibbonButton btnConnect;
        private RibbonButton btnLoadUserData;
        private RibbonButton btnRefreshLabels;
        private RibbonCheckBox cbShowLegends;
        private RibbonButton btnWaypoints;
        private RibbonCheckBox cbShowLabels;
        private RibbonButton btnChangeScales;
        private RibbonButton mnuAddCalculatedCurve;
        private RibbonButton btnCreateQuickPDF;
        private OpenFileDialog dlgOpenPdf;
        private RibbonButton btnDipTest;

        private readonly Queue<Notification> _notificationQueue = new Queue<Notification>();
        private readonly DRANEREL.Infrastructure.Entity.IEntityRepository<DRANEREL.Well.Entity.Lateral> _lateralRepository = new DranerelRepository<DRANEREL.Well.Entity.Lateral>();
        /// <summary>
        /// Used in Load to purge stored RecentViews user settings before the heartbeat starts.
        /// </summary>
        private readonly UserSettingService _userSettingService = new UserSettingService();
        /// <summary>
        /// Emptied at the start of the login sequence in Load, before the user logs in.
        /// </summary>
        private readonly Queue<string> _messageQueue = new Queue<string>();
        /// <summary>
        /// Three ribbon layouts chosen by the public SetRibbonState(): NoWell when
        /// PublicDef.gWellID is Guid.Empty, ChartOpen when a well is open and at least one chart
        /// display exists, WellOpen when a well is open with no chart displays.
        /// </summary>
        private enum RibbonState
        {
            NoWell = 0,
            ChartOpen = 1,
            WellOpen = 2,
        }

        private readonly Type[] _mdiForms = new[]
        {
            typeof(frmChartsDisplay), typeof(frmAssignedWells), typeof(frmOffsetHistory), 
            typeof(frmReportData), typeof(frmSurveyReadingsView), typeof(frmGammaReadingsView)
        };

        public ToolStripMenuItem[] mnuRecentLaterals = new ToolStripMenuItem[2];

        /// <summary>
        /// InitializeComponent creates the designer controls, including the ribbon and timers that
        /// the Load handler configures afterwards.
        /// </summary>
        public frmMain() : base(false)
        {            
            InitializeComponent();
        }


        private void frmMain_Load(object eventSender, EventArgs eventArgs)
        {
            // Settings are restored first because SetRibbonState reads c1Ribbon1.Minimized, which
            // LoadSettings sets, to decide whether to select a tab.
            LoadSettings();
            SetDpiX();
            // First layout pass, made before login; it is applied again after the assigned-well
            // check below so the ribbon reflects the well state at that point.
            SetRibbonState();
            
            SetupOnlineStatusEvents();

            _callbackDelegate = SetOnlineStatus;
            // Invoke runs SetOnlineStatus synchronously on the UI thread with the server URL and a
            // dark grey colour.
            Invoke(_callbackDelegate, RestClientService.WDMSUrl, Color.FromArgb(70,70,70));
            var version = frmAbout.GetVersion();
            SetStatus(string.Format("Version {0}", version), 2);
            // The MdiClient is the control that hosts the MDI child windows; when the form has
            // none, no background logo is painted.
            _client = Controls.OfType<MdiClient>().FirstOrDefault();
            if (_client != null)
            {
                _client.Paint += client_Paint;
            }

            // The progress bar stays hidden here; Load gives it no other state.
            toolStripProgressBar.Visible = false;

            btnDipTest.Visible = false;

            // Any exception that escapes this block, including a FormatException from parsing
            // HeartbeatInterval, reaches the outer catch, which shows the message and ends the
            // process.
            try
            {
                var f = new frmSplash();
                ShowForm(f, true);
                // Refresh and DoEvents let the splash form paint before the login work below keeps
                // the UI thread busy.
                f.Refresh();
                System.Windows.Forms.Application.DoEvents();
                
                // The main window is maximized and shown while the splash is still up, so the user
                // sees the application frame during login.
                WindowState = FormWindowState.Maximized;
                Show();
                
                // Only AccessViolationException is caught here; it is logged and Load continues,
                // whereas every other exception goes to the outer handler and exits the
                // application.
                try
                {
                    _messageQueue.Clear();

                    Text = PublicDef.CAPTIONSTR;
                    
                    MainSupport.UserLogIn(true);

                    DRANEREL.Application.Logging.AuditActions.Log(PublicDef.gUserLogonID, " logged into LatNav Client. ");

                    _userSettingService.PurgeOldUserSettings(UserSettingKey.RecentViews.ToString(), 720);

                    var tmrHbeat = new TimerCallback(tmrHeartbeat_Tick);
                    // Created without a due time, so the timer does not fire until Change is
                    // called below; its callback runs on a thread-pool thread, not the UI thread.
                    _tmrHeartbeat = new System.Threading.Timer(tmrHbeat);

                    // int.Parse throws when the HeartbeatInterval setting is missing or not an
                    // integer, which the outer catch turns into an application exit.
                    var interval = int.Parse(ConfigurationManager.AppSettings["HeartbeatInterval"]);
                    // Due time 0 fires the first heartbeat at once, then every interval
                    // milliseconds; for example a setting of 30000 gives a tick every 30 seconds.
                    _tmrHeartbeat.Change(0, interval);
                    
                    MainSupport.CheckAssignedWells();

                    // Second layout pass, after the assigned-well check, so visible tabs and
                    // buttons match the well state at this point.
                    SetRibbonState();
                    
                    PublicDef.goLastDip = new LastDip();
                }
                catch (AccessViolationException e)
                {
                    //'log error
                    Logger.Error(e);
                }
            }
            catch (Exception e)
            {
                // Reached when any step of the startup sequence fails; the cursor is reset so the
                // message box is usable before Environment.Exit ends the process with code 0.
                Cursor = Cursors.Default;
                MessageBox.Show(e.Message + "\nIn Main form Load()", System.Windows.Forms.Application.ProductName);
                Logger.Error(e);
                Environment.Exit(0);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Wires network change notifications and shows the Connect button only while
        /// PublicDef.IsOnline is false.
        /// </summary>
        private void SetupOnlineStatusEvents()
        {
            NetworkChange.NetworkAvailabilityChanged +=NetworkChange_NetworkAvailabilityChanged;

            btnConnect.Visible = !PublicDef.IsOnline;
        }
        
        /// <summary>
        /// A change in network availability runs the same heartbeat logic immediately instead of
        /// waiting for the next timer tick; the timer callback's state argument is passed as null.
        /// </summary>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs networkAvailabilityEventArgs)
        {
           tmrHeartbeat_Tick(null);
        }

        /// <summary>
        /// Reads the horizontal DPI of the form's display once at load, for example 96 at 100%
        /// scaling or 144 at 150%; the Graphics object is disposed by the using block.
        /// </summary>
        private void SetDpiX()
        {
            using (var g = this.CreateGraphics())
            {
                DpiX = g.DpiX;
            }
        }

        public float DpiX { get; private set; }

        /// <summary>
        /// Adds and upgrades stored form settings, then copies the persisted user settings into the
        /// ribbon and its check boxes.
        /// </summary>
        private void LoadSettings()
        {
            var formSettingsService = new FormSettingsService();
            formSettingsService.AddFormSettings();
            formSettingsService.Upgrade();
            // The MinimizedChanged handler is detached while the stored value is applied, so
            // restoring the setting does not run that handler, and is reattached afterwards.
            c1Ribbon1.MinimizedChanged -= c1Ribbon1_MinimizedChanged;
            c1Ribbon1.Minimized = Settings.Default.RibbonMinimized;
            c1Ribbon1.MinimizedChanged += c1Ribbon1_MinimizedChanged;
            // Restores the Quick Access Toolbar items saved by frmMain_Closing.
            c1Ribbon1.QatItemNames = Settings.Default.QatItems;
            cbShadeCrossSection.Checked = Settings.Default.ShowShading;
            cbCanSelectOffset.Checked = Settings.Default.CanSelectOffset;
            cbShowPointForms.Checked = Settings.Default.ShowPointForms;
            rbchkDisplayDots.Checked = Settings.Default.UseDots;
            cbShowHeader.Checked = Settings.Default.ShowHeader;
            cbZoomWidthOnly.Checked = Settings.Default.ZoomWidthOnly;
            cbShowLegends.Checked = Settings.Default.ShowLegends;
            cbShowLabels.Checked = Settings.Default.ShowLabels;
        }


        /// <summary>
        /// Draws the logo in the bottom-right corner of the MDI client area; for a 1200x800 client
        /// and a 300x200 image the image is drawn at (900, 600). When the client is smaller than
        /// the image the offsets become negative and the image is clipped at the left and top.
        /// </summary>
        private void client_Paint(object sender, PaintEventArgs e)
		{
            try
            {
                var g = e.Graphics;
                var img = Resources.bg_star_logo_new;
                Rectangle c = _client.ClientRectangle;
                var x = c.Width - img.Size.Width;
                var y = c.Height - img.Size.Height;
                g.DrawImage(img, x, y, img.Width, img.Height);
            }
            catch (Exception e2)
            {
                // Errors are logged and not rethrown so a failed paint does not raise an exception
                // out of the Paint event.
                Logger.Error(e2);
            }
        }

        /// <summary>
        /// Derives the ribbon layout from the shared well ID and modMain.FrmChartsDisplayList;
        /// callable from other forms after a well is opened, closed or a chart changes.
        /// </summary>
        public void SetRibbonState()
        {
            RibbonState state;
            if (PublicDef.gWellID == Guid.Empty)
            {
                state = RibbonState.NoWell;
            }
            else
            {
                state = modMain.FrmChartsDisplayList.Any() ? RibbonState.ChartOpen : RibbonState.WellOpen;
            }

            SetRibbonState(state);
        }

        /// <summary>
        /// Shows and hides tabs, groups and buttons for the given layout. The previous visibility
        /// of the Display and Charts tabs is recorded first so a tab is selected automatically only
        /// when it has just become visible; for example, moving from WellOpen to ChartOpen selects
        /// the Display tab, while applying ChartOpen again leaves the user's current tab selected.
        /// </summary>
        private void SetRibbonState(RibbonState state)
        {
            // File and Help tabs are visible in all three layouts; the switch below sets only the
            // well-dependent items.
            c1Ribbon1.Enabled = true;
            c1Ribbon1.Tabs["tabFile"].Visible = true;
            c1Ribbon1.Tabs["tabHelp"].Visible = true;
            RibbonTab tab = null;
            var wasDisplayTabDisplayed = c1Ribbon1.Tabs["tabDisplay"].Visible;
            var wasChartTabDisplayed = c1Ribbon1.Tabs["tabCharts"].Visible;

            switch (state)
            {
                // With no well open only the File and Help tabs remain, and the Quick Access
                // Toolbar and the well-specific File buttons are hidden.
                case RibbonState.NoWell:
                    c1Ribbon1.Qat.Visible = false;
                    btnSaveWellToServer.Visible = false;
                    btnDeleteWell.Visible = false;
                    btnArchiveToServer.Visible = false;
                    btnCheckForNewData.Visible = false;
                    btnCloseWell.Visible = false;
                    btnCSImport.Visible = false;
                    c1Ribbon1.Tabs["tabView"].Visible = false;
                    c1Ribbon1.Tabs["tabTools"].Visible = false;
                    c1Ribbon1.Tabs["tabInterpretation"].Visible = false;
                    c1Ribbon1.Tabs["tabCharts"].Visible = false;
                    c1Ribbon1.Tabs["tabDisplay"].Visible = false;
                    c1Ribbon1.Tabs["tabLabels"].Visible = false;
                    break;

                case RibbonState.ChartOpen:
                    c1Ribbon1.Qat.Visible = true;
                    btnSaveWellToServer.Visible = true;
                    btnArchiveToServer.Visible = true;
                    btnDeleteWell.Visible = true;
                    btnCheckForNewData.Visible = true;
                    btnCloseWell.Visible = true;
                    btnCSImport.Visible = true;

                    offsetsGroup.Visible = true;

                    btnChangeColorSegments.Visible = true;
                    btnRefreshCharts.Visible = true;
                    // The centerline plot button is offered only when at least one open chart
                    // display is a vertical section chart.
                    btnCenterlinePlot.Visible = modMain.FrmChartsDisplayList.Any(cd => cd.IsVerticalSectionChart);

                    c1Ribbon1.Tabs["tabView"].Visible = true;
                    c1Ribbon1.Tabs["tabTools"].Visible = true;
                    c1Ribbon1.Tabs["tabInterpretation"].Visible = true;
                    c1Ribbon1.Tabs["tabCharts"].Visible = true;
                    // The scale group on the Charts tab is shown only while a chart is open;
                    // WellOpen hides it.
                    c1Ribbon1.Tabs["tabCharts"].Groups["scaleGroup"].Visible = true;
                    c1Ribbon1.Tabs["tabDisplay"].Visible = true;
                    c1Ribbon1.Tabs["tabLabels"].Visible = true;
                    if (!wasDisplayTabDisplayed)
                    {
                        tab = c1Ribbon1.Tabs["tabDisplay"];
                    }
                    
                    break;

                // A well without charts shows the Charts tab so a chart can be created, but hides
                // the Display and Labels tabs and the offset and chart-refresh controls.
                case RibbonState.WellOpen:
                    c1Ribbon1.Qat.Visible = true;
                    btnSaveWellToServer.Visible = true;
                    btnDeleteWell.Visible = true;
                    btnArchiveToServer.Visible = true;
                    btnCheckForNewData.Visible = true;
                    btnCloseWell.Visible = true;
                    btnCSImport.Visible = true;
                    offsetsGroup.Visible = false;
                    btnChangeColorSegments.Visible = false;
                    btnRefreshCharts.Visible = false;
                    c1Ribbon1.Tabs["tabView"].Visible = true;
                    c1Ribbon1.Tabs["tabTools"].Visible = true;
                    c1Ribbon1.Tabs["tabInterpretation"].Visible = true;
                    c1Ribbon1.Tabs["tabCharts"].Visible = true;
                    c1Ribbon1.Tabs["tabCharts"].Groups["scaleGroup"].Visible = false;
                    c1Ribbon1.Tabs["tabDisplay"].Visible = false;
                    c1Ribbon1.Tabs["tabLabels"].Visible = false;

                    if (!wasChartTabDisplayed)
                    {
                        tab = c1Ribbon1.Tabs["tabCharts"];
                    }
                    
                    break;
            }

            // When the ribbon is minimized no tab is selected, so changing layouts does not expand
            // it.
            if (c1Ribbon1.Minimized)
            {
                c1Ribbon1.SelectedTab = null;
            }
            else if (tab != null)
            {
                tab.Selected = true;
            }
        }

        /// <summary>
        /// Opens the well check-in form as a save rather than a check-in (IsCheckin false), with
        /// the given data state and a new clsDataState.
        /// </summary>
        private static void SaveCurrentWellToServer(Guid wellID, DataState dataState)
        {
            var dataStateC = new clsDataState();
            var frm = new frmWellCheckin(wellID) { DataState = dataState, IsCheckin = false, DataStateC = dataStateC };
            modMain.FrmMainForm.ShowForm(frm, true);
        }


        /// <summary>
        /// Runs the exit steps for frmMain_Closing. The event args are cast to
        /// FormClosingEventArgs; when they are of another type, e is null, nothing can be cancelled
        /// and the finally block leaves no trace. Otherwise the Cancel flag starts from its current
        /// value and is written back in finally.
        /// </summary>
        private void FrmMainExit(EventArgs eventArgs)
        {
            var e = eventArgs as FormClosingEventArgs;
            var setCancel = e?.Cancel ?? false;
            
            try
            {
                //'if there is a well open prompt for saving to server
                if (PublicDef.IsOnline && PublicDef.gWellID != Guid.Empty)
                {
                    //'dont prompt if the well is not assigned on the server
                    var task = Task.Run(() => frmWellCheckin.GetAssignedWellAsync(PublicDef.gWellID));
                    // The async lookup runs through Task.Run so its continuations do not need the
                    // UI synchronization context, and Result then blocks the UI thread until the
                    // assigned well is returned.
                    var assignedWell = task.Result;

                    // A null result means the open well is not assigned on the server, so no save
                    // prompt is shown.
                    if (assignedWell != null)
                    {
                        var response = MessageBox.Show(
                            "Would you like to save the current well to the Server before quitting?", "Save To Server",
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        // Cancel sets the flag and returns; the finally block then sets e.Cancel
                        // so the form stays open and no license release below takes place.
                        if (response == DialogResult.Cancel)
                        {
                            setCancel = true;
                            return;
                        }

                        // Yes saves before continuing; No continues to the license release without
                        // saving.
                        if (response == DialogResult.Yes)
                        {
                            SaveCurrentWellToServer(PublicDef.gWellID, PublicDef.DataState);
                        }
                    }
                }
                //'release the login license if there is one
                if (PublicDef.IsOnline && !PublicDef.ClientLicense.IsCheckedOut)
                {
                    var lr = new LicensingRepository<ClientLicense>();
                    lr.Delete(PublicDef.ClientLicense);
                    if (PublicDef.IsOnline)
                    {
                        var task = Task.Run(async () =>
                        {
                            await (new LicenseHelper()).ReleaseLicenseSeatAsync();
                        });
                        task.Wait();
                    }
                }


                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so closing continues unless Cancel was
                // set earlier.
                Logger.Error(ex);
            }
            finally
            {
                if (e != null) e.Cancel = setCancel;
            }
        }

        /// <summary>
        /// Shows a wait cursor while the exit steps run, since FrmMainExit can block on server
        /// calls.
        /// </summary>
        private void frmMain_Closing(object eventSender, FormClosingEventArgs eventArgs)
        {
            Cursor = Cursors.WaitCursor;
            FrmMainExit(eventArgs);
            tmrQueue.Enabled = false;
            tmrStatusBar.Enabled = false;
            Cursor = Cursors.Default;

            // Persists the current Quick Access Toolbar items so LoadSettings can restore them at
            // the next start.
            Settings.Default.QatItems = c1Ribbon1.QatItemNames;
            Settings.Default.Save();
        }

        private void frmMain_Closed(object eventSender, EventArgs eventArgs)
        {
        }


        private void mnuAbout_Click(object eventSender, EventArgs eventArgs)
        {
            this.ShowForm(new frmAbout(), true);
        }

        private void mnuAddEstimatedTops_Click(object eventSender, EventArgs eventArgs)
        {
            this.ShowForm(new frmFormationAddEstimated(), true);
        }

        /// <summary>
        /// Adds a fault cut only after gamma data has been calculated. With a chart open the
        /// chart-based fault form is used; otherwise fault data is loaded, the entry form is shown
        /// and, when a fault was entered, faults are recalculated.
        /// </summary>
        private void mnuAddFaultCut_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                var dataState = new clsDataState();
                // DBStatus values at or below NeedsGammaCalc mean gamma has not yet been
                // calculated, so the user is told and nothing is opened.
                if (dataState.DBStatus <= clsDataState.DBStatusEnum.NeedsGammaCalc)
                {
                    MessageBox.Show("Must calculate gamma data before adding faults.", "Add Fault Cut",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    System.Windows.Forms.Application.DoEvents();
                    return;
                }

                System.Windows.Forms.Application.DoEvents();
                if (modMain.FrmChartsDisplayList.Any())
                {
                    this.ShowForm(new frmFltAdd(), true);
                }
                else
                {
                    // Fault data for the current lateral is loaded before the entry form is shown.
                    var fh = new FaultHelper();
                    fh.FillFaultData(PublicDef.gLateralNumber);

                    var frmFaultCut = new frmFaultAdd();
                    this.ShowForm(frmFaultCut, true);

                    this.Cursor = Cursors.WaitCursor;
                    var faultCreated = false;
                    // A fault counts as created only when the name, MD and throw text boxes are
                    // all non-empty after the form is shown; if any is blank no recalculation
                    // happens.
                    if (frmFaultCut.txtFaultName.Text != "" && frmFaultCut.txtMD.Text != "" &&
                        frmFaultCut.txtThrow.Text != "")
                    {
                        faultCreated = true;
                    }

                    if (faultCreated)
                    {
                        var fh2 = new FaultHelper();
                        // Fault data is loaded again so the recalculation includes the fault just
                        // entered.
                        fh2.FillFaultData(PublicDef.gLateralNumber);
                        // The status bar reports whether CalculateFaultEdit succeeded; on false
                        // the user is also warned.
                        if (CalcEngine.CalculateFaultEdit(false))
                        {
                            modMain.FrmMainForm.SetSbText("Faults recalculated with new fault...");
                        }
                        else
                        {
                            modMain.FrmMainForm.SetSbText("Faults NOT recalculated with new fault...");
                            MessageBox.Show("CalculateFaultEdit returned false in frmMain", System.Windows.Forms.Application.ProductName,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The cursor is reset before the warning so the message box shows a normal cursor;
                // finally resets it again on every path.
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Add Fault Cut", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Keeps a single label editor: any visible one is closed first, and a new one is bound to
        /// the report of the top chart display. With no top chart nothing opens after the old
        /// editor is closed.
        /// </summary>
        private void mnuEditLabels_Click(object eventSender, EventArgs eventArgs)
        {
            if (modMain.FrmReportLabel != null && modMain.FrmReportLabel.Visible)
            {
                modMain.FrmReportLabel.Close();
            }

            if (modMain.FrmChartsDisplayTop == null)
            {
                return;
            }

            modMain.FrmReportLabel = new frmReportLabel(modMain.FrmChartsDisplayTop.VReport);
            ShowForm(modMain.FrmReportLabel);
        }
    }
}
