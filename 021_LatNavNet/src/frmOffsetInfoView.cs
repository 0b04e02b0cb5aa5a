/*
 * Shows the offsets linked to the current well (PublicDef.gWellID) in a read-only grid and runs
 * actions on the selected offset row. Load builds a DataTable through DsOffsets and binds it to
 * the grid, then disables the row actions until a grid click or selection change enables them.
 * Each action reads the hidden OffsetID column of the current row as a Guid. Some actions open
 * other views. Set Primary Offset changes the primary offset in the memory manager, carries the
 * variance over, rebuilds formation labels around a recalculation, and persists the result.
 * Re-Zero reinitializes the offset's data, persists it and redraws the charts.
 */
using DRANEREL.Application.Logging;
using DRANEREL.Infrastructure.Double;
using LatNavNet.Custom.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LatNavNet
{

    internal class frmOffsetInfoView : FormBase
    {
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public Button cmdFindTSP;
        public Button cmdVOF;
        public Button cmdVOR;
        public C1.Win.C1TrueDBGrid.C1TrueDBGrid dtgOffsetInfo;
        public Button cmdClose;
        private Button btnSetPrimaryOffset;
        public Button btnReZero;
        private Panel panel1;
        private Panel panel2;

        /// <summary>
        /// Used only by btnSetPrimaryOffset_Click, to test the stored variance and the derived
        /// variance for zero.
        /// </summary>
        private readonly DoubleUtility _doubleUtility = new DoubleUtility();

        public frmOffsetInfoView()
        {
            InitializeComponent();
        }

        private void ReleaseResources(object eventSender, EventArgs eventArgs)
        {
            Dispose(true);
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // The components container owns the ToolTip, so it is disposed only on an explicit
            // Dispose(true) and never from a finalizer.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Each button's Enter handler repaints the whole form when the button gains focus.
        /// </summary>
        private void cmdClose_Enter(object eventSender, EventArgs eventArgs)
        {
            Refresh();
        }

        /// <summary>
        /// The base class's GetLocationCenter supplies the position used as this form's default
        /// location.
        /// </summary>
        protected override Point? DefaultLocation
        {
            get { return GetLocationCenter(); }
        }

        private void cmdFindTSP_Click(object eventSender, EventArgs eventArgs)
        {
            // OffsetID is hidden but still bound, so the current row's value can be read; the Guid
            // constructor throws if the cell text is not a Guid.
            var selectedOffsetID = new Guid(dtgOffsetInfo.Columns["OffsetID"].Value.ToString());
            var frmTSP = new frmTSPFind(selectedOffsetID);
            // After the find-TSP view returns, the grid is refreshed so it repaints.
            modMain.FrmMainForm.ShowForm(frmTSP, true);
            dtgOffsetInfo.Refresh();
        }

        private void cmdFindTSP_Enter(object eventSender, EventArgs eventArgs)
        {
            Refresh();
        }

        private void cmdVOF_Click(object eventSender, EventArgs eventArgs)
        {
            var selectedOffsetID = new Guid(dtgOffsetInfo.Columns["OffsetID"].Value.ToString());
            // A short session loads the offset with its laterals, their formation penetrations and
            // each formation in one query, so the check below has the data it needs.
            var offsetRepository = new DRANEREL.DataAccess.Base.DranerelRepository<DRANEREL.Well.Entity.Offset>();

            using (var session = offsetRepository.CreateEntitySession(false))
            {
                var offset = offsetRepository.QueryAll(session)
                    .Where(o => o.OffsetID == selectedOffsetID)
                    .Include(o => o.Laterals.Select(l => l.FormationPenetrations.Select(fp => fp.Formation)))
                    .First();

                // Only the first lateral is checked. When it has no penetrations, a message is
                // shown and the formations view is not opened; First throws if no offset matches
                // the ID.
                if (offset.Laterals.First().FormationPenetrations.Any() == false)
                {
                    MessageBox.Show("There are no offset formations for this offset.", "View Offset Formations",
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    dtgOffsetInfo.Refresh();
                    return;
                }
                else
                {
                    var offsetFormationsView = new frmOffsetFormsView(selectedOffsetID);
                    modMain.FrmMainForm.ShowForm(offsetFormationsView, true);
                    dtgOffsetInfo.Refresh();
                }
            }
        }

        private void cmdVOF_Enter(object eventSender, EventArgs eventArgs)
        {
            Refresh();
        }

        private void cmdVOR_Click(object eventSender, EventArgs eventArgs)
        {
            var selectedOffsetID = new Guid(dtgOffsetInfo.Columns["OffsetID"].Value.ToString());
            var frmOffsetReadings = new frmOffsetReadingsView(selectedOffsetID);
            modMain.FrmMainForm.ShowForm(frmOffsetReadings, true);
            dtgOffsetInfo.Refresh();
        }

        private void cmdVOR_Enter(object eventSender, EventArgs eventArgs)
        {
            Refresh();
        }

        private void dtgOffsetInfo_Error(object eventSender, C1.Win.C1TrueDBGrid.ErrorEventArgs eventArgs)
        {
            // Continue = true lets the grid carry on after the error, and the exception text is
            // then shown to the user.
            eventArgs.Continue = true;
            MessageBox.Show(eventArgs.Exception.Message, Application.ProductName, MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
        }

        private void dtgOffsetInfo_HeadClick(object eventSender, C1.Win.C1TrueDBGrid.ColEventArgs eventArgs)
        {
            // Clicking a header shows help text chosen by the column's DataField. Fields with no
            // case, such as OffsetID or Offset Note, show nothing.
            switch (dtgOffsetInfo.Columns[eventArgs.ColIndex].DataField)
            {
                case "Operator Name":
                    MessageBox.Show("Operator Name - Name of operator for the well being used as an offset.",
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case "Well Name":
                    MessageBox.Show("Well Name - Well name for well being used as an offset.", Application.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case "Well Number":
                    MessageBox.Show("Well Number - Well number for well being used as an offset.",
                                    Application.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case "Lateral Name":
                    MessageBox.Show(
                                    "Lateral Name - If this offset is an interpreted lateral, then this is its lateral name.",
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case "Offset Type":
                    MessageBox.Show(
                                    "Offset Type - Indicates whether the offset is a vertical well or an interpreted lateral.\nV - Vertical well\nL - Interpreted lateral",
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case "Data Present":
                    MessageBox.Show(
                                    "Data Present - Indicates whether or not gamma readings exist in the database for this offset well.\n 0 - No data present\n 1 - Data present",
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                case "Serving Lateral":
                    MessageBox.Show("Serving Lateral - Depicts the name of the lateral this offset is serving.",
                                    Application.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
            }
            // Clears the column selection that the header click made, so no column stays selected.
            dtgOffsetInfo.SelectedCols.Clear();
        }

        private void cmdClose_Click(object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        private void dtgOffsetInfo_SelChange(object eventSender, C1.Win.C1TrueDBGrid.CancelEventArgs eventArgs)
        {
            // With dtgOffsetInfo_Click, this is what enables the row actions again after Load
            // disables them.
            cmdVOF.Enabled = true;
            cmdVOR.Enabled = true;
            cmdFindTSP.Enabled = true;
            btnSetPrimaryOffset.Enabled = true;
            btnReZero.Enabled = true;
        }

        /// <summary>
        /// Column order matters, because Load hides display columns 0 and 1 (OffsetID, WellID) and
        /// sets widths by index. The well must exist, because First throws otherwise.
        /// </summary>
        private static DataTable DsOffsets()
        {
            var wellRepository = new DRANEREL.DataAccess.Base.DranerelRepository<DRANEREL.Well.Entity.Well>();

            using (var session = wellRepository.CreateEntitySession(false))
            {
                var well = wellRepository.QueryAll(session)
                    .Where(w => w.WellID == PublicDef.gWellID)
                    .Include(w => w.Laterals)
                    .Include(w => w.WellOffsets.Select(wo => wo.Offset.Laterals))
                    .First();
                var dtOffsetView = new DataTable("OffsetView");
                dtOffsetView.Columns.Add("OffsetID", typeof(Guid));
                dtOffsetView.Columns.Add("WellID", typeof(Guid));
                dtOffsetView.Columns.Add("Operator Name", typeof(string));
                dtOffsetView.Columns.Add("Well Name", typeof(string));
                dtOffsetView.Columns.Add("Well Number", typeof(string));
                dtOffsetView.Columns.Add("Lateral Name", typeof(string));
                dtOffsetView.Columns.Add("Offset Type", typeof(string));
                dtOffsetView.Columns.Add("Is Primary Offset", typeof(bool));
                dtOffsetView.Columns.Add("Data Present", typeof(string));
                dtOffsetView.Columns.Add("Offset Note", typeof(string));

                // A well with no offsets gets the table with all columns and no rows, so the grid
                // still binds and shows its headers.
                if (well.WellOffsets.Any() == false)
                {
                    return dtOffsetView;
                }
                // Pairs each offset with the IsPrimary flag, which is stored on the well-offset
                // link rather than on the offset.
                var wellOffsets = well.WellOffsets.Select(wo => new { Offset = wo.Offset, IsPrimary = wo.IsPrimary });
                foreach (var o in wellOffsets)
                {
                    var row = dtOffsetView.NewRow();
                    row["Is Primary Offset"] = o.IsPrimary;
                    row["OffsetID"] = o.Offset.OffsetID;
                    row["WellID"] = well.WellID;
                    row["Well Name"] = o.Offset.Name;
                    row["Well Number"] = o.Offset.Number;

                    // Operator Name is left as DBNull when the name is blank or whitespace only.
                    if (String.IsNullOrEmpty(o.Offset.OperatorName.Trim()) == false)
                    {
                        row["Operator Name"] = o.Offset.OperatorName;
                    }

                    // Lateral Name comes from the offset's first lateral, which is included by the
                    // query above.
                    row["Lateral Name"] = o.Offset.Laterals.First().Name;
                    row["Offset Type"] = o.Offset.OffsetType;
                    row["Data Present"] = o.Offset.DataPresentFlag;
                    row["Offset Note"] = o.Offset.Note;
                    dtOffsetView.Rows.Add(row);
                }

                return dtOffsetView;
            }
        }

        private void frmOffsetInfoView_Load(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // The table is bound before the Splits[0] settings because the display columns
                // come from the bound table.
                dtgOffsetInfo.DataSource = DsOffsets();
                dtgOffsetInfo.RowDivider.Style = C1.Win.C1TrueDBGrid.LineStyleEnum.Double;
                dtgOffsetInfo.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.NoMarquee;
                dtgOffsetInfo.ColumnHeaders = true;
                dtgOffsetInfo.RecordSelectors = false;
                dtgOffsetInfo.AllowArrows = true;
                dtgOffsetInfo.AllowUpdate = false;
                dtgOffsetInfo.AllowAddNew = false;
                dtgOffsetInfo.AllowDelete = false;
                dtgOffsetInfo.Refresh();

                dtgOffsetInfo.Splits[0].DisplayColumns[0].Visible = false;
                dtgOffsetInfo.Splits[0].DisplayColumns[1].Visible = false;
                dtgOffsetInfo.Splits[0].DisplayColumns[0].Width = 133;
                dtgOffsetInfo.Splits[0].DisplayColumns[1].Width = 133;
                dtgOffsetInfo.Splits[0].DisplayColumns[2].Width = 83;
                dtgOffsetInfo.Splits[0].DisplayColumns[3].Width = 107;
                dtgOffsetInfo.Splits[0].DisplayColumns[4].Width = 80;
                dtgOffsetInfo.Splits[0].DisplayColumns[5].Width = 83;
                dtgOffsetInfo.Splits[0].DisplayColumns[6].Width = 107;
                dtgOffsetInfo.Splits[0].DisplayColumns[7].Width = 107;

                // The heading font is the caption font made bold.
                var grdHdrFont = new Font(dtgOffsetInfo.Splits[0].CaptionStyle.Font, FontStyle.Bold);

                dtgOffsetInfo.Splits[0].HeadingStyle.Font = grdHdrFont;

                dtgOffsetInfo.AllowSort = false;
                dtgOffsetInfo.AllowColMove = false;

                cmdClose.Enabled = true;
                // Close is also the CancelButton set in InitializeComponent, so both Enter and
                // Escape close the form.
                AcceptButton = cmdClose;
                UpdateDefaultButton();

                // The row-action handlers read the current row, so they stay disabled until the
                // user clicks or selects a row.
                cmdVOF.Enabled = false;
                cmdVOR.Enabled = false;
                cmdFindTSP.Enabled = false;
                btnSetPrimaryOffset.Enabled = false;
                btnReZero.Enabled = false;
            }
            catch (Exception Excep)
            {
                // Any failure while binding or styling is only reported, and the form stays open
                // in whatever state it reached.
                MessageBox.Show(Excep.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void dtgOffsetInfo_Click(object sender, EventArgs e)
        {
            // The first click switches the marquee to row highlighting with a black back color and
            // enables the actions.
            dtgOffsetInfo.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.HighlightRowRaiseCell;
            dtgOffsetInfo.HighLightRowStyle.BackColor = System.Drawing.Color.Black;
            cmdVOF.Enabled = true;
            cmdVOR.Enabled = true;
            cmdFindTSP.Enabled = true;
            btnSetPrimaryOffset.Enabled = true;
            btnReZero.Enabled = true;
        }

        private void btnSetPrimaryOffset_Click(object sender, EventArgs e)
        {
            // Nothing changes unless CanLockMemoryManager returns true.
            if (!CanLockMemoryManager())
            {
                return;
            }
            var selectedOffsetID = new Guid(dtgOffsetInfo.Columns["OffsetID"].Value.ToString());
            var selectedOffset = modMain.MemoryManager.OffsetsManager[selectedOffsetID];
            // The old primary is captured before SetPrimary, because its variance and formation
            // tops are used later.
            var oldPrimaryOffset = modMain.MemoryManager.OffsetsManager.Primary;
            modMain.MemoryManager.OffsetsManager.SetPrimary(selectedOffset.OffsetID);
            // ClearFields and rebinding regenerate the columns, so OffsetID and WellID must be
            // hidden again, this time by name.
            dtgOffsetInfo.ClearFields();
            dtgOffsetInfo.DataSource = DsOffsets();
            dtgOffsetInfo.Splits[0].DisplayColumns["OffsetID"].Visible = false;
            dtgOffsetInfo.Splits[0].DisplayColumns["WellID"].Visible = false;

            var lateralVariance = DbTools.GetVariance(selectedOffset.OffsetID, PublicDef.gLateralNumber);

            // The variance is carried over only when none is stored yet for the new primary on
            // this lateral. A derived variance of zero is not written.
            if (_doubleUtility.IsZero(lateralVariance))
            {
                var variance = FindVariance(oldPrimaryOffset.Offset, selectedOffset.Offset);
                if (_doubleUtility.IsZero(variance) == false)
                {
                    DbTools.SetVariance(selectedOffset.OffsetID, PublicDef.gLateralNumber, variance);
                }
            }

            // Formation labels for this lateral are captured per track, deleted, and recreated
            // after the recalculation below.
            var formationLabels = new HashSet<TrackFormLabel>();
            var labelRepository = new DRANEREL.DataAccess.Base.DranerelRepository<DRANEREL.Charting.Entity.GraphLabel>();
            var labelService = new DRANEREL.Application.Reports.LabelEditService();
            // This is deferred LINQ, evaluated inside the in-memory filter below.
            var topIds = oldPrimaryOffset.FormationTops.Select(ft => ft.FormationPenetrationID);
            List<DRANEREL.Charting.Entity.GraphLabel> labels;

            using (var session = labelRepository.CreateEntitySession(false, false))
            {
                // The database filter selects labels on the current lateral's tracks. The second
                // filter runs in memory: a label with a Graph is kept when IsFormationGraph is
                // true, and one without a Graph (null ?? fallback) is kept when any penetration
                // matches the old primary's formation tops.
                labels = labelRepository.QueryAll(session)
                    .Where(g => g.Track.LateralID == PublicDef.gLateralNumber)
                    .Include(g => g.GraphLabelFormationPenetrations)
                    .ToList();
                labels = labels
                    .Where(g => g.Graph?.IsFormationGraph ??
                                g.GraphLabelFormationPenetrations.Any(glfp => topIds.Contains(glfp.FormationPenetrationID)))
                    .ToList();
            }

            if (labels.Any())
            {
                // Each track's first label supplies the appearance, location and YValue that are
                // saved for that track.
                foreach (var trackLabels in labels.GroupBy(gl => gl.TrackID))
                {
                    var labelAppearance = new DRANEREL.Application.Reports.LabelAppearance(trackLabels.First());
                    var labelLocation = new DRANEREL.Application.Reports.LabelLocation(trackLabels.First());
                    formationLabels.Add(new TrackFormLabel
                    {
                        Appearance = labelAppearance,
                        Location = labelLocation,
                        TrackID = trackLabels.Key,
                        YValue = trackLabels.First().YValue
                    });
                }
                // Every matched label is deleted, not just the first one on each track.
                foreach (var label in labels)
                {
                    labelService.DeleteLabel(PublicDef.gLateralNumber, label.GraphLabelID);
                }
            }

            // The offset data is reinitialized, delta data recalculated and the state persisted,
            // all before the labels are recreated.
            DbTools.InitializeOffsetData(selectedOffset.OffsetID);
            CalcEngine.CalculateDeltaData();
            modMain.MemoryManager.Persist(this, false);

            foreach (var formationLabel in formationLabels)
            {
                // For each saved track, the labels created or fetched at the saved YValue take the
                // new label's graph and X, plus the saved location and appearance.
                foreach (var newLabel in labelService.CreateOrGetFormationLabels(PublicDef.gLateralNumber, formationLabel.TrackID, formationLabel.YValue))
                {
                    formationLabel.Location.AttachedToGraph = newLabel.Graph;
                    formationLabel.Location.X = newLabel.XValue;
                    labelService.SetLabelAttributes(newLabel, newLabel.LabelText, formationLabel.Location, formationLabel.Appearance);
                }
            }

            modMain.MemoryManager.RefreshOffsets();
            // The report objects are reinitialized with an empty Guid array after the offsets are
            // refreshed.
            modMain.MemoryManager.InitReportObjects(Array.Empty<Guid>());

            System.Windows.Forms.MessageBox.Show("Offset was successfully set as primary.");
            var dataStateService = new DRANEREL.Application.Transfer.Service.DataStateService();
            // Depths are set from 0 to DipLastMD of a new clsDataState, and the offset is flagged
            // as needing a save.
            dataStateService.SetDepths(PublicDef.DataState, 0d, new clsDataState().DipLastMD);
            dataStateService.SetOffsetNeedsSave(PublicDef.DataState, true);
        }

        /// <summary>
        /// Derived as (old top + old variance) - new top, rounded to 2 places, using each offset's
        /// first lateral. A missing top counts as 0. Example: old top 5000, variance 12.5, new top
        /// 5010.25 gives 5012.5 - 5010.25 = 2.25.
        /// </summary>
        private double FindVariance(DRANEREL.Well.Entity.Offset oldPrimary, DRANEREL.Well.Entity.Offset newPrimary)
        {
            var formPenServ = new DRANEREL.Application.Well.Service.FormPenService();
            var priLateral = oldPrimary.Laterals.First();
            var priTop = formPenServ.GetTargetTopDepthForOffset(PublicDef.gLateralNumber, priLateral.LateralID) ?? 0;
            var offLateral = newPrimary.Laterals.First();
            var offTop = formPenServ.GetTargetTopDepthForOffset(PublicDef.gLateralNumber, offLateral.LateralID) ?? 0;
            var variance = DbTools.GetVariance(oldPrimary.OffsetID, PublicDef.gLateralNumber);
            var result = (priTop + variance) - offTop;
            return Math.Round(result, 2);
        }

        private void btnReZero_Click(object sender, EventArgs e)
        {
            // Uses the same memory-manager lock gate as Set Primary Offset.
            if (!CanLockMemoryManager())
            {
                return;
            }
            var offsetRepository = new DRANEREL.DataAccess.Base.DranerelRepository<DRANEREL.Well.Entity.Offset>();
            var selectedOffsetID = new Guid(dtgOffsetInfo.Columns["OffsetID"].Value.ToString());
            // The offset is loaded by ID only to get its ID back and the names for the message.
            var offset = offsetRepository.FindByPredicate(o => o.OffsetID == selectedOffsetID);
            // Unlike Set Primary Offset, there is no delta recalculation or label rebuild here.
            // Instead, charts are redrawn through CallUpdateCharts after persisting.
            DbTools.InitializeOffsetData(offset.OffsetID);

            var dataStateService = new DRANEREL.Application.Transfer.Service.DataStateService();
            dataStateService.SetOffsetNeedsSave(PublicDef.DataState, true);
            modMain.MemoryManager.Persist(this, false);
            MessageBox.Show("Offset " + offset.OperatorName + " " + offset.Name + " has been re-zero'd",
                            "Offset ReZero", MessageBoxButtons.OK);
            modMain.FrmMainForm.CallUpdateCharts(false);
        }

        /// <summary>
        /// Creates the controls and wires their events. The grid's layout also comes from the
        /// PropBag resource string. The buttons sit in panel1, docked at the bottom, and the grid
        /// fills panel2 above it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOffsetInfoView));
            ToolTip1 = new ToolTip(components);
            cmdFindTSP = new Button();
            cmdVOF = new Button();
            cmdVOR = new Button();
            dtgOffsetInfo = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            cmdClose = new Button();
            btnSetPrimaryOffset = new Button();
            btnReZero = new Button();
            panel1 = new Panel();
            panel2 = new Panel();
            ((System.ComponentModel.ISupportInitialize)dtgOffsetInfo).BeginInit();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // cmdFindTSP
            // 
            cmdFindTSP.BackColor = SystemColors.Control;
            cmdFindTSP.Cursor = Cursors.Default;
            cmdFindTSP.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdFindTSP.ForeColor = SystemColors.ControlText;
            cmdFindTSP.Location = new Point(262, 3);
            cmdFindTSP.Name = "cmdFindTSP";
            cmdFindTSP.RightToLeft = RightToLeft.No;
            cmdFindTSP.Size = new Size(81, 25);
            cmdFindTSP.TabIndex = 4;
            cmdFindTSP.Text = "&Find TSP";
            cmdFindTSP.UseVisualStyleBackColor = false;
            cmdFindTSP.Click += cmdFindTSP_Click;
            cmdFindTSP.Enter += cmdFindTSP_Enter;
            // 
            // cmdVOF
            // 
            cmdVOF.BackColor = SystemColors.Control;
            cmdVOF.Cursor = Cursors.Default;
            cmdVOF.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdVOF.ForeColor = SystemColors.ControlText;
            cmdVOF.Location = new Point(3, 3);
            cmdVOF.Name = "cmdVOF";
            cmdVOF.RightToLeft = RightToLeft.No;
            cmdVOF.Size = new Size(129, 25);
            cmdVOF.TabIndex = 3;
            cmdVOF.Text = "View Offset &Formations";
            cmdVOF.UseVisualStyleBackColor = false;
            cmdVOF.Click += cmdVOF_Click;
            cmdVOF.Enter += cmdVOF_Enter;
            // 
            // cmdVOR
            // 
            cmdVOR.BackColor = SystemColors.Control;
            cmdVOR.Cursor = Cursors.Default;
            cmdVOR.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdVOR.ForeColor = SystemColors.ControlText;
            cmdVOR.Location = new Point(138, 3);
            cmdVOR.Name = "cmdVOR";
            cmdVOR.RightToLeft = RightToLeft.No;
            cmdVOR.Size = new Size(118, 25);
            cmdVOR.TabIndex = 2;
            cmdVOR.Text = "View Offset &Readings";
            cmdVOR.UseVisualStyleBackColor = false;
            cmdVOR.Click += cmdVOR_Click;
            cmdVOR.Enter += cmdVOR_Enter;
            // 
            // dtgOffsetInfo
            // 
            dtgOffsetInfo.Dock = DockStyle.Fill;
            dtgOffsetInfo.GroupByCaption = "Drag a column header here to group by that column";
            dtgOffsetInfo.Images.Add((Image)resources.GetObject("dtgOffsetInfo.Images"));
            dtgOffsetInfo.Location = new Point(0, 0);
            dtgOffsetInfo.Name = "dtgOffsetInfo";
            dtgOffsetInfo.PreviewInfo.Location = new Point(0, 0);
            dtgOffsetInfo.PreviewInfo.Size = new Size(0, 0);
            dtgOffsetInfo.PreviewInfo.ZoomFactor = 75D;
            dtgOffsetInfo.PrintInfo.PageSettings = (System.Drawing.Printing.PageSettings)resources.GetObject("dtgOffsetInfo.PrintInfo.PageSettings");
            dtgOffsetInfo.Size = new Size(831, 179);
            dtgOffsetInfo.TabIndex = 1;
            dtgOffsetInfo.UseCompatibleTextRendering = false;
            dtgOffsetInfo.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
            dtgOffsetInfo.HeadClick += dtgOffsetInfo_HeadClick;
            dtgOffsetInfo.SelChange += dtgOffsetInfo_SelChange;
            dtgOffsetInfo.Error += dtgOffsetInfo_Error;
            dtgOffsetInfo.Click += dtgOffsetInfo_Click;
            dtgOffsetInfo.PropBag = resources.GetString("dtgOffsetInfo.PropBag");
            // 
            // cmdClose
            // 
            cmdClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdClose.BackColor = SystemColors.Control;
            cmdClose.CausesValidation = false;
            cmdClose.Cursor = Cursors.Default;
            cmdClose.DialogResult = DialogResult.Cancel;
            cmdClose.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdClose.ForeColor = SystemColors.ControlText;
            cmdClose.Location = new Point(747, 3);
            cmdClose.Name = "cmdClose";
            cmdClose.RightToLeft = RightToLeft.No;
            cmdClose.Size = new Size(81, 25);
            cmdClose.TabIndex = 0;
            cmdClose.Text = "&Close";
            cmdClose.UseVisualStyleBackColor = false;
            cmdClose.Click += cmdClose_Click;
            cmdClose.Enter += cmdClose_Enter;
            // 
            // btnSetPrimaryOffset
            // 
            btnSetPrimaryOffset.BackColor = SystemColors.Control;
            btnSetPrimaryOffset.Location = new Point(349, 3);
            btnSetPrimaryOffset.Name = "btnSetPrimaryOffset";
            btnSetPrimaryOffset.Size = new Size(111, 25);
            btnSetPrimaryOffset.TabIndex = 5;
            btnSetPrimaryOffset.Text = "Set Primary Offset";
            btnSetPrimaryOffset.UseVisualStyleBackColor = false;
            btnSetPrimaryOffset.Click += btnSetPrimaryOffset_Click;
            // 
            // btnReZero
            // 
            btnReZero.BackColor = SystemColors.Control;
            btnReZero.Cursor = Cursors.Default;
            btnReZero.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnReZero.ForeColor = SystemColors.ControlText;
            btnReZero.Location = new Point(466, 3);
            btnReZero.Name = "btnReZero";
            btnReZero.RightToLeft = RightToLeft.No;
            btnReZero.Size = new Size(81, 25);
            btnReZero.TabIndex = 6;
            btnReZero.Text = "Re-Zero";
            btnReZero.UseVisualStyleBackColor = false;
            btnReZero.Click += btnReZero_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdVOF);
            panel1.Controls.Add(btnReZero);
            panel1.Controls.Add(cmdVOR);
            panel1.Controls.Add(btnSetPrimaryOffset);
            panel1.Controls.Add(cmdClose);
            panel1.Controls.Add(cmdFindTSP);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 179);
            panel1.Name = "panel1";
            panel1.Size = new Size(831, 30);
            panel1.TabIndex = 7;
            // 
            // panel2
            // 
            panel2.Controls.Add(dtgOffsetInfo);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(831, 179);
            panel2.TabIndex = 8;
            // 
            // frmOffsetInfoView
            // 
            AutoScaleBaseSize = new Size(5, 13);
            AutoSize = true;
            CancelButton = cmdClose;
            ClientSize = new Size(831, 209);
            ControlBox = false;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Cursor = Cursors.Default;
            Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Location = new Point(184, 250);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmOffsetInfoView";
            RightToLeft = RightToLeft.No;
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "View Offset Information  (read-only)";
            VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
            Load += frmOffsetInfoView_Load;
            ((System.ComponentModel.ISupportInitialize)dtgOffsetInfo).EndInit();
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
