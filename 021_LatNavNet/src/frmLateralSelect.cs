/*
 * Lists the laterals of one well in a grid and, when the form loads, opens a lateral and runs the
 * follow-up steps that the DataStatus flags call for. The constructor loads the laterals into a
 * list and a DataTable bound to the grid. The Load handler then calls OpenLateral, which switches
 * the global lateral and shows checkout, data-update, relog or offset forms whose Closed handlers
 * recalculate and persist data. OpenLateral and those handlers share HasError and Loaded: HasError
 * stops the remaining steps, and Loaded tells OpenLateral whether the memory manager still needs
 * initializing. Progress is reported from 45 to 70 along the way.
 */
using DRANEREL.Application.Charting;
using DRANEREL.Application.Progress;
using DRANEREL.Application.Reports;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using log4net;
using LatNavNet.Custom.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;

namespace LatNavNet
{
  public class frmLateralSelect : FormBase
  {
    /// <summary>
    /// Set by GetData when the well has no laterals, by the Load handler on an exception, and by
    /// the Closed handlers of child forms. It is public, so a caller can check it after
    /// construction or after the form closes.
    /// </summary>
    public bool HasError;
    private readonly IEntityRepository<DRANEREL.Well.Entity.Lateral> _lateralRepository = new DranerelRepository<DRANEREL.Well.Entity.Lateral>();
    private static readonly ILog Logger = LogManager.GetLogger(typeof (frmLateralSelect));
    private readonly Guid _wellID;
    /// <summary>
    /// Filled once by GetData and read after its session is disposed, so OpenLateral looks up the
    /// chosen lateral here rather than querying again.
    /// </summary>
    private IEnumerable<DRANEREL.Well.Entity.Lateral> _laterals;
    private readonly IProgressReporter _progress;
    /// <summary>
    /// Bit flags read by OpenLateral during Load, so they must be set before the form loads; they
    /// decide which follow-up forms are shown.
    /// </summary>
    public WellDataStatusFlag DataStatus;
    private IContainer components;
    private DataGridView dataGridView1;
    private DataGridViewTextBoxColumn colLatID;
    private DataGridViewTextBoxColumn colOperator;
    private DataGridViewTextBoxColumn colWellname;
    private DataGridViewTextBoxColumn colWellNumber;
    private DataGridViewTextBoxColumn colName;
    private DataGridViewButtonColumn colOpen;
    /// <summary>
    /// Stays UserClosing unless OpenLateral finds a non-empty lateral ID, when it becomes
    /// FormOwnerClosing before the form closes itself.
    /// </summary>
    public CloseReason WindowClosedReason = CloseReason.UserClosing;

    public frmLateralSelect(Guid wellID, IProgressReporter progress)
      : base(false)
    {
      this._wellID = wellID;
      this.InitializeComponent();
      this.Activate();
      // GetData runs in the constructor, before the Load handler is attached, so the grid is
      // filled and HasError may already be true before the form is shown.
      this.GetData();
      this.Load += new EventHandler(this.frmLateralSelect_Load);
      this._progress = progress;
    }

    private void UpdateProgress(int progress)
    {
      this._progress?.ReportProgress(progress);
    }

