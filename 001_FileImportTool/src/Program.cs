/*
 * Starts the Windows Forms import tool. It configures log4net, logs the assembly's file version,
 * hooks both unhandled-exception events, initializes the SQLite database and the data contexts,
 * and then runs FrmFileImport on this STA thread. Both exception handlers funnel into
 * LogExceptionAndExit. That method uses ClosingDueToException to escalate: the first fatal
 * exception asks for an orderly Application.Exit, and a second one ends the process at once with
 * exit code 1.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Db;
using DRANEREL.Licensing.DataAccess;
using log4net;

namespace FileImportTool
{
    internal static class Program
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (Program));

        /// <summary>
        /// Set by the first fatal exception, so any exception raised afterwards, even during
        /// shutdown, takes the immediate-exit path.
        /// </summary>
        private static bool ClosingDueToException { get; set; }

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            ConfigureLog4Net();
            Logger.InfoFormat("Starting version {0}...", GetVersion());

            // Hooked before the database and context setup below, so an exception thrown there is
            // routed to LogExceptionAndExit through the AppDomain event.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;

            Initializer.InitializeSqliteDatabase("LnnDB");
            LnnContext.Initialize();

            DranerelContext.Initialize();
            LicensingContext.Initialize();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmFileImport());
        }

        private static void ConfigureLog4Net()
        {
            log4net.Config.XmlConfigurator.Configure();
            // When XML configuration fails, the messages are shown in dialogs because no logger
            // can record them.
            if (LogManager.GetRepository().Configured)
            {
                return;
            }

            foreach (var log4NetLog in LogManager.GetRepository().ConfigurationMessages.Cast<log4net.Util.LogLog>())
            {
                MessageBox.Show(log4NetLog.ToString());
            }
        }

        private static string GetVersion()
        {
            // Reads the Win32 file version resource of the running executable, not its assembly
            // version.
            var fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return fileVersion.FileVersion;
        }

        private static void LogExceptionAndExit(Exception ex)
        {
            // Log error
            Logger.Error("An exception ocurred.", ex);
            // The full exception text is shown when logging is not configured, since the log may
            // not have captured it, or when debug logging is on.
            if (!LogManager.GetRepository().Configured || Logger.IsDebugEnabled)
            {
                MessageBox.Show(ex.ToString());
            }

            if (!ClosingDueToException)
            {
                ClosingDueToException = true;
                MessageBox.Show(
                    "An exception has occurred.  The application will shutdown.\n\nPlease check log file or contact helpdesk@vendor.example.",
                    Application.ProductName);
                Application.Exit();
            }
            else
            {
                MessageBox.Show(
                    "Another exception has occurred.  The application will shutdown immediately.",
                    Application.ProductName);
                Environment.Exit(1);
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogExceptionAndExit(e.Exception);
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so the as cast gives null if something other
            // than an Exception was thrown.
            LogExceptionAndExit(e.ExceptionObject as Exception);
        }
    }
}
