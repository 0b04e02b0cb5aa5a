/*
 * Shows a small progress form while it pulls curves, plans, plan data, survey data and curve data
 * for a set of laterals from a REST service and writes them into the local database in one
 * transaction. After the save, it clears the well's status flags on the server, reloads the
 * in-memory well and reruns the calculations. The form's Load handler starts a BackgroundWorker,
 * and its DoWork blocks on the async update. Progress reports drive the bar and label, and the
 * completed handler either closes the form or shows the error and enables OK. The caller reads
 * IsError afterwards.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRANEREL.Application.Rest;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.DataMapper.Well;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Well.Entity;
using log4net;
using LatNavNet.Custom.Classes;

namespace LatNavNet
{
    public class frmLateralUpdateData : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmLateralUpdateData));

        private BackgroundWorker _backgroundProcess;

        private readonly System.Guid[] _lateralIDs;
        /// <summary>
        /// Each of the three flags tested after the save, when set, causes its own server call that
        /// clears that one flag.
        /// </summary>
        private readonly WellDataStatusFlag _wellDataStatusFlag;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// Only stores the arguments; no work starts until the form's Load event fires.
        /// </summary>
        public frmLateralUpdateData(System.Guid[] lateralIDs, WellDataStatusFlag wellDataStatusFlag)
        {
            _lateralIDs = lateralIDs;
            _wellDataStatusFlag = wellDataStatusFlag;

            InitializeComponent();
        }

        protected override System.Drawing.Point? DefaultLocation => GetLocationCenter();

        /// <summary>
        /// Runs on the worker thread, and its progress messages go through ReportProgress. Any
        /// exception is logged, reported to the server and rethrown so that RunWorkerCompleted sees
        /// it in e.Error.
        /// </summary>
        private async Task BeginLateralUpdateAsync()
       {
            // Returning here is not an error, so RunWorkerCompleted takes its success path and the
            // form closes with IsError false.
            if (!CanLockMemoryManager())
            {
                return;
            }

            Logger.DebugFormat("Updating data for lateral {0}.", string.Join(", ", _lateralIDs));
            Application.DoEvents();

            var progress = 0;
            DranerelContext context = null;
            System.Data.Entity.DbContextTransaction dbContextTransaction = null;
           
            try
            {
                // Every repository below gets this context's transaction, so all database writes
                // succeed or fail together at the commit.
                context = (DranerelContext)new DranerelRepository<Lateral>().CreateEntitySession(false, true, null);

                dbContextTransaction = context.BeginTransaction();

                var initialDataState = new clsDataState();
                var curves = new System.Collections.Generic.List<Curve>();
                var plans = new System.Collections.Generic.List<Plan>();
                var curveDatums = new System.Collections.Generic.List<CurveDatum>();
                var planData = new System.Collections.Generic.List<PlanDatum>();
                var surveyData = new System.Collections.Generic.List<SurveyDatum>();

                // Progress goes to 10 here, then rises by 5 per curve up to a cap of 70, then by
                // 10 and 20, so it ends at no more than 100.
                _backgroundProcess.ReportProgress(progress += 10, "Getting lateral data...");

                using (var dataHelper = new RestData(PublicDef.BasicAuthToken))
                {
                    foreach (var lateralID in _lateralIDs)
                    {
                        // Calculated curves are filtered out, so only the remaining curves and
                        // their data are stored.
                        curves.AddRange((await dataHelper
                            .GetEntitiesAsync<Curve, DRANEREL.Rest.Model.Well.Curve>("api/v1/laterals/{0}/curves", new CurveMapper(), lateralID))
                            .Where(c => !c.IsCalculated));
                        plans.AddRange(await dataHelper
                            .GetEntitiesAsync<Plan, DRANEREL.Rest.Model.Well.Plan>("api/v1/laterals/{0}/plans", new PlanMapper(), lateralID));
                        planData.AddRange(await dataHelper
                            .GetEntitiesAsync<PlanDatum, DRANEREL.Rest.Model.Well.PlanDatum>("api/v1/laterals/{0}/plandatum", new PlanDatumMapper(), lateralID));
                        surveyData.AddRange(await dataHelper
                            .GetEntitiesAsync<SurveyDatum, DRANEREL.Rest.Model.Well.SurveyDatum>("api/v1/laterals/{0}/surveydatum", new SurveyDatumMapper(), lateralID));
                    }
                }

                var lateralRepo = new DranerelRepository<Lateral
                >
                {
                    DbContextTransaction = dbContextTransaction
                };
                // Supplies the NullValue used as the hole marker, with -999.25 used when the
                // lateral has none.
                var lateral = lateralRepo.FindById(_lateralIDs.First());

                var curveIdsLoad = curves.Select(c => c.CurveID);

                var curveDataRepository = CurveDataRepositoryHelper.Get(dbContextTransaction);

                // Produces pairs of curve ID and depth, and each depth is sent as beginningMD when
                // that curve's data is requested.
                var curvesToLoad = curveDataRepository.GetMaxMeasureDepths(curveIdsLoad, lateral.NullValue ?? -999.25).ToList();

                // Adds any loaded curve missing from those pairs at depth 0.0. For example, if
                // curves A, B and C were loaded and only A came back as (A, 8500), then B and C
                // are added as (B, 0.0) and (C, 0.0).
                curvesToLoad.AddRange(curves.Where(c => !curvesToLoad.Select(g => g.Item1).Contains(c.CurveID)).Select(c => new Tuple<Guid, double>(c.CurveID, 0.0)));

                using (var httpClient = new RestClientService().GetHttpClient(PublicDef.BasicAuthToken))
                {
                    foreach (var curveInfo in curvesToLoad.Select(c => new { CurveID = c.Item1, MaxMd = c.Item2 }))
                    {
                        // The compound assignment adds 5, then Min caps the result, so with 12 or
                        // more curves progress stays at 70.
                        progress = System.Math.Min(progress += 5, 70);
                        _backgroundProcess.ReportProgress(progress, "Getting Curve Data...");

                        var response = await LoadCurveDataAsync(httpClient, curveInfo.CurveID, curveInfo.MaxMd);
                        // Data is fetched one curve at a time, and a failed status from any curve
                        // aborts the whole update through the catch below.
                        curveDatums.AddRange(new CurveDatumMapper().ToEntityCollectionFromRest(response));
                    }
                }

                _backgroundProcess.ReportProgress(progress += 10, "Saving Data...");

                var planRepo = new DranerelRepository<Plan>
                {
                    DbContextTransaction = dbContextTransaction
                };
                planRepo.InsertOrUpdateAll(plans, p => p.PlanID);

                var planDataRepo = new PlanDataRepository
                {
                    DbContextTransaction = dbContextTransaction
                };
                planDataRepo.BulkUpdate(planData);

                var curveRepo = new DranerelRepository<Curve>
                {
                    DbContextTransaction = dbContextTransaction
                };
                curveRepo.InsertOrUpdateAll(curves, c => c.CurveID);

                // Links each datum to its Curve so the data can be grouped by lateral. Every
                // datum's CurveID comes from the curves list, so First finds a match.
                curveDatums.ForEach(cd => cd.Curve = curves.First(c => c.CurveID == cd.CurveID));
                foreach (var curveData in curveDatums.GroupBy(cd => cd.Curve.LateralID))
                {
                    var mergedData = curveData.ToList();
                    // Only the database-backed repository merges the new rows with stored ones;
                    // any other repository receives just the fetched rows.
                    if (curveDataRepository is CurveDataRepositoryDb cdrdb)
                    {
                        mergedData = cdrdb.MergeToExisting(curveData.Key, curveData).ToList();

                    }
                    curveDataRepository.BulkUpdate(curveData.Key, mergedData);
                }


                var surveyDataRepo = new SurveyDataRepository
                {
                    DbContextTransaction = dbContextTransaction
                };
                surveyDataRepo.BulkUpdate(surveyData);

                var curveService = new CurveService();
                // Uses the shallowest starting depth across all curves. With no curves to load,
                // the user data curves are not updated.
                if (curvesToLoad.Count > 0)
                {
                    curveService.UpdateUserDataCurvesFromDataLoad(_lateralIDs, curvesToLoad.Min(g => g.Item2), dbContextTransaction);
                }

                using (var dataHelper = new RestData(PublicDef.BasicAuthToken))
                {

                    // Each flag is tested on its own, so a value holding all three sends three
                    // PUTs. Each PUT keeps the well CheckedOut and clears one flag.
                    if ((_wellDataStatusFlag & WellDataStatusFlag.NewSurveyData) == WellDataStatusFlag.NewSurveyData)
                    {
                        await dataHelper.PutAsync<DRANEREL.Rest.Model.Well.AssignedWell>(
                                "api/v1/wells/{0}/assignedwell",
                                new DRANEREL.Rest.Model.Well.AssignedWell
                                {
                                    AssignmentStatus = (int)DRANEREL.Well.Entity.AssignmentStatus.CheckedOut,
                                    FlagToClear = (int)DRANEREL.Well.Entity.WellDataStatusFlag.NewSurveyData
                                }, PublicDef.gWellID);
                    }

                    if ((_wellDataStatusFlag & WellDataStatusFlag.NewCorrelationData) == WellDataStatusFlag.NewCorrelationData)
                    {
                        await dataHelper.PutAsync<DRANEREL.Rest.Model.Well.AssignedWell>(
                                "api/v1/wells/{0}/assignedwell",
                                new DRANEREL.Rest.Model.Well.AssignedWell
                                {
                                    AssignmentStatus = (int)DRANEREL.Well.Entity.AssignmentStatus.CheckedOut,
                                    FlagToClear = (int)DRANEREL.Well.Entity.WellDataStatusFlag.NewCorrelationData
                                }, PublicDef.gWellID);
                    }

                    if ((_wellDataStatusFlag & WellDataStatusFlag.NewPlan) == WellDataStatusFlag.NewPlan)
                    {
                        await dataHelper.PutAsync<DRANEREL.Rest.Model.Well.AssignedWell>(
                                "api/v1/wells/{0}/assignedwell",
                                new DRANEREL.Rest.Model.Well.AssignedWell
                                {
                                    AssignmentStatus = (int)DRANEREL.Well.Entity.AssignmentStatus.CheckedOut,
                                    FlagToClear = (int)DRANEREL.Well.Entity.WellDataStatusFlag.NewPlan
                                }, PublicDef.gWellID);
                    }
                }

                // Once committed, the saved data stays even if the reload or recalculations below
                // throw; disposing the transaction in finally no longer undoes it.
                context.Commit();

                modMain.MemoryManager.InitDataObjects();

                //reset current well memory and reload
                modMain.MemoryManager.RefreshCurveData(false);

                _backgroundProcess.ReportProgress(progress += 20, "Recalculating Data...");

                // Created after the reload; it supplies MaximumMD, DipLastMD and SurveyMaxMD for
                // the steps below.
                var dataState = new clsDataState();
                // Each calculation runs only if its kind of data was fetched in this update.
                if (surveyData.Count > 0)
                {
                    CalcEngine.CalculateSurvey();
                }
                if (plans.Count > 0)
                {
                    CalcEngine.CalculatePlanData();
                }
                if (curveDatums.Count > 0)
                {
                    CalcEngine.CalcGammaData();
                    CalcEngine.CalcUserCurves();
                    var userCurve =
                        modMain.MemoryManager.Curves.FirstOrDefault(curve => curve.CurveType == CurveType.GAMMA_RAY);
                    // Runs only when a gamma-ray curve exists and the lateral has a Step. The
                    // adjustment starts one step past the earlier MaximumAdjGR, and the ?. skips
                    // it if the factory returns no adjustor.
                    if (userCurve != null && modMain.MemoryManager.Lateral.Step != null)
                    {
                        (new DRANEREL.Application.Gamma.Adjustor.AdjustorFactory()).CreateAdjustor(
                            userCurve.Description,
                            modMain.MemoryManager, initialDataState.MaximumAdjGR + modMain.MemoryManager.Lateral.Step.Value,
                            dataState.MaximumMD, modMain.MemoryManager.Lateral.NullValue ?? -999.25)?.Adjust();
                    }

                    var dipLastMd = dataState.DipLastMD;

                    if (modMain.MemoryManager.Lateral.Step != null)
                    {
                        // The dip segment is recalculated starting one step before the last dip
                        // depth.
                        dipLastMd -= modMain.MemoryManager.Lateral.Step.Value;
                    }

                    var dipValue = DipHelper.GetDip(dipLastMd);
                    var dip = dipValue ?? 0.0;

                    // A hole value is treated like a missing dip and becomes 0.0.
                    if (DoubleUtility.Instance().IsHoleValue(dipValue, modMain.MemoryManager.Lateral.NullValue))
                    {
                        dip = 0.0;
                    }

                    // Ends 300 past the start but no deeper than the survey or data maximum. For
                    // example, start 9000, SurveyMaxMD 9200 and MaximumMD 9500 give min(9300,
                    // 9200) = 9200.
                    var calcEnd = Math.Min(dipLastMd + 300, Math.Min(dataState.SurveyMaxMD, dataState.MaximumMD));
                    CalcEngine.CalculateDipSegment(dipLastMd, calcEnd, dip);

                    PublicDef.goLastDip.StartMD = dipLastMd;
                    PublicDef.goLastDip.EndMD = calcEnd;
                    PublicDef.goLastDip.Dip = dip;

                    var dataStateService = new DataStateService();
                    var dataState1 = PublicDef.DataState;
                    dataStateService.SetDepths(dataState1, dipLastMd, calcEnd);

                    modMain.MemoryManager.FormTVD.FillTVDData(0.0);

                    modMain.MemoryManager.Persist(this, true);

                    modMain.MemoryManager.InitReportObjects();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Sends the well back with NewSurveyData as its status flags, waiting
                // synchronously inside the catch before the exception is rethrown.
                using (var dataHelper = new RestData(PublicDef.BasicAuthToken))
                {
                    dataHelper.PutAsync<DRANEREL.Rest.Model.Well.AssignedWell>(
                            "api/v1/wells/{0}/assignedwell",
                            new DRANEREL.Rest.Model.Well.AssignedWell
                            {
                                AssignmentStatus = (int)DRANEREL.Well.Entity.AssignmentStatus.CheckedOut,
                                DataStatusFlags = (int)DRANEREL.Well.Entity.WellDataStatusFlag.NewSurveyData
                            }, PublicDef.gWellID)
                        .Wait();
                }
                throw;
            }
            finally
            {
                // Disposes the transaction before its context; if the commit was never reached,
                // nothing is saved.
                dbContextTransaction?.Dispose();
                context?.Dispose();
            }
        }

        private void backgroundProcess_DoWork(object sender, DoWorkEventArgs e)
        {
            BeginLateralUpdateAsync().Wait();
        }

        private void backgroundProcess_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamped to the bar's maximum of 100.
            progressBar.Value = Math.Min(e.ProgressPercentage, 100);

            // Every ReportProgress call in this form passes a string as its state.
            lblOutput.Text = e.UserState.ToString();
        }

        private void backgroundProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pictureBox1.Visible = false;

            // On success the form closes itself; on failure it stays open with the message until
            // OK is clicked.
            if (e.Error == null)
            {
                IsError = false;
                progressBar.Value = 100;
                lblOutput.Text = "Lateral Data Update Complete...Saving Data";
                Close();
            }
            else
            {
                MessageBox.Show("An exception occurred during update.", Application.ProductName, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                IsError = true;
                progressBar.Value = 0;
                lblOutput.Text = $"Failed: {e.Error.Message}";
                btnOK.Enabled = true;
            }
        }

        /// <summary>
        /// Formats the depth with the invariant culture so the query uses a dot as the decimal
        /// separator whatever the user's locale is. A non-success status throws instead of
        /// returning partial data.
        /// </summary>
        private static async Task<System.Collections.Generic.IEnumerable<DRANEREL.Rest.Model.Well.CurveDatum>> LoadCurveDataAsync(
            System.Net.Http.HttpClient client,
            Guid curveID, double beginningMD = 0.0)
        {
            var response = await client.GetAsync($"api/v1/curves/{curveID}/curvedatum?beginningMD={beginningMD.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
            if (!response.IsSuccessStatusCode)
            {
                throw new System.Exception($"LoadCurveData returned status {response.StatusCode}");
            }

            return await response.Content.ReadAsAsync<System.Collections.Generic.IEnumerable<DRANEREL.Rest.Model.Well.CurveDatum>>();
        }

        /// <summary>
        /// Stays false unless the worker reports an error; the caller can read it after the form
        /// closes.
        /// </summary>
        public bool IsError { get; private set; }

        private void frmLateralUpdateData_Load(object sender, EventArgs e)
        {
            // OK stays disabled while the update runs and is enabled only in the failure branch of
            // the completed handler.
            btnOK.Enabled = false;

            _backgroundProcess = new BackgroundWorker { WorkerReportsProgress = true };
            _backgroundProcess.RunWorkerCompleted += backgroundProcess_RunWorkerCompleted;
            _backgroundProcess.ProgressChanged += backgroundProcess_ProgressChanged;
            _backgroundProcess.DoWork += backgroundProcess_DoWork;

            pictureBox1.Visible = true;
            // The worker is created and wired here, so the update starts each time the form loads.
            _backgroundProcess.RunWorkerAsync();
        }

        /// <summary>
        /// After a failure this is the way to dismiss the form, since its control box is turned
        /// off.
        /// </summary>
        private void btnOK_Click_1(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components; the worker and the per-run database objects are not
            // held here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the layout: OK sits in a panel docked to the bottom, and the label, progress bar
        /// and busy image sit in a panel that fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLateralUpdateData));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(330, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(21, 20);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblOutput.Location = new System.Drawing.Point(9, 9);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(111, 13);
            this.lblOutput.TabIndex = 9;
            this.lblOutput.Text = "Getting Lateral Data...";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Enabled = false;
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.Location = new System.Drawing.Point(285, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click_1);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 31);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(339, 23);
            this.progressBar.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(363, 29);
            this.panel1.TabIndex = 11;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblOutput);
            this.panel2.Controls.Add(this.progressBar);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(363, 71);
            this.panel2.TabIndex = 12;
            // 
            // frmLateralUpdateData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(363, 100);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmLateralUpdateData";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Update Lateral Data";
            this.VisualStyleHolder = (C1.Win.C1Ribbon.VisualStyle)4;
            this.Load += new System.EventHandler(this.frmLateralUpdateData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
