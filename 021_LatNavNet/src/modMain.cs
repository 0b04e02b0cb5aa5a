/*
 * Program entry point and application-wide references. Main allows only one running instance,
 * hooks the unhandled-exception handlers, then sets up logging, the blob store, the database and
 * its upgrade, the data contexts, licensing and the server URL. Finally it runs the main form as a
 * modal dialog until that form closes. Static fields hold the main window, other open forms and
 * the MemoryManager used elsewhere. Both exception handlers route to LogExceptionAndExit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Rest;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataMapper;
using DRANEREL.Infrastructure.Db;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Licensing.DataAccess;
using log4net;
using log4net.Config;

namespace LatNavNet
{
    internal class modMain
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(modMain));
        public static frmMain FrmMainForm;
        public static frmReportCreatePDFPreview FrmRptPDFPreview;
        public static frmReportLabel FrmReportLabel;
        public static frmFormationDip FrmDr;
        public static frmReportData FrmRptData;
        public static frmOffsetHistory FrmOffHist;
        public static frmGammaAdjust FrmAdjGamma;
        public static frmReportCLPlot FrmClPlot;
        public static readonly ICollection<frmChartsDisplay> FrmChartsDisplayList = new List<frmChartsDisplay>();
        public static LatNavNet.Custom.Classes.MemoryManager MemoryManager;
        private static bool ClosingDueToException { get; set; }
        public static DRANEREL.Infrastructure.FileStore.IBlobStore BlobStore;

        /// <summary>
        /// Picks the active MDI child if it is a chart window. Otherwise it takes the first chart
        /// window whose caption contains "true" in any case, then any chart window, and returns
        /// null if there is none. FrmMainForm must already be set.
        /// </summary>
        public static frmChartsDisplay FrmChartsDisplayTop
        {
            get
            {
                var frm = FrmMainForm.ActiveMdiChild as frmChartsDisplay ??
                          FrmMainForm.MdiChildren.OfType<frmChartsDisplay>().FirstOrDefault(f => f.Text.ToLower().Contains("true")) ??
                          FrmMainForm.MdiChildren.OfType<frmChartsDisplay>().FirstOrDefault();
                return frm;
            }
        }

        private static DRANEREL.Infrastructure.FileStore.IBlobStore CreateBlobStore()
        {
            // Blob data is stored in a fixed subfolder of the user's Personal (Documents) folder.
            return new DRANEREL.Infrastructure.FileStore.FileStore(
                                          System.IO.Path.Combine(
                                              Environment.GetFolderPath(Environment.SpecialFolder.Personal), 
                                              @"Example Vendor\LatNav .Net\BlobData"));
        }

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            using (var mutex = new Mutex(false, "LatNavNet"))
            {
                // WaitOne with a zero timeout returns at once; false means another process already
                // holds the named mutex, so this instance shows a message and ends.
                if (!mutex.WaitOne(0, false))
                {
                    MessageBox.Show(@"Only one instance of LatNavNet is allowed to run concurrently.", @"Multiple Instances Detected", MessageBoxButtons.OK);
                    return;
                }

                // Both handlers are registered before any setup step, so exceptions thrown during
                // setup are also logged and handled.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
                Application.ThreadException += Application_ThreadException;
                ConfigureLog4Net();
                Logger.InfoFormat("LatNavNet version {0} starting...", frmAbout.GetVersion());
                Logger.InfoFormat("C1 version {0}", frmAbout.GetC1Version());

                BlobStore = CreateBlobStore();

                DbTools.InitializeDatabase("LnnDB");

                // The database is created first and then upgraded to LnnDbVersion, before any data
                // context is initialised.
                DbConnectionHelper.UpgradeDatabase("LnnDB", LnnDbVersion, DbChangeRepository.GetChanges("LnnDB"));

                //Ensure Database Context is Initialized

                LnnContext.Initialize();
                DranerelContext.Initialize();
                LicensingContext.Initialize();
                AutoMapperConfiguration.Configure();

                PublicDef.licenseHelper = new LicenseHelper();
                PublicDef.licenseHelper.CleanLicensesAndLoadCheckOutLicense();

                var url = "https://www.app-server.example/";

                // Only an absolute URI in the first argument replaces the default server URL;
                // anything else is logged and ignored.
                if (args.Length > 0)
                {
                    Uri uriResult;
                    var result = Uri.TryCreate(args[0], UriKind.Absolute, out uriResult);

                    if (!result)
                        Logger.WarnFormat("{0} is not a valid url on start up parameter and connecting to WDMS.", args[0]);
                    else
                    {
                        url = uriResult.ToString();
                    }

                }

                Logger.InfoFormat("Url set to {0}.", url);

                RestClientService.WDMSUrl = url;

                FrmMainForm = new frmMain();
                // ShowDialog runs the message loop here, so Main, and with it the mutex's using
                // block, ends only when the main form closes.
                FrmMainForm.ShowDialog();


            }
        }

        /// <summary>
        /// Schema version that UpgradeDatabase brings the local database up to.
        /// </summary>
        private static int LnnDbVersion => 2;

        /// <summary>
        /// Reads the log4net settings from the application config. If that leaves logging
        /// unconfigured, each internal configuration message is shown in its own message box.
        /// </summary>
        private static void ConfigureLog4Net()
        {
            XmlConfigurator.Configure();

            if (LogManager.GetRepository().Configured) return;

            foreach (var message in LogManager.GetRepository().ConfigurationMessages.Cast<log4net.Util.LogLog>())
            {
                MessageBox.Show(message.ToString());
            }
        }

        /// <summary>
        /// Always logs the exception. Details are shown when logging is not configured or debug
        /// logging is on. The first call sets a flag and asks the application to exit normally. Any
        /// later call, for example one raised during that shutdown, ends the process at once with
        /// code 1.
        /// </summary>
        private static void LogExceptionAndExit(Exception ex)
        {
            Logger.Error("An exception ocurred.", ex);

            if (!LogManager.GetRepository().Configured || Logger.IsDebugEnabled)
            {
                MessageBox.Show(ex.ToString());
            }

            if (!ClosingDueToException)
            {
                ClosingDueToException = true;

                MessageBox.Show(@"An exception has occurred.  The application will shutdown.

Please check log file or contact helpdesk@vendor.example.",
                   Application.ProductName);

                Application.Exit();
            }
            else
            {

                MessageBox.Show(@"Another exception has occurred.  The application will shutdown immediately.", Application.ProductName);

                Environment.Exit(1);
            }

        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogExceptionAndExit(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogExceptionAndExit(e.ExceptionObject as Exception);

        }

    }
}
