using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Rest;
using DRANEREL.Application.Well;
using DRANEREL.Licensing.Entity;
using DRANEREL.Tests.Interpretation;
using LatNavNet;
using Newtonsoft.Json.Linq;

namespace DRANEREL.Tests.Wells
{
    /// <summary>
    /// The WDMS stand-in (stubs/WdmsServer) started as a process on a free port with its own data
    /// folder, and LatNavNet logged in to it through its own login, in the state a licensed session
    /// has (the stand-in refuses every licence, so the test sets IsOnline itself).
    /// </summary>
    public sealed class WdmsSession : IDisposable
    {
        public static readonly Guid WellID = InterpretationWell.WellID;
        public static readonly Guid LateralID = InterpretationWell.LateralID;
        private static bool _mapped;
        private readonly Process _server;

        public string DataPath { get; } = Path.Combine(Path.GetTempPath(), "wdms-test-" + Guid.NewGuid().ToString("N"));

        public WdmsSession()
        {
            _server = Start(DataPath);

            if (!_mapped) AutoMapperConfiguration.Configure();
            _mapped = true;
            PublicDef.ClientLicense = new ClientLicense();
            modMain.BlobStore = new DRANEREL.Infrastructure.FileStore.FileStore(Path.Combine(DataPath, "client-blobs"));
            modMain.FrmMainForm = new frmMain();
            PublicDef.goLastDip = new LastDip();
            if (Task.Run(() => MainSupport.CheckUserPasswordAsync("jordan.reyes@example.com", "GeoSteer2024")).Result == null)
                throw new InvalidOperationException("The stand-in refused the login.");
            PublicDef.IsOnline = true;
        }

        /// <summary>A free port of 127.0.0.1: one the system hands out, let go again.</summary>
        public static int FreePort()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>
        /// The stand-in from its build output on a free port with its data in the folder given, once
        /// it listens; the program's WDMS URL is pointed at it.
        /// </summary>
        public static Process Start(string dataPath)
        {
            var port = FreePort();
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WdmsServer/bin/Debug/WdmsServer.exe"));
            var server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{dataPath}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            while (!(server.StandardOutput.ReadLine() ?? "listening").Contains("listening")) { }
            server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            RestClientService.WDMSUrl = $"http://127.0.0.1:{port}/";
            return server;
        }

        /// <summary>Checks the seed well out as frmAssignedWells and frmLateralSelect do for a new well.</summary>
        public void CheckOut()
        {
            PublicDef.gWellID = WellID;
            new WellRepository().AttachDatabase(new WellDatabase { WellID = WellID, Name = "Hartwell Federal", Number = "14-22H" }, true);
            if (Run(new frmWellCheckout(WellID)).HasError || Run(new frmLateralCheckout(new[] { LateralID })).IsError)
                throw new InvalidOperationException("Checkout failed.");
            PublicDef.gLateralNumber = LateralID;
        }

        /// <summary>
        /// Shows a progress form of the program as a dialog and closes it once its work is done (its
        /// OK button is enabled then; the forms that succeed close themselves).
        /// </summary>
        public static T Run<T>(T form) where T : Form
        {
            var timer = new Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) => { if (form.Controls.Find("btnOK", true).Single().Enabled) form.Close(); };
            form.ShowDialog();
            timer.Dispose();
            return form;
        }

        /// <summary>
        /// Answers every message box the program shows from now on with the result given, and
        /// closes its progress forms once they are done; dispose to stop.
        /// </summary>
        public static IDisposable Answer(DialogResult result)
        {
            var timer = new Timer { Interval = 100, Enabled = true };
            timer.Tick += (s, e) =>
            {
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    if (form.GetType().Name == "MessageBoxForm")
                        form.DialogResult = result;
                    else if (form.Controls.Find("btnOK", true).FirstOrDefault()?.Enabled == true)
                        form.Close();
            };
            return timer;
        }

        /// <summary>A document of the stand-in's store.</summary>
        public JToken Stored(string relativePath) => JToken.Parse(File.ReadAllText(Path.Combine(DataPath, relativePath)));

        /// <summary>Changes a document of the stand-in's store, as the server's own side would.</summary>
        public void Store(string relativePath, Action<JToken> change)
        {
            var document = Stored(relativePath);
            change(document);
            File.WriteAllText(Path.Combine(DataPath, relativePath), document.ToString());
        }

        public void Dispose()
        {
            modMain.FrmMainForm.CloseWellUi();
            modMain.FrmMainForm.Dispose();
            modMain.FrmMainForm = null;
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(DataPath, true);
        }
    }
}
