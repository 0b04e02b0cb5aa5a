/*
 * Checks out one or more laterals by downloading their data from the REST service, writing it into
 * the local database, and then marking the well as checked out on the service. Load creates a
 * BackgroundWorker, and its DoWork handler blocks on BeginLateralCheckoutAsync. That method
 * reports progress to the label and bar, and all database writes share one transaction that is
 * committed only after the checkout PUT succeeds. On any exception, blobs fetched in this run are
 * deleted, the transaction is rolled back, and DbTools.DeleteWellAsync is called. The exception is
 * then rethrown, so RunWorkerCompleted shows the error and enables OK.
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
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;
using log4net;
using SurveyDatum = DRANEREL.Well.Entity.SurveyDatum;

namespace LatNavNet
{
    public partial class frmLateralCheckout : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmLateralCheckout));

        /// <summary>
        /// Stays at its default of false until RunWorkerCompleted sets it, so callers should read
        /// it after the form has closed.
        /// </summary>
        public bool IsError { get; private set; }
        /// <summary>
        /// Created in Load before RunWorkerAsync, because BeginLateralCheckoutAsync calls
        /// ReportProgress on it and would fail if the worker did not exist yet.
        /// </summary>
        private BackgroundWorker _backgroundProcess;

        /// <summary>
        /// Stored as given and enumerated twice: once by the download loop and once by First in the
        /// failure path.
        /// </summary>
        private readonly IEnumerable<Guid> _lateralIDs;

        public frmLateralCheckout(IEnumerable<Guid> lateralIDs)
        {
            _lateralIDs = lateralIDs;
            InitializeComponent();
        }

        protected override Point? DefaultLocation
        {
            get
            {
                return GetLocationCenter();
            }
        }

        /// <summary>
        /// Perform Lateral checkout asynchronously
        /// </summary>
        private async Task BeginLateralCheckoutAsync()
        {
            // Elapsed time is logged only on the success path, after Commit.
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();

            // Holds only the blobs this run added to the store, so a rollback deletes those and
            // leaves blobs that were already present.
            var blobsDownloaded = new List<BlobIdentifier>();

            Application.DoEvents();

            // Every repository below is given this txn through DbContextTransaction, so all writes
            // land or roll back together.
            using (var context = (DranerelContext)new DranerelRepository<Lateral>().CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                try
                {
                    // download from services
                    var curveData = new List<CurveDatum>();

                    var planData = new List<PlanDatum>();
                    var surveyData = new List<SurveyDatum>();

                    var curves = new List<Curve>();
                    var curveVariables = new List<CurveVariable>();
                    var faults = new List<Fault>();
                    var plans = new List<Plan>();
                    var variances = new List<Variance>();
                    var sdfs = new List<SeriesDataFile>();
                    var sdcs = new List<SeriesDataColumn>();

                    // Progress values are 10 here, 10 to 70 during curve downloads, then 70, 90
                    // and 100.
                    _backgroundProcess.ReportProgress(10, "Getting lateral data...");

                    using (var loader = new RestData(PublicDef.BasicAuthToken))
                    {
                        // For each lateral, nine collections are fetched one after another, with
                        // the lateral ID filling {0}; results from all laterals are pooled into
                        // the same lists.
                        foreach (var lateralID in _lateralIDs)
                        {
                            curves.AddRange(await loader.GetEntitiesAsync
                                <Curve, DRANEREL.Rest.Model.Well.Curve>
                                ("api/v1/laterals/{0}/curves", new CurveMapper(), lateralID));

                            curveVariables.AddRange(await loader.GetEntitiesAsync
                                <CurveVariable, DRANEREL.Rest.Model.Well.CurveVariable>
                                ("api/v1/laterals/{0}/curveVariables", new CurveVariableMapper(), lateralID));

                            faults.AddRange(await loader.GetEntitiesAsync
                                <Fault, DRANEREL.Rest.Model.Well.Fault>
                                ("api/v1/laterals/{0}/faults", new FaultMapper(), lateralID));

                            plans.AddRange(await loader.GetEntitiesAsync
                                <Plan, DRANEREL.Rest.Model.Well.Plan>
                                ("api/v1/laterals/{0}/plans", new PlanMapper(), lateralID));

                            planData.AddRange(await loader.GetEntitiesAsync
                                <PlanDatum, DRANEREL.Rest.Model.Well.PlanDatum>
                                ("api/v1/laterals/{0}/plandatum", new PlanDatumMapper(), lateralID));

                            surveyData.AddRange(await loader.GetEntitiesAsync
                                <SurveyDatum, DRANEREL.Rest.Model.Well.SurveyDatum>
                                ("api/v1/laterals/{0}/surveydatum", new SurveyDatumMapper(), lateralID));

                            variances.AddRange(await loader.GetEntitiesAsync
                                <Variance, DRANEREL.Rest.Model.Well.Variance>
                                ("api/v1/laterals/{0}/variances", new VarianceMapper(), lateralID));

                            sdfs.AddRange(await loader.GetEntitiesAsync
                                <SeriesDataFile, DRANEREL.Rest.Model.Well.SeriesDataFile>
                                ("api/v1/laterals/{0}/seriesdatafiles", new SeriesDataFileMapper(), lateralID));

                            sdcs.AddRange(await loader.GetEntitiesAsync
                                <SeriesDataColumn, DRANEREL.Rest.Model.Well.SeriesDataColumn>
                                ("api/v1/laterals/{0}/seriesdatacolumns", new SeriesDataColumnMapper(), lateralID));
                        }
                    }

                    #region Fetch Series Data File blobs
                    var blobStore = modMain.BlobStore;
                    foreach (var dr in sdfs)
                    {
                        // The blob identity is parsed from FilePath as JSON, and blobs already in
                        // the store are skipped rather than downloaded again.
                        var bid = BlobIdentifier.FromJson(dr.FilePath);
                        if (blobStore.GetBlobExists(bid)) continue;
                        using (var loader = new RestData(PublicDef.BasicAuthToken))
                        {
                            // The blob is recorded in blobsDownloaded only after AddBlobToStore
                            // returns, so a failed add is not deleted on rollback.
                            var stream = await loader.GetStreamAsync("api/v1/laterals/{0}/seriesdatafiles/{1}/blob", dr.LateralID, dr.SeriesDataFileID);
                            blobStore.AddBlobToStore(bid, stream);
                            blobsDownloaded.Add(bid);
                        }
                    }
                    #endregion Fetch Series Data File blobs

                    // Integer division spreads 60 points across the curves. With 4 curves the step
                    // is 15 and reports run 25, 40, 55, 70. With 7 curves the step is 8 and the
                    // last report is 66. With more than 60 curves the step is 0, and with no
                    // curves the loop does not run.
                    var step = curves.Count == 0 ? 0 : 60 / curves.Count;
                    var progress = 10;

                    using (var loader = new RestData(PublicDef.BasicAuthToken))
                    {
                        // Only CurveID goes into the request and Name into the message; LateralID
                        // is projected but not read.
                        foreach (var id in from c in curves select new { Name = c.Name, CurveID = c.CurveID, LateralID = c.LateralID })
                        {
                            // progress is incremented before it is passed, so the first report is
                            // already 10 plus one step.
                            _backgroundProcess.ReportProgress(progress += step, string.Format("Getting curve {0}...", id.Name));
                            curveData.AddRange(await loader.GetEntitiesAsync
                                <CurveDatum, DRANEREL.Rest.Model.Well.CurveDatum>
                                ("api/v1/curves/{0}/curvedatum", new CurveDatumMapper(), id.CurveID));
                        }
                    }

                    _backgroundProcess.ReportProgress(70, "Saving curve data...");
                    // Curves and curve variables are upserted by their IDs before the curve data
                    // that belongs to them is saved.
                    var curveRepo = new DranerelRepository<Curve> { DbContextTransaction = txn };
                    curveRepo.InsertOrUpdateAll(curves, c => c.CurveID);

                    var curveVariableRepo = new DranerelRepository<CurveVariable> { DbContextTransaction = txn };
                    curveVariableRepo.InsertOrUpdateAll(curveVariables, cv => cv.CurveVariableID);

                    // Links each datum to its downloaded Curve so the grouping below can read
                    // Curve.LateralID; First throws if a datum's CurveID is not among the
                    // downloaded curves.
                    curveData.ForEach(cd => cd.Curve = curves.First(c => c.CurveID == cd.CurveID));

                    // Curve data is written in one batch per lateral, keyed by that lateral's ID.
                    var curveData2 = from cd in curveData group cd by cd.Curve.LateralID;
                    var curveDataRepository = CurveDataRepositoryHelper.Get(txn);
                    foreach (var lcd in curveData2)
                    {
                        var cdis = lcd.ToList();
                        // Only when the repository is a CurveDataRepositoryDb are the rows first
                        // passed through MergeToExisting for the lateral; otherwise the downloaded
                        // rows are inserted as they are.
                        var mergeable = curveDataRepository as CurveDataRepositoryDb;
                        if (mergeable != null)
                        {
                            cdis = mergeable.MergeToExisting(lcd.Key, lcd).ToList();
                        }
                        // If BulkInsert throws, the same rows are retried with BulkUpdate; an
                        // exception from BulkUpdate reaches the outer catch and rolls everything
                        // back.
                        try
                        {
                            curveDataRepository.BulkInsert(lcd.Key, cdis);
                        }
                        catch (Exception ex)
                        {
                            _backgroundProcess.ReportProgress(70, "Collision Detected, resolving any errors...");
                            Logger.Error("Collision detected, switched to insert mode", ex);
                            curveDataRepository.BulkUpdate(lcd.Key, cdis);
                        }
                    }

                    // Called without the transaction, after all curve data groups are written.
                    DbTools.UpdateCurveDataStats();

                    _backgroundProcess.ReportProgress(90, "Saving lateral data...");
                    // Series data files and columns, faults, variances and plans are upserted by
                    // ID, while survey and plan data below go through BulkInsert.
                    var sdfRepo = new DranerelRepository<SeriesDataFile> { DbContextTransaction = txn };
                    sdfRepo.InsertOrUpdateAll(sdfs, sdf => sdf.SeriesDataFileID);

                    var sdcRepo = new DranerelRepository<SeriesDataColumn> { DbContextTransaction = txn };
                    sdcRepo.InsertOrUpdateAll(sdcs, sdc => sdc.SeriesDataColumnID);

                    var surveyDataRepository = new SurveyDataRepository { DbContextTransaction = txn };
                    surveyDataRepository.BulkInsert(surveyData);

                    var fRepo = new DranerelRepository<Fault> { DbContextTransaction = txn };
                    fRepo.InsertOrUpdateAll(faults, f => f.FaultID);

                    var vRepo = new DranerelRepository<Variance> { DbContextTransaction = txn };
                    vRepo.InsertOrUpdateAll(variances, v => v.VarianceID);

                    var plRepo = new DranerelRepository<Plan> { DbContextTransaction = txn };
                    plRepo.InsertOrUpdateAll(plans, p => p.PlanID);

                    var planDataRepository = new PlanDataRepository { DbContextTransaction = txn };
                    planDataRepository.BulkInsert(planData);

                    // CheckOut the well


                    using (var loader = new RestData(PublicDef.BasicAuthToken))
                    {
                        // LastSyncDown uses local time. This PUT happens before Commit, so an
                        // exception here still reaches the catch, which rolls back the local
                        // writes.
                        await loader.PutAsync<DRANEREL.Rest.Model.Well.AssignedWell>("api/v1/wells/{0}/assignedwell", new DRANEREL.Rest.Model.Well.AssignedWell
                        {
                            LastSyncDown = DateTime.Now,
                            AssignmentStatus = (int)DRANEREL.Well.Entity.AssignmentStatus.CheckedOut,
                            DataStatusFlags = (int)DRANEREL.Well.Entity.WellDataStatusFlag.Ready
                        }, PublicDef.gWellID);
                    }


                    context.Commit();

                    _backgroundProcess.ReportProgress(100, "Lateral data downloaded, opening well...");

                    stopWatch.Stop();
                    Logger.Debug("Lateral Checkout time: " + stopWatch.Elapsed.TotalSeconds);
                }
                catch (Exception ex)
                {
                    // Cleanup runs in this order: downloaded blobs are deleted, the transaction is
                    // rolled back, the error is logged, and DeleteWellAsync is awaited
                    // synchronously with the first lateral ID. The bare throw then keeps the
                    // original exception for the worker.
                    blobsDownloaded.ForEach(bid => modMain.BlobStore.DeleteBlob(bid));
                    context.Rollback();
                    Logger.Error(ex);
                    DbTools.DeleteWellAsync(PublicDef.gWellID, _lateralIDs.First(), true).Wait();
                    throw;
                }
            }
        }

        private void backgroundProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            // Wait blocks the worker thread until checkout finishes. A failure surfaces as an
            // AggregateException, which BackgroundWorker places in e.Error.
            BeginLateralCheckoutAsync().Wait();
        }

        private void backgroundProcess_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamped at 100 because the bar's default maximum is 100 and the Value setter rejects
            // anything higher.
            this.progressBar.Value = Math.Min(e.ProgressPercentage, 100);
            // Every ReportProgress call in this form passes a string as UserState.
            this.lblOutput.Text = e.UserState.ToString();
        }

        private void backgroundProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hides the busy image shown in Load, whether the run succeeded or failed.
            this.pictureBox1.Visible = false;

            if (e.Error == null)
            {
                IsError = false;
                // On success the form closes at once, with no user action.
                this.Close();
            }
            else
            {
                // On failure the form stays open with the bar reset and OK enabled, so the user
                // has to dismiss it.
                MessageBox.Show("An exception occurred during checkout. The well is now changed to unassigned.  Please reassign.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                IsError = true;
                this.progressBar.Value = 0;
                // e.Error is normally the AggregateException from Task.Wait, so this shows its
                // message rather than the inner exception's message.
                this.lblOutput.Text = "Lateral Checkout Failed: " + e.Error.Message;
                this.btnOK.Enabled = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmLateralCheckout_Load(object sender, EventArgs e)
        {
            // OK stays disabled until a failure enables it; a successful run closes the form
            // itself.
            this.btnOK.Enabled = false;
            // Handlers are attached before RunWorkerAsync so that no progress or completion event
            // can be missed.
            _backgroundProcess = new BackgroundWorker { WorkerReportsProgress = true };
            _backgroundProcess.RunWorkerCompleted += backgroundProcess_RunWorkerCompleted;
            _backgroundProcess.ProgressChanged += backgroundProcess_ProgressChanged;
            _backgroundProcess.DoWork += backgroundProcess_DoWork;
            this.pictureBox1.Visible = true;
            _backgroundProcess.RunWorkerAsync();
        }
    }
}
