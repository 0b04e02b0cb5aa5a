using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Rest;
using DRANEREL.Application.Well;
using DRANEREL.Licensing.Entity;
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
        public static readonly Guid WellID = new Guid("19b1daaa-7681-4bf5-863e-b79b42e32d23");
        public static readonly Guid LateralID = new Guid("8b244a45-ff25-4444-b164-12dbec99a5d0");
        private static bool _mapped;
        private readonly Process _server;

        public string DataPath { get; } = Path.Combine(Path.GetTempPath(), "wdms-test-" + Guid.NewGuid().ToString("N"));

        public WdmsSession()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            var exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/WdmsServer/bin/Debug/WdmsServer.exe"));
            _server = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {port} \"{DataPath}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            while (!(_server.StandardOutput.ReadLine() ?? "listening").Contains("listening")) { }
            _server.StandardOutput.BaseStream.CopyToAsync(Stream.Null);

            if (!_mapped) AutoMapperConfiguration.Configure();
            _mapped = true;
            RestClientService.WDMSUrl = $"http://127.0.0.1:{port}/";
            PublicDef.ClientLicense = new ClientLicense();
            modMain.BlobStore = new DRANEREL.Infrastructure.FileStore.FileStore(Path.Combine(DataPath, "client-blobs"));
            modMain.FrmMainForm = new frmMain();
            if (Task.Run(() => MainSupport.CheckUserPasswordAsync("jordan.reyes@example.com", "GeoSteer2024")).Result == null)
                throw new InvalidOperationException("The stand-in refused the login.");
            PublicDef.IsOnline = true;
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
        public static T Run<T>(T form) where T : System.Windows.Forms.Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            timer.Tick += (s, e) => { if (form.Controls.Find("btnOK", true).Single().Enabled) form.Close(); };
            form.ShowDialog();
            timer.Dispose();
            return form;
        }

        /// <summary>A document of the stand-in's store.</summary>
        public JToken Stored(string relativePath) => JToken.Parse(File.ReadAllText(Path.Combine(DataPath, relativePath)));

        public void Dispose()
        {
            modMain.FrmMainForm.Dispose();
            modMain.FrmMainForm = null;
            modMain.MemoryManager = null;
            PublicDef.gWellID = PublicDef.gLateralNumber = Guid.Empty;
            PublicDef.DataState = null;
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(DataPath, true);
        }
    }
}
