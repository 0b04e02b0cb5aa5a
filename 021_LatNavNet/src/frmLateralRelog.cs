/*
 * Runs on a BackgroundWorker. BeginRelogAsync first collects the non-calculated curves of every
 * lateral ID over REST. Then, inside one database transaction, it fetches each curve's data again
 * and writes the fetched values into the local points whose depth matches. It clears the server's
 * relogged flag and commits last. When the worker finishes without error and the memory manager
 * can be locked, the completion handler reloads the curve data, recalculates the gamma and the
 * user curves, persists, and closes. In every other case the dialog stays open with OK enabled.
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
using DRANEREL.DataAccess.Well;
using DRANEREL.DataMapper.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Progress dialog for a lateral the server has relogged (its relogged flag): the values of
    /// the laterals' loaded curves are read again from the server and written over the stored
    /// points at the same depths, as the server's relog does; no point is added. The adjusted
    /// gamma then starts again from the relogged gamma.
    /// </summary>
    public class frmLateralRelog : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmLateralRelog));
        /// <summary>
        /// The laterals whose curves are re-read; the number of curves found here sets the size of
        /// each progress step.
        /// </summary>
        private readonly Guid[] _lateralIDs;
        /// <summary>
        /// Created in Load and used by BeginRelogAsync to report progress to the UI thread.
        /// </summary>
        private BackgroundWorker _backgroundProcess;

        private Label lblOutput;
        private ProgressBar progressBar;
        private Button btnOK;

        public frmLateralRelog(Guid[] lateralIDs)
        {
            _lateralIDs = lateralIDs;
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private async Task BeginRelogAsync()
        {
            var curves = new List<Curve>();
            _backgroundProcess.ReportProgress(5, "Getting lateral curves...");
            using (var loader = new RestData(PublicDef.BasicAuthToken))
            {
                // Calculated curves are worked out here, not logged, so only loaded curves are read.
                foreach (var lateralID in _lateralIDs)
                    curves.AddRange((await loader.GetEntitiesAsync<Curve, DRANEREL.Rest.Model.Well.Curve>("api/v1/laterals/{0}/curves", new CurveMapper(), lateralID))
                        .Where(c => !c.IsCalculated));
            }

            using (var context = (DranerelContext)new DranerelRepository<Curve>().CreateEntitySession())
            using (var txn = context.BeginTransaction())
            using (var loader = new RestData(PublicDef.BasicAuthToken))
            {
                var repository = CurveDataRepositoryHelper.Get(txn);
                // The comparer looks only at Depth, which is why the search at the binary-search
                // step can use a probe datum that carries nothing but a depth.
                var comparer = new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));
                var progress = 10;
                foreach (var curve in curves)
                {
                    // 80 / count is integer division. With 3 curves each step is 26, giving 36, 62
                    // and 88. With more than 80 curves the step is 0 and the bar stays at 10.
                    // Math.Min keeps the bar at or below 90 until the completion handler sets 100.
                    _backgroundProcess.ReportProgress(progress = Math.Min(progress + 80 / Math.Max(curves.Count, 1), 90), $"Relogging curve {curve.Name}...");
                    var relogged = await loader.GetEntitiesAsync<CurveDatum, DRANEREL.Rest.Model.Well.CurveDatum>("api/v1/curves/{0}/curvedatum", new CurveDatumMapper(), curve.CurveID);
                    // Depths match to 4 decimals; the binary search needs the stored points in depth order.
                    var stored = repository.QueryAll(new[] { curve.CurveID }).OrderBy(cd => cd.Depth).ToList();
                    foreach (var datum in relogged)
                    {
                        // A negative index means no stored point has that depth, and the fetched
                        // value is dropped. If several stored points fall within the tolerance,
                        // only the one the search lands on is changed.
                        var index = stored.BinarySearch(new CurveDatum { Depth = datum.Depth }, comparer);
                        if (index >= 0)
                            stored[index].Value = datum.Value;
                    }
                    // The whole depth-ordered list is written back, including points whose values
                    // did not change.
                    repository.BulkUpdate(curve.LateralID, stored);
                }

                // As in the other downloads, the server's flag is cleared before the local commit.
                await loader.PutAsync("api/v1/wells/{0}/assignedwell", new DRANEREL.Rest.Model.Well.AssignedWell
                {
                    AssignmentStatus = (int)AssignmentStatus.CheckedOut,
                    FlagToClear = (int)WellDataStatusFlag.Relogged
                }, PublicDef.gWellID);
                // If any earlier step throws, the using block disposes the transaction without
                // committing it, and the local points stay as they were.
                txn.Commit();
            }
        }

        private void frmLateralRelog_Load(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            _backgroundProcess = new BackgroundWorker { WorkerReportsProgress = true };
            // Wait blocks the worker thread until the async work ends. Any exception arrives in
            // e.Error wrapped in an AggregateException.
            _backgroundProcess.DoWork += (s, args) => BeginRelogAsync().Wait();
            _backgroundProcess.ProgressChanged += (s, args) =>
            {
                // Caps the value at 100, the bar's default Maximum.
                progressBar.Value = Math.Min(args.ProgressPercentage, 100);
                lblOutput.Text = args.UserState.ToString();
            };
            _backgroundProcess.RunWorkerCompleted += backgroundProcess_RunWorkerCompleted;
            _backgroundProcess.RunWorkerAsync();
        }

        private void backgroundProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If the lock cannot be taken, execution falls through even though the database is
            // already committed. The bar resets to 0, OK is enabled, and the label keeps its last
            // progress text.
            if (e.Error == null && CanLockMemoryManager())
            {
                // The memory manager reloads the relogged points and the gamma is relogged from them.
                modMain.MemoryManager.RefreshCurveData();
                // Gamma is relogged only after RefreshCurveData has reloaded the points. The user
                // curves are calculated from the result, and Persist runs last.
                CalcEngine.RelogGamma();
                CalcEngine.CalcUserCurves();
                modMain.MemoryManager.Persist(this, false);
                progressBar.Value = 100;
                Close();
                return;
            }

            if (e.Error != null)
            {
                Logger.Error(e.Error);
                // InnerException unwraps the AggregateException from Wait, so the message shown is
                // the real failure.
                lblOutput.Text = "Relog Failed: " + (e.Error.InnerException ?? e.Error).Message;
            }
            progressBar.Value = 0;
            btnOK.Enabled = true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lblOutput = new Label { AutoSize = true, Location = new Point(9, 9), Text = "Getting lateral curves..." };
            progressBar = new ProgressBar { Location = new Point(12, 31), Size = new Size(339, 23) };
            btnOK = new Button { Text = "OK", Size = new Size(75, 23), Location = new Point(276, 62) };
            btnOK.Click += btnOK_Click;

            Controls.AddRange(new Control[] { lblOutput, progressBar, btnOK });
            ClientSize = new Size(363, 95);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "frmLateralRelog";
            Text = "Relog Lateral Data";
            Load += frmLateralRelog_Load;
        }
    }
}
