/*
 * A BackgroundWorker runs BeginOffsetCheckoutAsync. It reads the well's offset links from the
 * server, skips offsets already in the local database, and downloads each missing offset with its
 * lateral. In one transaction it then saves the locations, offsets, laterals and all links, pulls
 * the offsets' curve data through DataProxy, and clears the server's new-offset flag before
 * committing. On success the completion handler refreshes the memory manager's offsets, publishes
 * the downloaded list through Offsets and closes. On failure it logs and shows the error and
 * leaves the dialog open with OK enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRANEREL.Application.Rest;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataMapper.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Progress dialog that downloads the offsets the server has added to the well (its new
    /// offset flag): each new offset with its lateral, formations and curve data, in one
    /// transaction. Offsets holds the downloaded offsets once it closes, or null when it failed.
    /// </summary>
    public class frmOffsetCheckout : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmOffsetCheckout));
        private readonly Guid _wellID;
        private BackgroundWorker _backgroundProcess;
        /// <summary>
        /// Assigned only after the commit, and read on the UI thread in the completion handler.
        /// </summary>
        private List<Offset> _downloaded;

        private Label lblOutput;
        private ProgressBar progressBar;
        private Button btnOK;

        public frmOffsetCheckout(Guid wellID)
        {
            _wellID = wellID;
            InitializeComponent();
        }

        public IEnumerable<Offset> Offsets { get; private set; }

        protected override Point? DefaultLocation => GetLocationCenter();

        private async Task BeginOffsetCheckoutAsync()
        {
            var wellOffsets = new List<WellOffset>();
            var offsets = new List<Offset>();
            var offsetLaterals = new List<Lateral>();

            _backgroundProcess.ReportProgress(0, "Getting offset wells...");
            using (var loader = new RestData(PublicDef.BasicAuthToken))
            {
                // All of the well's links are kept, including those for offsets already held
                // locally, and all of them are saved later.
                wellOffsets.AddRange(await loader.GetEntitiesAsync<WellOffset, DRANEREL.Rest.Model.Well.WellOffset>("api/v1/wells/{0}/welloffsets", new WellOffsetMapper(), _wellID));
                // Only offsets the well file does not hold yet are downloaded.
                var offsetIDs = wellOffsets.Select(wo => wo.OffsetID).ToList();
                var localIDs = new DranerelRepository<Offset>().FindAllByPredicate(o => offsetIDs.Contains(o.OffsetID)).Select(o => o.OffsetID).ToList();
                // Except also removes repeated IDs. For example, links to A, B and A, with A
                // already local, download only B.
                foreach (var offsetID in offsetIDs.Except(localIDs))
                {
                    offsets.Add(await loader.GetEntityAsync<Offset, DRANEREL.Rest.Model.Well.Offset>("api/v1/offsets/{0}", new OffsetMapper(), offsetID));
                    // Filled in step with offsets, one lateral per downloaded offset.
                    offsetLaterals.Add(await loader.GetEntityAsync<Lateral, DRANEREL.Rest.Model.Well.Lateral>("api/v1/offsets/{0}/lateral", new LateralMapper(), offsetID));
                }
            }

            using (var context = (DranerelContext)new DranerelRepository<Offset>().CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                _backgroundProcess.ReportProgress(20, "Saving offset wells...");
                // Locations are saved as their own rows before the offsets that point at them.
                var locations = offsets.Where(o => o.WellLocation != null).Select(o => o.WellLocation).DistinctBy(wl => wl.WellLocationID).ToList();
                offsets.ForEach(o => o.WellLocation = null);
                new DranerelRepository<WellLocation> { DbContextTransaction = txn }.InsertOrUpdateAll(locations, wl => wl.WellLocationID);
                new DranerelRepository<Offset> { DbContextTransaction = txn }.InsertOrUpdateAll(offsets, o => o.OffsetID);
                new DranerelRepository<Lateral> { DbContextTransaction = txn }.InsertOrUpdateAll(offsetLaterals, l => l.LateralID);
                new DranerelRepository<WellOffset> { DbContextTransaction = txn }.InsertOrUpdateAll(wellOffsets, wo => wo.WellOffsetID);

                // Passes the worker and the 25 to 90 range so the curve-data download reports its
                // own progress between the save step at 20 and the final 100.
                await DataProxy.Operations.GetOffsetDataAsync(offsetLaterals, txn, _backgroundProcess, 25, 90);

                // As in the other downloads, the server's flag is cleared before the local commit.
                using (var loader = new RestData(PublicDef.BasicAuthToken))
                {
                    await loader.PutAsync("api/v1/wells/{0}/assignedwell", new DRANEREL.Rest.Model.Well.AssignedWell
                    {
                        AssignmentStatus = (int)AssignmentStatus.CheckedOut,
                        FlagToClear = (int)WellDataStatusFlag.NewOffset
                    }, _wellID);
                }
                // If any earlier step throws, disposing the uncommitted transaction leaves the
                // local database unchanged.
                txn.Commit();
            }

            _downloaded = offsets;
            // Reported only after the commit, so 100 means the data is saved.
            _backgroundProcess.ReportProgress(100, "Offset wells downloaded.");
        }

        private void frmOffsetCheckout_Load(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            _backgroundProcess = new BackgroundWorker { WorkerReportsProgress = true };
            // Wait blocks the worker thread. Failures reach e.Error wrapped in an
            // AggregateException, which is why the handler reads InnerException.
            _backgroundProcess.DoWork += (s, args) => BeginOffsetCheckoutAsync().Wait();
            _backgroundProcess.ProgressChanged += (s, args) =>
            {
                progressBar.Value = Math.Min(args.ProgressPercentage, 100);
                lblOutput.Text = args.UserState.ToString();
            };
            _backgroundProcess.RunWorkerCompleted += backgroundProcess_RunWorkerCompleted;
            _backgroundProcess.RunWorkerAsync();
        }

        private void backgroundProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // The memory manager takes the new offsets, so the caller can initialize them.
                modMain.MemoryManager.RefreshOffsets();
                // When the well has no new offsets, Offsets is an empty list rather than null.
                Offsets = _downloaded;
                Close();
                return;
            }

            Logger.Error(e.Error);
            progressBar.Value = 0;
            // InnerException unwraps the AggregateException from Wait to show the underlying
            // message.
            lblOutput.Text = "Offset Checkout Failed: " + (e.Error.InnerException ?? e.Error).Message;
            btnOK.Enabled = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lblOutput = new Label { AutoSize = true, Location = new Point(9, 9), Text = "Getting offset wells..." };
            progressBar = new ProgressBar { Location = new Point(12, 31), Size = new Size(339, 23) };
            btnOK = new Button { Text = "OK", Size = new Size(75, 23), Location = new Point(276, 62) };
            btnOK.Click += btnOK_Click;

            Controls.AddRange(new Control[] { lblOutput, progressBar, btnOK });
            ClientSize = new Size(363, 95);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmOffsetCheckout";
            Text = "Offset Checkout";
            Load += frmOffsetCheckout_Load;
        }
    }
}
