/*
 * Copies one well's data from the REST service into the local database inside a single
 * transaction, while a small dialog shows progress. When the form loads it starts a
 * BackgroundWorker, whose DoWork blocks on BeginWellCheckoutAsync. That method checks the well
 * assignment, then downloads the well, its lateral, its offsets and their laterals, its contacts,
 * and each lateral's formations and chart data. It saves them parent-first through repositories
 * that share the transaction, pulls offset curve data, and commits. HasError is shared between the
 * checkout and the completion handler, which either closes the form or leaves the failure message
 * and the OK button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRANEREL.Application.Rest;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using log4net;
using GraphLabel = DRANEREL.Charting.Entity.GraphLabel;
using Offset = DRANEREL.Well.Entity.Offset;
using Operator = DRANEREL.Organization.Entity.Operator;
using Well = DRANEREL.Well.Entity.Well;
using DRANEREL.DataMapper.Well;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataMapper.Charting;

namespace LatNavNet {
    public class frmWellCheckout : FormBase {
        /// <summary>
        /// Used in every REST URL below; the assignment check uses PublicDef.gWellID instead.
        /// </summary>
        private readonly Guid _wellID;

        public frmWellCheckout(Guid wellID) {
            _wellID = wellID;
            InitializeComponent();
        }

        /// <summary>
        /// Opens the dialog at the position FormBase.GetLocationCenter returns.
        /// </summary>
        protected override Point? DefaultLocation {
            get { return GetLocationCenter(); }
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof (frmWellCheckout));

        /// <summary>
        /// Set by the checkout body and by the completion handler; only this class can write it.
        /// </summary>
        public bool HasError { get; private set; }

        /// <summary>
        /// Nothing is committed unless every download and save succeeds. Any exception leaves txn
        /// uncommitted, so disposing it rolls back the whole checkout.
        /// </summary>
        private async Task BeginWellCheckoutAsync()
        {
            // An unassigned well is reported with HasError and a message box but no exception, so
            // the worker still ends with e.Error null.
            if ((await frmWellCheckin.GetAssignedWellAsync(PublicDef.gWellID)) == null)
            {
                HasError = true;
                MessageBox.Show("Well is not assigned to you.  Please correct well assignment in WDMS.", "LatNav.Net",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Stopwatch sw = Stopwatch.StartNew();
            // The repository's session is cast to DranerelContext to open the transaction. Every
            // repository below is handed txn so all writes land in it.
            using (DranerelContext context = (DranerelContext)new DranerelRepository<Well>().CreateEntitySession())
            using (RestData wellLoader = new RestData(PublicDef.BasicAuthToken))
            using (DbContextTransaction txn = context.BeginTransaction())
            {
                try
                {
                    Application.DoEvents();
                    List<Offset> offsets = new List<Offset>();
                    List<Lateral> offsetLaterals = new List<Lateral>();
                    _backgroundProcess.ReportProgress(0, "Getting well data...");
                    var well = await wellLoader.GetEntityAsync<Well, DRANEREL.Rest.Model.Well.Well>("api/v1/wells/{0}", new WellMapper(), _wellID);
                    // The location is detached from the well and kept in wellLocations, so all
                    // locations are saved once through their own repository, de-duplicated by ID.
                    var wellLocations = new List<WellLocation>() { well.WellLocation };
                    well.WellLocation = null;
                    var lateral = await wellLoader.GetEntityAsync<Lateral, DRANEREL.Rest.Model.Well.Lateral>("api/v1/wells/{0}/lateral", new LateralMapper(), _wellID);
                    // laterals begins with the well's own lateral and then gains each offset's
                    // lateral, so the per-lateral loop covers both. offsetLaterals keeps only the
                    // offset ones for the curve download.
                    var laterals = new List<Lateral>() { lateral };
                    var wellOffsets = new List<WellOffset>();
                    using (RestData loader = new RestData(PublicDef.BasicAuthToken))
                        wellOffsets.AddRange(await loader.GetEntitiesAsync<WellOffset, DRANEREL.Rest.Model.Well.WellOffset>("api/v1/wells/{0}/welloffsets", new WellOffsetMapper(), _wellID));
                    using (RestData loader = new RestData(PublicDef.BasicAuthToken))
                    {
                        // Offsets and their laterals are fetched one at a time, in the order of
                        // the well-offset rows.
                        foreach (var offsetID in wellOffsets.Select(o => o.OffsetID))
                        {
                            offsets.Add(await loader.GetEntityAsync<Offset, DRANEREL.Rest.Model.Well.Offset>("api/v1/offsets/{0}", new OffsetMapper(), offsetID));
                            var offLat = await loader.GetEntityAsync<Lateral, DRANEREL.Rest.Model.Well.Lateral>("api/v1/offsets/{0}/lateral", new LateralMapper(), offsetID);
                            laterals.Add(offLat);
                            offsetLaterals.Add(offLat);
                        }
                    }
                    // Offset locations join the well's location, and each offset's reference is
                    // cleared just as the well's was.
                    wellLocations.AddRange(offsets.Select(o => o.WellLocation));
                    offsets.ForEach(o => o.WellLocation = null);
                    _backgroundProcess.ReportProgress(25, "Getting reports data...");
                    var reports = new List<Report>();
                    var tracks = new List<Track>();
                    var graphs = new List<Graph>();
                    var graphLabels = new List<GraphLabel>();
                    var graphLabelFormPens = new List<GraphLabelFormationPenetration>();
                    var colorUserSettings = new List<ColorUserSetting>();
                    var colorSegments = new List<ColorDynamicSegment>();
                    var lateralNotes = new List<LateralNote>();

                    var formations = new List<Formation>();
                    var formationPenetrations = new List<FormationPenetration>();

                    DirectionalDrillerContact ddc;
                    OperatorContact oc;
                    using (RestData loader = new RestData(PublicDef.BasicAuthToken))
                    {
                        ddc = await loader.GetAsync<DirectionalDrillerContact>("api/v1/wells/{0}/directionaldrillercontacts", _wellID);
                        oc = await loader.GetAsync<OperatorContact>("api/v1/wells/{0}/operatorcontacts", _wellID);
                    }

                    using (RestData loader = new RestData(PublicDef.BasicAuthToken)) {
                        // Every chart and formation list is collected for each lateral into shared
                        // lists, which are saved once after the loop.
                        foreach (var l in laterals) {
                            formations.AddRange(await loader.GetEntitiesAsync<Formation, DRANEREL.Rest.Model.Well.Formation>("api/v1/laterals/{0}/formations", new FormationMapper(), l.LateralID));
                            formationPenetrations.AddRange(await loader.GetEntitiesAsync<FormationPenetration, DRANEREL.Rest.Model.Well.FormationPenetration>("api/v1/laterals/{0}/formationpenetrations", new FormationPenetrationMapper(), l.LateralID));

                            reports.AddRange(await loader.GetEntitiesAsync<Report, DRANEREL.Rest.Model.Charting.Report>("api/v1/laterals/{0}/reports", new ReportMapper(), l.LateralID));
                            tracks.AddRange(await loader.GetEntitiesAsync<Track, DRANEREL.Rest.Model.Charting.Track>("api/v1/laterals/{0}/tracks", new TrackMapper(), l.LateralID));
                            graphs.AddRange(await loader.GetEntitiesAsync<Graph, DRANEREL.Rest.Model.Charting.Graph>("api/v1/laterals/{0}/graphs", new GraphMapper(), l.LateralID));
                            graphLabels.AddRange(await loader.GetEntitiesAsync<GraphLabel, DRANEREL.Rest.Model.Charting.GraphLabel>("api/v1/laterals/{0}/graphlabels", new GraphLabelMapper(), l.LateralID));
                            graphLabelFormPens.AddRange(await loader.GetEntitiesAsync<GraphLabelFormationPenetration, DRANEREL.Rest.Model.Charting.GraphLabelFormationPenetration>("api/v1/laterals/{0}/graphlabelformationpenetrations", new GraphLabelFormationPenetrationMapper(), l.LateralID));
                            colorUserSettings.AddRange(await loader.GetEntitiesAsync<ColorUserSetting, DRANEREL.Rest.Model.Charting.ColorUserSetting>("api/v1/laterals/{0}/colorusersettings", new ColorUserSettingMapper(), l.LateralID));
                            colorSegments.AddRange(await loader.GetEntitiesAsync<ColorDynamicSegment, DRANEREL.Rest.Model.Charting.ColorDynamicSegment>("api/v1/laterals/{0}/colordynamicsegments", new ColorDynamicSegmentMapper(), l.LateralID));
                            lateralNotes.AddRange(await loader.GetEntitiesAsync<LateralNote, DRANEREL.Rest.Model.Well.LateralNote>("api/v1/laterals/{0}/lateralnotes", new LateralNoteMapper(), l.LateralID));

                            // formations and formationPenetrations accumulate across laterals, so
                            // foundFormIds also covers earlier laterals. A penetration or
                            // stratigraphic datum pointing at a missing formation triggers a
                            // single fetch. Example: penetrations name F1 and F2, and only F1 came
                            // back, so F2 is fetched under this lateral's ID.
                            var foundFormIds = formations.Select(f => f.FormationID).ToList();
                            var extraFormIds = formationPenetrations.Where(fp => !foundFormIds.Contains(fp.FormationID)).Select(fp => fp.FormationID).ToList();
                            if (l.StratigraphicDatumID.HasValue)
                            {
                                if (!foundFormIds.Contains(l.StratigraphicDatumID.Value))
                                    extraFormIds.Add(l.StratigraphicDatumID.Value);
                            }

                            // extraFormIds is not de-duplicated, so a formation named by two
                            // penetrations is fetched twice. The DistinctBy on save keeps one
                            // copy.
                            foreach (var extraFormId in extraFormIds)
                                formations.Add(await loader.GetEntityAsync<Formation, DRANEREL.Rest.Model.Well.Formation>("api/v1/laterals/{0}/formations/{1}", new FormationMapper(), l.LateralID, extraFormId));
                        }
                    }

                    _backgroundProcess.ReportProgress(50, "Saving Well Data...");

                    // If either contact has an empty ContactID, the placeholder contact is saved
                    // along with any real contact. Operator and DirectionalDriller are saved
                    // either way.
                    if(ddc.ContactID == Guid.Empty || oc.ContactID == Guid.Empty) {
                        CreateDefaultContact(txn);
                        // Contacts with an empty ContactID are turned into null and filtered out,
                        // and the rest are de-duplicated by ID.
                        new DranerelRepository<Contact> {DbContextTransaction = txn}.InsertOrUpdateAll(new[] {ddc.ContactID == Guid.Empty ? null : ddc.Contact, oc.ContactID == Guid.Empty ? null : oc.Contact}.Where(c => c != null).DistinctBy(c => c.ContactID), c => c.ContactID);
                    }
                    else {
                        // When both link rows point at the same person, DistinctBy leaves one
                        // contact to save.
                        new DranerelRepository<Contact> {DbContextTransaction = txn}.InsertOrUpdateAll(new[] {ddc.Contact, oc.Contact}.DistinctBy(c => c.ContactID), c => c.ContactID);
                    }
                    new DranerelRepository<Operator> { DbContextTransaction = txn }.InsertOrUpdateAll(new[] { oc.Operator }, o => o.OperatorID);
                    new DranerelRepository<DirectionalDriller> { DbContextTransaction = txn }.InsertOrUpdateAll(new[] { ddc.DirectionalDriller }, d => d.DirectionalDrillerID);

                    //We need to clear these after saving out the contact first.
                    oc.Contact = null;
                    oc.Operator = null;
                    ddc.Contact = null;
                    ddc.DirectionalDriller = null;

                    // The link rows are saved only after the contact, operator and directional
                    // driller they reference. Their navigation properties were cleared just above,
                    // so only the link rows themselves are written here.
                    new DranerelRepository<OperatorContact> { DbContextTransaction = txn }.InsertOrUpdateAll(new[] { oc }, oc1 => oc1.OperatorContactID);
                    new DranerelRepository<DirectionalDrillerContact> { DbContextTransaction = txn }.InsertOrUpdateAll(new[] { ddc }, dc => dc.DirectionalDrillerContactID);
                    
                    // Save order runs from referenced rows to referencing ones: locations, well,
                    // offsets, formations, laterals, penetrations, well-offset links, notes, then
                    // reports, tracks and graphs.
                    var myWellLocations = wellLocations.DistinctBy(wl => wl.WellLocationID);
                    new DranerelRepository<WellLocation> { DbContextTransaction = txn }.InsertOrUpdateAll(myWellLocations, wl => wl.WellLocationID);
                    new DranerelRepository<Well> { DbContextTransaction = txn }.InsertOrUpdateAll(new[] { well }, w => w.WellID);
                    new DranerelRepository<Offset> { DbContextTransaction = txn }.InsertOrUpdateAll(offsets, o => o.OffsetID);
                    new DranerelRepository<Formation> { DbContextTransaction = txn }.InsertOrUpdateAll(formations.DistinctBy(f => f.FormationID), f => f.FormationID);
                    new DranerelRepository<Lateral> { DbContextTransaction = txn }.InsertOrUpdateAll(laterals, l => l.LateralID);
                    new DranerelRepository<FormationPenetration> { DbContextTransaction = txn }.InsertOrUpdateAll(formationPenetrations, fp => fp.FormationPenetrationID);
                    new DranerelRepository<WellOffset> { DbContextTransaction = txn }.InsertOrUpdateAll(wellOffsets, wo => wo.WellOffsetID);
                    new DranerelRepository<LateralNote> { DbContextTransaction = txn }.InsertOrUpdateAll(lateralNotes, ln => ln.LateralNoteID);
                    new DranerelRepository<Report> { DbContextTransaction = txn }.InsertOrUpdateAll(reports, r => r.ReportID);
                    new DranerelRepository<Track> { DbContextTransaction = txn }.InsertOrUpdateAll(tracks, t => t.TrackID);
                    new DranerelRepository<Graph> { DbContextTransaction = txn }.InsertOrUpdateAll(graphs, g => g.GraphID);

                    // foundFpIds is a deferred query over formationPenetrations and is
                    // re-enumerated on each Contains call.
                    var foundFpIds = formationPenetrations.Select(fp => fp.FormationPenetrationID);
                    var saveGraphLabelFormPens = graphLabelFormPens.Where(glfp => foundFpIds.Contains(glfp.FormationPenetrationID)).ToList();

                    // A graph label with even one link to a penetration that was not downloaded is
                    // skipped entirely. Example: L1 links FP1 (downloaded) and FP9 (not). L1 lands
                    // here, so L1 is not saved, and its FP1 link is dropped as well.
                    var dontSaveGraphLabelIds = graphLabelFormPens
                        .Where(glfp => !foundFpIds.Contains(glfp.FormationPenetrationID))
                        .Select(glfp => glfp.GraphLabelID)
                        .ToList();

                    var saveGraphLabels = graphLabels.Where(gl => !dontSaveGraphLabelIds.Contains(gl.GraphLabelID)).ToList();

                    new DranerelRepository<GraphLabel> { DbContextTransaction = txn }.InsertOrUpdateAll(saveGraphLabels, gl => gl.GraphLabelID);
                    new DranerelRepository<GraphLabelFormationPenetration> { DbContextTransaction = txn }.InsertOrUpdateAll(saveGraphLabelFormPens.Where(glfp => !dontSaveGraphLabelIds.Contains(glfp.GraphLabelID)).ToList(), glfp => glfp.GraphLabelFormPenID);
                    new DranerelRepository<ColorUserSetting> { DbContextTransaction = txn }.InsertOrUpdateAll(colorUserSettings, cus => cus.ColorUserSettingID);
                    new DranerelRepository<ColorDynamicSegment> { DbContextTransaction = txn }.InsertOrUpdateAll(colorSegments, cs => cs.ColorDynamicSegmentID);
                    
                    // Curve data goes through the same transaction, with the 55–100 progress range
                    // handed to the proxy so the bar keeps advancing.
                    _backgroundProcess.ReportProgress(55, "Getting offset curve data...");
                    await
                        DataProxy.Operations.GetOffsetDataAsync(offsetLaterals, txn, _backgroundProcess, 55, 100);

                    // Commit happens only after the curve data is saved. A failure there discards
                    // the whole checkout.
                    txn.Commit();
                    _backgroundProcess.ReportProgress(100, "Well Checkout Complete.");
                    sw.Stop();
                    Logger.Debug("Well Checkout time: " + sw.Elapsed.TotalSeconds);
                    HasError = false;
                } catch(Exception ex) {
                    HasError = true;
                    Logger.Error(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// OK stays disabled until the worker finishes, and the spinner shows while it runs.
        /// </summary>
        private void frmWellCheckout_Load(object sender, EventArgs e)
        {
            btnOK.Enabled = false;
            _backgroundProcess = new BackgroundWorker { WorkerReportsProgress = true };
            _backgroundProcess.RunWorkerCompleted += backgroundProcess_RunWorkerCompleted;
            _backgroundProcess.ProgressChanged += backgroundProcess_ProgressChanged;
            _backgroundProcess.DoWork += backgroundProcess_DoWork;
            pictureBox1.Visible = true;
            _backgroundProcess.RunWorkerAsync();
        }

        private void backgroundProcess_DoWork(object sender, DoWorkEventArgs e) 
        {
            // Wait blocks the worker thread until checkout ends. An exception reaches
            // RunWorkerCompleted wrapped in the AggregateException that Wait throws.
            BeginWellCheckoutAsync().Wait();
        }

        private void backgroundProcess_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar keeps its default Maximum of 100, and a larger value would throw, so the
            // percentage is clamped. Every ReportProgress call in this form passes a string as the
            // state.
            progressBar.Value = Math.Min(e.ProgressPercentage, 100);
            lblOutput.Text = e.UserState.ToString();
        }

        private void backgroundProcess_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pictureBox1.Visible = false;
            // Trace: an unassigned well gives HasError true but e.Error null, so the first branch
            // closes the form. A thrown error gives both true and non-null, so the else branch
            // shows its message and leaves the form open.
            HasError = HasError || e.Error != null;
            if (!HasError || e.Error == null)
            {
                progressBar.Value = 100;
                lblOutput.Text = "Well Checkout Complete";
                Close();
            }
            else
            {
                progressBar.Value = 0;
                lblOutput.Text = "Well Checkout Failed: " + e.Error.Message;
            }
            // Reached on both branches, so the user can close the form after a failure.
            btnOK.Enabled = true;
        }
        private void btnOK_Click(object sender, EventArgs e) { Close(); }

        /// <summary>
        /// Created in the Load handler; null until then.
        /// </summary>
        private BackgroundWorker _backgroundProcess = null;

        /// <summary>
        /// Returns the existing contact with the empty ID if one is found within txn. Otherwise it
        /// builds one with fixed placeholder text and ContactFlags 0 and saves it in the same
        /// transaction, so a rollback also removes it.
        /// </summary>
        public Contact CreateDefaultContact(DbContextTransaction txn = null) {
            var conRepo = new DranerelRepository<Contact>();
            var contact = conRepo.FindById(Guid.Empty, txn);
            if(contact != null) {
                return contact;
            }
            var myCon = new DranerelFactory<Contact>().Create();
            myCon.ContactID = Guid.Empty;
            myCon.FirstName = "Default";
            myCon.LastName = "Contact";
            myCon.StateProv = "00";
            myCon.Title = "Default";
            myCon.AddressLine1 = "Default";
            myCon.City = "Default";
            myCon.Company = "Default";
            myCon.DisplayName = "Blank";
            myCon.EmailAddress = "Blank";
            myCon.ContactFlags = 0;
            conRepo.Save(myCon, txn);
            return myCon;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region WindowsControlDesigner

        /// <summary>
        /// Designer layout: panel2 fills the form with the status label, the progress bar and the
        /// spinner image. panel1 is docked at the bottom with the OK button. The title bar has no
        /// control box.
        /// </summary>
        private void InitializeComponent() 
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWellCheckout));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblOutput = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 31);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(339, 23);
            this.progressBar.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(285, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.lblOutput.Location = new System.Drawing.Point(9, 9);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(103, 13);
            this.lblOutput.TabIndex = 2;
            this.lblOutput.Text = "Checking out Well...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(330, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(21, 20);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(363, 29);
            this.panel1.TabIndex = 4;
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
            this.panel2.TabIndex = 5;
            // 
            // frmWellCheckout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(363, 100);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWellCheckout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Well Checkout Process";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2010Blue;
            this.Load += new System.EventHandler(this.frmWellCheckout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;

        #endregion
    }
}