    /// <summary>
    /// Any exception from OpenLateral or the forms it opens is logged, reported, and the well UI is
    /// closed, with HasError set for the caller.
    /// </summary>
    private void frmLateralSelect_Load(object sender, EventArgs e)
    {
      try
      {
        this.OpenLateral();
      }
      catch (Exception ex)
      {
        frmLateralSelect.Logger.Error((object) ex);
        MessageBox.Show("An error occurred opening the well database.  Please delete the well and checkout again or contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        modMain.FrmMainForm.CloseWellUi();
        this.HasError = true;
      }
    }

    private void GetData()
    {
      try
      {
        this.dataGridView1.AutoGenerateColumns = false;
        using (IEntitySession entitySession = this._lateralRepository.CreateEntitySession(false, true, (DbContextTransaction) null))
        {
          // The Include pulls in Well, OperatorContact and Operator with each lateral, and ToList
          // runs the query while the session is open; the loop below and OpenLateral read these
          // navigation properties after the session is disposed.
          this._laterals = this._lateralRepository.QueryAll(entitySession).Where<DRANEREL.Well.Entity.Lateral>((System.Linq.Expressions.Expression<Func<DRANEREL.Well.Entity.Lateral, bool>>) (l => l.WellID == this._wellID)).Include<DRANEREL.Well.Entity.Lateral, DRANEREL.Organization.Entity.Operator>((System.Linq.Expressions.Expression<Func<DRANEREL.Well.Entity.Lateral, DRANEREL.Organization.Entity.Operator>>) (l => l.Well.OperatorContact.Operator)).ToList<DRANEREL.Well.Entity.Lateral>();
          if (!this._laterals.Any<DRANEREL.Well.Entity.Lateral>())
          {
            this.HasError = true;
            MessageBox.Show("There was an error during well checkout.\n\nIf the problem persists, please contact support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          else
          {
            // Column names here must match the DataPropertyName of the grid columns set in
            // InitializeComponent; LateralID lands in the hidden first grid column.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("LateralID");
            dataTable.Columns.Add("Operator");
            dataTable.Columns.Add("WellName");
            dataTable.Columns.Add("WellNumber");
            dataTable.Columns.Add("LateralName");
            foreach (DRANEREL.Well.Entity.Lateral lateral in this._laterals)
            {
              DataRow row = dataTable.NewRow();
              row["LateralID"] = (object) lateral.LateralID;
              row["Operator"] = (object) lateral.Well.OperatorContact.Operator.Name;
              row["WellName"] = (object) lateral.Well.Name;
              row["WellNumber"] = (object) lateral.Well.Number;
              row["LateralName"] = (object) lateral.Name;
              dataTable.Rows.Add(row);
            }
            this.dataGridView1.DataSource = (object) dataTable;
            this.dataGridView1.Refresh();
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK);
      }
    }

    private void OpenLateral()
    {
      // Reads the ID from the hidden LateralID column of the first grid row, not from the row the
      // user selected.
      Guid validatedLateralId = new Guid(this.dataGridView1[0, 0].Value.ToString());
      if (validatedLateralId == Guid.Empty)
      {
        MessageBox.Show("No Lateral Selected. Please select the lateral you wish to open.", "Lateral Open", MessageBoxButtons.OK);
      }
      else
      {
        this.UpdateProgress(45);
        // Must be computed before gLateralNumber is overwritten below; it later decides between
        // refreshing the charts and showing a default layout.
        bool lateralChanged = PublicDef.gLateralNumber != validatedLateralId;
        if (lateralChanged)
          modMain.FrmMainForm.CloseLateral();
        this.WindowClosedReason = CloseReason.FormOwnerClosing;
        PublicDef.gLateralNumber = validatedLateralId;
        MainSupport.ProcessClientCommands(this._wellID);
        this.UpdateProgress(50);
        // One memory manager is created on first use and reused for later laterals.
        if (modMain.MemoryManager == null)
        {
          frmLateralSelect.Logger.DebugFormat("Creating memory manager for lateral {0}.", (object) validatedLateralId);
          modMain.MemoryManager = new MemoryManager();
        }
        DRANEREL.Well.Entity.Lateral lateral = this._laterals.First<DRANEREL.Well.Entity.Lateral>((Func<DRANEREL.Well.Entity.Lateral, bool>) (l => l.LateralID == validatedLateralId));
        Guid[] lateralIds = new Guid[1]{ validatedLateralId };
        // WellID is nullable; gWellID keeps its previous value when the lateral has none.
        if (lateral.WellID.HasValue)
          PublicDef.gWellID = lateral.WellID.Value;
        modMain.FrmMainForm.Text = PublicDef.CAPTIONSTR + " - " + lateral.Well.QualifiedName + " - " + lateral.Name;
        // NewWell or Archived takes only the checkout path; for example NewWell together with
        // NewSurveyData still shows only the checkout form, whose Closed handler handles the new
        // well.
        if ((this.DataStatus & WellDataStatusFlag.NewWell) == WellDataStatusFlag.NewWell || (this.DataStatus & WellDataStatusFlag.Archived) == WellDataStatusFlag.Archived)
        {
          frmLateralCheckout frmLateralCheckout = new frmLateralCheckout(lateralIds);
          frmLateralCheckout.Closed += new EventHandler(this.latCheckoutForm_Close);
          modMain.FrmMainForm.ShowForm(frmLateralCheckout, true);
        }
        else
        {
          // Data-update, relog and new-offset steps run in this order and can all run in one pass;
          // the data update is skipped when a client-side import is present.
          if (((this.DataStatus & WellDataStatusFlag.NewSurveyData) == WellDataStatusFlag.NewSurveyData || (this.DataStatus & WellDataStatusFlag.NewPlan) == WellDataStatusFlag.NewPlan || (this.DataStatus & WellDataStatusFlag.NewCorrelationData) == WellDataStatusFlag.NewCorrelationData) && !PublicDef.DataState.HasClientSideDataImport)
          {
            if (!modMain.MemoryManager.IsInit)
              modMain.MemoryManager.Initialize(PublicDef.gLateralNumber);
            frmLateralUpdateData lateralUpdateData = new frmLateralUpdateData(lateralIds, this.DataStatus);
            lateralUpdateData.Closed += new EventHandler(this._lateralUpdate_Closed);
            modMain.FrmMainForm.ShowForm(lateralUpdateData, true);
          }
          // A Closed handler that has already run may have set HasError; if so the form closes and
          // the later steps are skipped.
          if (this.HasError)
          {
            this.Close();
            return;
          }
          if ((this.DataStatus & WellDataStatusFlag.Relogged) == WellDataStatusFlag.Relogged)
          {
            if (!modMain.MemoryManager.IsInit)
              modMain.MemoryManager.Initialize(PublicDef.gLateralNumber);
            frmLateralRelog frmLateralRelog = new frmLateralRelog(lateralIds);
            frmLateralRelog.Closed += new EventHandler(this._lateralRelog_Closed);
            modMain.FrmMainForm.ShowForm(frmLateralRelog, true);
          }
          if (this.HasError)
          {
            this.Close();
            return;
          }
          if ((this.DataStatus & WellDataStatusFlag.NewOffset) == WellDataStatusFlag.NewOffset)
          {
            try
            {
              if (!modMain.MemoryManager.IsInit)
                modMain.MemoryManager.Initialize(PublicDef.gLateralNumber);
              frmOffsetCheckout frmOffsetCheckout = new frmOffsetCheckout(this._wellID);
              frmOffsetCheckout.Closed += new EventHandler(this._frmOffsetCheckout_Closed);
              modMain.FrmMainForm.ShowForm(frmOffsetCheckout, true);
            }
            catch (Exception ex)
            {
              frmLateralSelect.Logger.Error((object) ex);
            }
          }
        }
        // The form closes here on every path, but the work below still runs unless a handler
        // reported an error.
        this.Close();
        if (this.HasError)
          return;
        this.UpdateProgress(55);
        // Loaded is true only if a Closed handler already initialized or persisted the memory
        // manager; otherwise it is initialized here for the new lateral.
        if (!this.Loaded)
          modMain.MemoryManager.Initialize(PublicDef.gLateralNumber);
        modMain.FrmMainForm.SetWellUnits();
        this.UpdateProgress(65);
        // Same lateral as before: refresh the existing charts. New lateral: try the default
        // arrangement and fall back to showing reports when that returns false.
        if (!lateralChanged)
          modMain.FrmMainForm.CallUpdateCharts(true);
        else if (!modMain.FrmMainForm.ShowDefaultArrangement())
          modMain.FrmMainForm.ShowReports(true);
        this.UpdateProgress(70);
      }
    }

    /// <summary>
    /// Set true by the Closed handlers once they have prepared the memory manager.
    /// </summary>
    private bool Loaded { get; set; }

    private void _lateralRelog_Closed(object sender, EventArgs e)
    {
      modMain.FrmMainForm.SetWellUnits();
      this.Loaded = true;
    }

    /// <summary>
    /// Corrects formation IDs first; if the memory manager cannot be locked the handler returns
    /// early, leaving Loaded false so OpenLateral initializes it instead.
    /// </summary>
    private void _frmOffsetCheckout_Closed(object sender, EventArgs e)
    {
      frmOffsetCheckout frmOffsetCheckout = sender as frmOffsetCheckout;
      if (frmOffsetCheckout == null)
        return;
      DbTools.CorrectFormationIds(this._wellID);
      if (!this.CanLockMemoryManager())
        return;
      if (frmOffsetCheckout.Offsets != null)
      {
        ReportEditService reportEditService = new ReportEditService();
        List<Track> gammaTracks = reportEditService.GetTracks(PublicDef.gLateralNumber, new Guid[1]{ XAxis.XAxisTspID }, TrackDefinition.GammaTrackDefIds).ToList<Track>();
        DranerelRepository<Graph> graphRepository = new DranerelRepository<Graph>();
        // Each offset gets its data initialized and a graph on every gamma track that does not
        // already have one naming the offset in Extensions. For example, two offsets and three
        // gamma tracks give up to six graph writes, and rerunning adds none for pairs already
        // present.
        foreach (var offset in frmOffsetCheckout.Offsets.Select(o => new
        {
          OffsetID = o.OffsetID,
          OperatorName = o.OperatorName,
          Name = o.Name,
          Number = o.Number
        }))
        {
          Guid offsetId = offset.OffsetID;
          DbTools.InitializeOffsetData(offsetId);
          foreach (Track gammaTrack in gammaTracks)
          {
            if ((object) graphRepository.FindByPredicate((System.Linq.Expressions.Expression<Func<Graph, bool>>) (g => g.Extensions.Contains(offsetId.ToString()) && g.TrackID == gammaTrack.TrackID), (DbContextTransaction) null) == null)
            {
              // Only adds a graph when the report service lists this offset as available for the
              // track's effective X and Y axes.
              GraphOption graphOption = reportEditService.GetAvailableOffsets(PublicDef.gLateralNumber, gammaTrack.EffectiveXAxisID, gammaTrack.EffectiveYAxisID).FirstOrDefault<GraphOption>((Func<GraphOption, bool>) (o => o.Offset?.OffsetID == offset.OffsetID));
              if (graphOption != null)
                reportEditService.WriteToGraphs(gammaTrack, (IEnumerable<GraphOption>) new GraphOption[1]
                {
                  graphOption
                });
            }
          }
        }
      }
      // Report objects are reinitialized and persisted even when Offsets is null.
      modMain.MemoryManager.InitReportObjects(new Guid[0]);
      modMain.MemoryManager.Persist(this, true);
      this.Loaded = true;
    }

    private void latCheckoutForm_Close(object sender, EventArgs e)
    {
      // A sender that is not a frmLateralCheckout counts as an error, as does IsError being true.
      this.HasError = (sender as frmLateralCheckout)?.IsError ?? true;
      if (this.HasError)
        return;
      DbTools.CorrectFormationIds(this._wellID);
      if (!this.Loaded)
        modMain.MemoryManager.Initialize(PublicDef.gLateralNumber);
      this.Loaded = true;
      modMain.FrmMainForm.OpenLateral();
      DataStateService dataStateService = new DataStateService();
      if ((this.DataStatus & WellDataStatusFlag.NewWell) == WellDataStatusFlag.NewWell)
      {
        if (!this.CanLockMemoryManager())
          return;
        IEnumerable<DRANEREL.Well.Entity.Curve> calculatedCurves = new DranerelRepository<DRANEREL.Well.Entity.Curve>().FindAllByPredicate((System.Linq.Expressions.Expression<Func<DRANEREL.Well.Entity.Curve, bool>>) (c => c.IsCalculated && c.LateralID == PublicDef.gLateralNumber), (DbContextTransaction) null);
        DbTools.RecalculateData(true);
        // With no calculated curves for the lateral, a default zero dip segment is written from
        // the minimum MD over at most 300 depth units. For example, MinimumMD 1000 and MaximumMD
        // 5000 give 1000 to 1300; with MaximumMD 1150 the end is capped at 1150.
        if (!calculatedCurves.Any<DRANEREL.Well.Entity.Curve>())
        {
          clsDataState clsDataState = new clsDataState();
          double minimumMd = clsDataState.MinimumMD;
          double endMd = Math.Min(minimumMd + 300.0, clsDataState.MaximumMD);
          double dip = 0.0;
          CalcEngine.CalculateDipSegment(minimumMd, endMd, dip);
          PublicDef.goLastDip.StartMD = minimumMd;
          PublicDef.goLastDip.EndMD = endMd;
          PublicDef.goLastDip.Dip = dip;
        }
        modMain.MemoryManager.Persist(this, true);
        // Only a lateral without reports is asked for templates; the dialog cannot be cancelled,
        // and report creation waits for the pending persist to finish.
        if (!new DranerelRepository<DRANEREL.Charting.Entity.Report>().FindAllByPredicate((System.Linq.Expressions.Expression<Func<DRANEREL.Charting.Entity.Report, bool>>) (r => r.LateralID == PublicDef.gLateralNumber), (DbContextTransaction) null).Any<DRANEREL.Charting.Entity.Report>())
        {
          FormReportTemplateSelect templateSelect = new FormReportTemplateSelect()
          {
            CanCancel = false
          };
          templateSelect.ShowDialog();
          modMain.MemoryManager.WaitForPersist();
          new ReportCreator(PublicDef.gWellID, PublicDef.gLateralNumber, null).CreateReports(templateSelect.Templates);
        }
        modMain.MemoryManager.InitReportObjects(new Guid[0]);
        dataStateService.SetAllDepths(PublicDef.DataState);
        dataStateService.SetOffsetNeedsSave(PublicDef.DataState, true);
      }
      else
      {
        // Non-new wells, here the archived path, recompute variance against the well's primary
        // offset, reset depths to the maximum MD and recalculate gamma readings.
        DbTools.GetVariance(new DranerelRepository<DRANEREL.Well.Entity.WellOffset>().FindByPredicate((System.Linq.Expressions.Expression<Func<DRANEREL.Well.Entity.WellOffset, bool>>) (wo => wo.WellID == this._wellID && wo.IsPrimary), (DbContextTransaction) null).OffsetID, PublicDef.gLateralNumber);
        dataStateService.SetOffsetNeedsSave(PublicDef.DataState, false);
        clsDataState clsDataState = new clsDataState();
        dataStateService.ResetDepths(PublicDef.DataState, clsDataState.MaximumMD);
        frmMain.CalculateGammaReadings(this);
      }
      MainSupport.ProcessClientCommands(this._wellID);
    }

    private void _lateralUpdate_Closed(object sender, EventArgs e)
    {
      frmLateralUpdateData frmLateralUpdateData = sender as frmLateralUpdateData;
      // A null sender sets HasError and returns, so OpenLateral stops before the relog and offset
      // steps.
      this.HasError = frmLateralUpdateData?.IsError ?? true;
      if (frmLateralUpdateData == null || this.HasError)
        return;
      frmLateralUpdateData.Close();
      if (!this.CanLockMemoryManager())
        return;
      modMain.FrmMainForm.SetWellUnits();
      // Gamma data is recalculated before user curves, and both are persisted before Loaded is
      // set.
      CalcEngine.CalcGammaData();
      CalcEngine.CalcUserCurves();
      modMain.MemoryManager.Persist(this, true);
      this.Loaded = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Columns bind to the DataTable built in GetData through DataPropertyName; the Open button
    /// column shows the fixed text "Open" because UseColumnTextForButtonValue is set.
    /// </summary>
    private void InitializeComponent()
    {
      this.dataGridView1 = new DataGridView();
      this.colLatID = new DataGridViewTextBoxColumn();
      this.colOperator = new DataGridViewTextBoxColumn();
      this.colWellname = new DataGridViewTextBoxColumn();
      this.colWellNumber = new DataGridViewTextBoxColumn();
      this.colName = new DataGridViewTextBoxColumn();
      this.colOpen = new DataGridViewButtonColumn();
      ((ISupportInitialize) this.dataGridView1).BeginInit();
      this.SuspendLayout();
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridView1.Columns.AddRange(this.colLatID, this.colOperator, this.colWellname, this.colWellNumber, this.colName, (DataGridViewColumn) this.colOpen);
      this.dataGridView1.Location = new System.Drawing.Point(12, 3);
      this.dataGridView1.Name = "dataGridView1";
      this.dataGridView1.Size = new System.Drawing.Size(444, 150);
      this.dataGridView1.TabIndex = 2;
      this.colLatID.DataPropertyName = "LateralID";
      this.colLatID.HeaderText = "LateralID";
      this.colLatID.Name = "colLatID";
      this.colLatID.Visible = false;
      this.colOperator.DataPropertyName = "Operator";
      this.colOperator.HeaderText = "Operator";
      this.colOperator.Name = "colOperator";
      this.colOperator.ReadOnly = true;
      this.colWellname.DataPropertyName = "WellName";
      this.colWellname.HeaderText = "Well Name";
      this.colWellname.Name = "colWellname";
      this.colWellname.ReadOnly = true;
      this.colWellNumber.DataPropertyName = "WellNumber";
      this.colWellNumber.HeaderText = "Well Number";
      this.colWellNumber.Name = "colWellNumber";
      this.colWellNumber.ReadOnly = true;
      this.colWellNumber.Visible = false;
      this.colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.colName.DataPropertyName = "LateralName";
      this.colName.HeaderText = "Lateral Name";
      this.colName.Name = "colName";
      this.colName.ReadOnly = true;
      this.colOpen.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      this.colOpen.DataPropertyName = "OpenLateral";
      this.colOpen.HeaderText = "Open Lateral";
      this.colOpen.Name = "colOpen";
      this.colOpen.Resizable = DataGridViewTriState.True;
      this.colOpen.Text = "Open";
      this.colOpen.UseColumnTextForButtonValue = true;
      this.colOpen.Width = 74;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoSize = true;
      this.BackgroundColor = System.Drawing.Color.Gray;
      this.ClientSize = new System.Drawing.Size(470, 165);
      this.Controls.Add((Control) this.dataGridView1);
      this.Name = nameof (frmLateralSelect);
      this.Text = "Select Lateral";
      this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Office2007Blue;
      ((ISupportInitialize) this.dataGridView1).EndInit();
      this.ResumeLayout(false);
    }
  }
}
