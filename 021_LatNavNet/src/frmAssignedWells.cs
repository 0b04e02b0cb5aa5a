/*
 * Shows the wells assigned to the signed-in user in a read-only grid and lets the user open or
 * delete each one. On load or Refresh, RefreshWellsAsync fetches the assigned list over REST and
 * FormatData merges it with the wells found in the local databases. If the client is offline or
 * the request fails, LoadLocalWells shows only the local wells. Both paths rebuild _wells and hand
 * a table with the same twelve columns to BindGrid. The grid's Open and Delete buttons and a
 * double-click then read the selected row and the global PublicDef.gWellID, so a load must have
 * filled _wells before a well can be opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Progress;
using DRANEREL.Application.Rest;
using DRANEREL.Infrastructure;
using DRANEREL.Infrastructure.Db;
using C1.Win.C1TrueDBGrid;
using DRANEREL.DataAccess.Base;
using DRANEREL.Rest.Model.Well;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Well picker window; it closes itself after a well opens, unless the user closed the lateral
    /// selection dialog.
    /// </summary>
    public class frmAssignedWells : FormBase
    {
        #region Private Members and Constructor
        /// <summary>
        /// Every catch block in this form writes its exception here before telling the user.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmAssignedWells));

        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Button cmdRefresh;
        private C1TrueDBGrid dtgAssignedWells;
        private Button cmdExit;

        public frmAssignedWells()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Replaces the designer's fixed Location with the point computed by GetLocationCenter.
        /// </summary>
        protected override Point? DefaultLocation
        {
            get { return GetLocationCenter(); }
        }

        #region Local Members

        /// <summary>
        /// Holds one WellDatabase for every well that can appear in the grid. OpenWellAsync looks a
        /// row's WellID up here with First, so FormatData and LoadLocalWells both rebuild this list
        /// alongside the table they bind.
        /// </summary>
        private readonly List<DRANEREL.Application.Well.WellDatabase> _wells = new List<DRANEREL.Application.Well.WellDatabase>();

        #endregion

        #endregion

        #region Methods

        private async void frmAssignedWells_Load(object sender, EventArgs e)
        {
            await RefreshWellsAsync();
        }

        private async Task RefreshWellsAsync()
        {
            // In offline mode the REST call is skipped entirely and the grid shows only wells from
            // local storage.
            if (!PublicDef.IsOnline)
            {
                MessageBox.Show("Only your local wells are loaded in offline mode.", Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                LoadLocalWells();
                return;
            }

            // The loader is disposed once the request and grid binding finish, whether or not they
            // succeed.
            using (RestData loader = new RestData(PublicDef.BasicAuthToken))
            {
                try
                {
                    IEnumerable<AssignedWell> result =
                        await loader.GetAsync<AssignedWell>("api/v1/users/current/assignedwells");

                    // These steps are inside the try, so a failure while reading local wells in
                    // FormatData also drops to the local-only fallback.
                    DataTable dt = FormatData(result);
                    BindGrid(dt);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);

                    MessageBox.Show(
                        "An unexpected error occurred when trying to communicate to the server. Only your local wells were loaded.",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    LoadLocalWells();
                }
            }
        }

        /// <summary>
        /// Starts with the wells listed by WellRepository and, only on SQL Server, appends every
        /// Well entity projected into the same WellDatabase shape. The operator name is read
        /// through OperatorContact.Operator.
        /// </summary>
        private IEnumerable<DRANEREL.Application.Well.WellDatabase> GetLocalWells()
        {
            List<DRANEREL.Application.Well.WellDatabase> retval =
                new WellRepository().GetWellDatabases().ToList();

            if (DbConnectionHelper.IsSqlServer())
            {
                DranerelRepository<DRANEREL.Well.Entity.Well> wellRepository = new DranerelRepository<DRANEREL.Well.Entity.Well>();
                // The inner ToList runs the deferred query while the session is still open;
                // enumerating it after the using block would run against a disposed session.
                using (var session = wellRepository.CreateEntitySession(false, true, null))
                {
                    retval.AddRange(wellRepository.QueryAll(session).Select(w =>
                        new DRANEREL.Application.Well.WellDatabase
                        {
                            WellID = w.WellID, 
                            Name =  w.Name, 
                            Operator = w.OperatorContact.Operator.Name, 
                            Number = w.Number,
                            Version = w.Version
                        }).ToList());

                }
            }

            return retval;
        }

        /// <summary>
        /// Builds the offline table with every row marked "Yes" for On Local Client and DataStatus
        /// 0. With no flag bits set, OpenWellAsync attaches the existing local database for these
        /// rows.
        /// </summary>
        private void LoadLocalWells()
        {
            try
            {
                DataTable wells = new DataTable();
                // Column order must match FormatData, because BindGrid sets widths by index: 0 is
                // Operator, 1 Name, 2 Number, 3 Version, 4 Project, 5 DataState and 6 Status.
                wells.Columns.Add("Operator");
                wells.Columns.Add("Name");
                wells.Columns.Add("Number");
                wells.Columns.Add("Version");
                wells.Columns.Add("Project");
                wells.Columns.Add("DataState");
                wells.Columns.Add("Status");
                wells.Columns.Add("On Local Client");
                wells.Columns.Add("Open");
                wells.Columns.Add("Delete");
                wells.Columns.Add("WellID");
                wells.Columns.Add("DataStatus");

                var localWells = GetLocalWells().ToList();
                // Replaced together with the rows, so each Open lookup by WellID finds the
                // matching entry.
                _wells.Clear();
                _wells.AddRange(localWells);

                foreach (DRANEREL.Application.Well.WellDatabase well in localWells)
                {
                    DataRow newRow = wells.NewRow();
                    newRow["WellID"] = well.WellID;
                    newRow["Name"] = well.Name;
                    newRow["Operator"] = well.Operator;
                    newRow["Project"] = "Unkown";
                    newRow["Number"] = well.Number;
                    newRow["Version"] = well.Version;
                    newRow["Status"] = "Unkown";
                    newRow["DataState"] = "Unkown";
                    newRow["DataStatus"] = 0;
                    newRow["On Local Client"] = "Yes";
                    newRow["Open"] = "Open";
                    newRow["Delete"] = "Delete";

                    wells.Rows.Add(newRow);
                }

                BindGrid(wells);
            }
            catch (Exception ex)
            {
                // On failure the grid keeps whatever data source it already had.
                Logger.Error(ex);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Expects the column names created by FormatData and LoadLocalWells. WellID and DataStatus
        /// are hidden from view but can still be read through the grid indexer in the open and
        /// delete handlers. Open and Delete render as always-visible buttons that show the cell
        /// text, and the ButtonClick handler switches on that text.
        /// </summary>
        private void BindGrid(DataTable wells)
        {
            dtgAssignedWells.DataSource = wells;
            dtgAssignedWells.AllowSort = true;
            dtgAssignedWells.AllowFilter = true;
            dtgAssignedWells.Columns["Name"].Caption = "Well Name";
            dtgAssignedWells.Columns["DataState"].Caption = "Data State";
            dtgAssignedWells.Columns["Open"].Caption = "Open";

            dtgAssignedWells.Splits[0].DisplayColumns["WellID"].Visible = false;
            dtgAssignedWells.Splits[0].DisplayColumns["DataStatus"].Visible = false;

            dtgAssignedWells.Splits[0].DisplayColumns["Open"].ButtonText = true;
            dtgAssignedWells.Splits[0].DisplayColumns["Open"].ButtonAlways = true;
            dtgAssignedWells.Splits[0].DisplayColumns["Open"].Style.HorizontalAlignment = AlignHorzEnum.Center;


            dtgAssignedWells.Splits[0].DisplayColumns["Delete"].ButtonText = true;
            dtgAssignedWells.Splits[0].DisplayColumns["Delete"].ButtonAlways = true;
            dtgAssignedWells.Splits[0].DisplayColumns["Delete"].Style.HorizontalAlignment = AlignHorzEnum.Center;

            // Example: index 1 is Name at 160 pixels and index 6 is Status at 125; Operator (index
            // 0) keeps its default width.
            dtgAssignedWells.Splits[0].DisplayColumns[1].Width = 160;
            dtgAssignedWells.Splits[0].DisplayColumns[2].Width = 150;
            dtgAssignedWells.Splits[0].DisplayColumns[3].Width = 75;
            dtgAssignedWells.Splits[0].DisplayColumns[4].Width = 75;
            dtgAssignedWells.Splits[0].DisplayColumns[5].Width = 175;
            dtgAssignedWells.Splits[0].DisplayColumns[6].Width = 125;

           
        }



        /// <summary>
        /// Lists the server wells first and then the local wells the server did not return. The
        /// server list is sorted by one concatenated string, for example "Acme North 10 1
        /// &lt;id&gt;", so the order is textual and "10" sorts before "9".
        /// </summary>
        private DataTable FormatData(IEnumerable<AssignedWell> wells)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Operator");
            dt.Columns.Add("Name");
            dt.Columns.Add("Number");
            dt.Columns.Add("Version");
            dt.Columns.Add("Project");
            dt.Columns.Add("DataState");
            dt.Columns.Add("Status");
            dt.Columns.Add("On Local Client");
            dt.Columns.Add("Open");
            dt.Columns.Add("Delete");
            dt.Columns.Add("WellID");
            dt.Columns.Add("DataStatus");

            // _wells starts as the local wells; server-only wells are appended inside the loop.
            var localWells = GetLocalWells().ToList();
            _wells.Clear();
            _wells.AddRange(localWells);

            foreach (var well in wells.OrderBy(w =>
                    $"{w.Operator} {w.Name} {w.Number} {w.Version} {w.WellID}"))
                {
                    // Removing the matched local wells leaves localWells holding only the local
                    // wells absent from the server list, which the second loop adds. A count above
                    // zero means the well is present on this client.
                    int removed = localWells.RemoveAll(w => w.WellID == well.WellID);

                    DataRow newRow = dt.NewRow();
                    newRow["WellID"] = well.WellID;
                    newRow["Name"] = well.Name;
                    newRow["Operator"] = well.Operator;
                    newRow["Number"] = well.Number;
                    newRow["Version"] = well.Version;
                    newRow["Project"] = well.ProjectName;
                    newRow["Status"] = well.Status;
                    newRow["DataState"] = well.DataState;
                    newRow["DataStatus"] = well.DataStatusFlags;
                    newRow["On Local Client"] = removed > 0 ? "Yes" : "No";
                    // Server-only wells get an entry too, so OpenWellAsync can find them and
                    // attach a new database for checkout.
                    if (removed == 0)
                        _wells.Add(new DRANEREL.Application.Well.WellDatabase
                        {
                            WellID = well.WellID,
                            Name = well.Name,
                            Number = well.Number,
                            Operator = well.Operator,
                            Version = well.Version
                        });

                    newRow["Open"] = "Open";
                    newRow["Delete"] = "Delete";

                    dt.Rows.Add(newRow);
                }

            //Add wells that are no longer in the database.
            foreach (DRANEREL.Application.Well.WellDatabase well in localWells
                .OrderBy(w => $"{w.Operator} {w.Name} {w.Number} {w.Version} {w.WellID}"))
            {
                // Leftover local wells are marked "Orphaned"; DeleteWellASync reads that status.
                // The DataStatus value 2048 is later converted to WellDataStatusFlag by
                // OpenWellAsync.
                DataRow newRow = dt.NewRow();
                newRow["WellID"] = well.WellID;
                newRow["Name"] = well.Name;
                newRow["Operator"] = well.Operator;
                newRow["Number"] = well.Number;
                newRow["Version"] = well.Version;
                newRow["Status"] = "Orphaned";
                newRow["DataState"] = "";
                newRow["DataStatus"] = 2048;
                newRow["On Local Client"] = "Yes";
                newRow["Open"] = "Open";
                newRow["Delete"] = "Delete";

                dt.Rows.Add(newRow);
            }

            return dt;
        }

        private async void dtgAssignedWells_ButtonClick(object sender, ColEventArgs e)
        {
            // Switches on the clicked cell's value, which is the button caption "Open" or
            // "Delete". The handler acts on the grid's current row.
            switch (e.Column.DataColumn.Value.ToString())
            {
                case "Open":
                    await OpenWellAsync(dtgAssignedWells.Row, new ProgressReporter(modMain.FrmMainForm.ToolStripProgressBar));
                    break;
                case "Delete":
                    await DeleteWellASync(dtgAssignedWells.Row);
                    break;
            }
        }

        /// <summary>
        /// The global well id is set before the local-client check, so it stays changed even when
        /// the delete is refused.
        /// </summary>
        private async Task DeleteWellASync(int rowIndex)
        {
            PublicDef.gWellID = new Guid(dtgAssignedWells[rowIndex, "WellID"].ToString());
            if (dtgAssignedWells[rowIndex, "On Local Client"].ToString() == "No")
            {
                MessageBox.Show("Cannot delete this well because it has not been down loaded to your database.");
                return;
            }

            //If status is orphaned then don't check the DB for a yellow sheet.
            var orphaned = dtgAssignedWells[rowIndex, "Status"].ToString() == "Orphaned";
            if (MessageBox.Show("WARNING!! This will delete all data for this well from the local database.",
                    "Delete Well", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // The well id and the global lateral number are copied into locals before
                // CloseWellUi runs and are passed to the delete. The third argument is the inverse
                // of the orphaned flag.
                Cursor = Cursors.WaitCursor;
                var wellid = PublicDef.gWellID;
                var lateralNumber = PublicDef.gLateralNumber;
                modMain.FrmMainForm.CloseWellUi();
                await DbTools.DeleteWellAsync(wellid, lateralNumber, !orphaned);
                // Rebuilds both the grid and _wells, so the deleted row disappears.
                await RefreshWellsAsync();
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Chooses one of three paths from the row's flags and local status: a new or archived
        /// well, a well checked out on another client, or an existing local database. Any path that
        /// leaves gWellID set then goes on to lateral selection.
        /// </summary>
        private async Task OpenWellAsync(int rowIndex, IProgressReporter progress = null)
        {
            modMain.FrmMainForm.CloseWellUi();
            progress?.Show();
            progress?.SetMinMax(0, 100);
            progress?.ReportProgress(0);
            modMain.FrmMainForm.SetSbText(string.Format("Opening well..."), true, 3);
            Cursor.Current = Cursors.WaitCursor;
            // Pumps pending messages so the status text, progress bar and wait cursor paint before
            // the blocking work starts.
            Application.DoEvents();
            try
            {
                PublicDef.gWellID = new Guid(dtgAssignedWells[rowIndex, "WellID"].ToString());
                // If no _wells entry matches, First throws, and the general catch below shows the
                // generic error.
                var well = _wells.First(w => w.WellID == PublicDef.gWellID);
                Logger.DebugFormat( "Openning well {0}.", well.WellID);
                int dataStatus = int.Parse(dtgAssignedWells[rowIndex, "DataStatus"].ToString());
                // Turns the stored integer into flags; for example, 0 from an offline row yields
                // no flags, so both checks below fail.
                WellDataStatusFlag dataStatusFlags = (WellDataStatusFlag) Enum.ToObject(typeof(WellDataStatusFlag), dataStatus);
                progress?.ReportProgress(20);
                // A new or archived well gets its database attached with true, followed by the
                // checkout form. If checkout reports an error, the local database is removed, the
                // global id is cleared and the list is reloaded.
                if ((dataStatusFlags & WellDataStatusFlag.NewWell) == WellDataStatusFlag.NewWell ||
                    (dataStatusFlags & WellDataStatusFlag.Archived) == WellDataStatusFlag.Archived)
                {
                    //Recreate the database
                    new WellRepository().AttachDatabase(well, true);

                    var frmWellCheckout = new frmWellCheckout(PublicDef.gWellID);
                    modMain.FrmMainForm.ShowForm(frmWellCheckout, true);
                    if (frmWellCheckout.HasError)
                    {
                        new WellRepository().RemoveWellDatabase(PublicDef.gWellID);
                        PublicDef.gWellID = Guid.Empty;
                        await RefreshWellsAsync();
                        return;
                    }
                }
                else if (dtgAssignedWells[rowIndex, "On Local Client"].ToString() == "No")
                {
                    // This branch is reached only for a row that is neither new nor archived and
                    // is not on this client. The global id is cleared so no later step uses it.
                    MessageBox.Show(
                        "This well is checked out on another client. The well needs to be checked in before data can be synced to this client.",
                        "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    PublicDef.gWellID = Guid.Empty;
                    await RefreshWellsAsync();
                    return;
                }
                else
                {
                    try
                    {
                        // Attach failures are handled here and the method returns without
                        // reloading the list; the finally block below still restores the cursor
                        // and progress bar.
                        new WellRepository().AttachDatabase(well, false);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        MessageBox.Show(
                            "An error occurred opening the well database.  Please delete the well and checkout again or contact support for assistance.",
                            "Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                        modMain.FrmMainForm.CloseWellUi();
                        return;
                    }
                }

                progress?.ReportProgress(40);
                if (PublicDef.gWellID == Guid.Empty)
                {
                    return;
                }

                // HasError is checked both after construction and after the dialog closes; either
                // error stops the method before this form closes.
                var frmMain = new frmLateralSelect(PublicDef.gWellID, progress);
                if (frmMain.HasError)
                {
                    return;
                }

                frmMain.DataStatus = dataStatusFlags;
                frmMain.ShowDialog();
                progress?.ReportProgress(90);

                if (frmMain.HasError)
                {
                    PublicDef.gWellID = Guid.Empty;
                    await RefreshWellsAsync();
                    return;
                }

                // If the lateral dialog closed for any reason other than the user closing it, this
                // form closes too; a user close returns to the well list.
                if (frmMain.WindowClosedReason != CloseReason.UserClosing) Close();
                progress?.ReportProgress(100);
                modMain.FrmMainForm.SetSbText(string.Format("Well Opened..."), false, 1);
            }
            catch (DbUpgradeMessageException ex)
            {
                // Upgrade errors show the exception's own message, while other errors get the
                // generic text below.
                Logger.Error(ex);
                MessageBox.Show(ex.Message, "An error occurred", MessageBoxButtons.OK, MessageBoxIcon.Error);
                modMain.FrmMainForm.CloseWellUi();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(
                    "An error occurred opening the well database.  Please delete the well and checkout again or contact support for assistance.",
                    "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                modMain.FrmMainForm.CloseWellUi();
            }
            finally
            {
                // Runs on every exit, early returns included, so the cursor and progress bar are
                // always restored.
                Cursor.Current = Cursors.Default;
                progress?.Hide();
            }
        }

        private async void dtgAssignedWells_DoubleClick(object sender, EventArgs e)
        {
            // Only mouse double-clicks that land in the data area open a well; clicks on headers
            // or the filter bar are ignored.
            MouseEventArgs lc_mea = e as MouseEventArgs;
            if (lc_mea == null ||
                dtgAssignedWells.PointAt(lc_mea.X, lc_mea.Y) != PointAtEnum.AtDataArea)
                return;

            await OpenWellAsync(dtgAssignedWells.Row, new ProgressReporter(modMain.FrmMainForm.ToolStripProgressBar));
        }

        private async void cmdRefresh_Click(object sender, EventArgs e)
        {
            await RefreshWellsAsync();
        }

        /// <summary>
        /// Exit closes this form and then the main application form.
        /// </summary>
        private void cmdExit_Click(object sender, EventArgs e)
        {
            Close();
            modMain.FrmMainForm.Close();
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called from Dispose, not from
            // a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires all handlers. The grid has editing turned off and its
        /// filter bar on. Refresh and Exit both carry DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAssignedWells));
            this.panel1 = new Panel();
            this.cmdExit = new Button();
            this.cmdRefresh = new Button();
            this.panel2 = new Panel();
            this.dtgAssignedWells = new C1TrueDBGrid();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)this.dtgAssignedWells).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmdExit);
            this.panel1.Controls.Add(this.cmdRefresh);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 220);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(1207, 27);
            this.panel1.TabIndex = 3;
            // 
            // cmdExit
            // 
            this.cmdExit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdExit.BackColor = SystemColors.Control;
            this.cmdExit.CausesValidation = false;
            this.cmdExit.Cursor = Cursors.Default;
            this.cmdExit.DialogResult = DialogResult.Cancel;
            this.cmdExit.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdExit.ForeColor = SystemColors.ControlText;
            this.cmdExit.Location = new Point(1048, 3);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.RightToLeft = RightToLeft.No;
            this.cmdExit.Size = new Size(75, 23);
            this.cmdExit.TabIndex = 1;
            this.cmdExit.Text = "Exit";
            this.cmdExit.UseVisualStyleBackColor = false;
            this.cmdExit.Click += new EventHandler(this.cmdExit_Click);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cmdRefresh.BackColor = SystemColors.Control;
            this.cmdRefresh.CausesValidation = false;
            this.cmdRefresh.Cursor = Cursors.Default;
            this.cmdRefresh.DialogResult = DialogResult.Cancel;
            this.cmdRefresh.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cmdRefresh.ForeColor = SystemColors.ControlText;
            this.cmdRefresh.Location = new Point(1129, 3);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.RightToLeft = RightToLeft.No;
            this.cmdRefresh.Size = new Size(75, 23);
            this.cmdRefresh.TabIndex = 0;
            this.cmdRefresh.Text = "Refresh";
            this.cmdRefresh.UseVisualStyleBackColor = false;
            this.cmdRefresh.Click += new EventHandler(this.cmdRefresh_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dtgAssignedWells);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(1207, 220);
            this.panel2.TabIndex = 4;
            // 
            // dtgAssignedWells
            // 
            this.dtgAssignedWells.AllowUpdate = false;
            this.dtgAssignedWells.Dock = DockStyle.Fill;
            this.dtgAssignedWells.FilterBar = true;
            this.dtgAssignedWells.GroupByCaption = "Drag a column header here to group by that column";
            this.dtgAssignedWells.Images.Add((Image)resources.GetObject("dtgAssignedWells.Images"));
            this.dtgAssignedWells.Location = new Point(0, 0);
            this.dtgAssignedWells.Name = "dtgAssignedWells";
            this.dtgAssignedWells.PreviewInfo.Location = new Point(0, 0);
            this.dtgAssignedWells.PreviewInfo.Size = new Size(0, 0);
            this.dtgAssignedWells.PreviewInfo.ZoomFactor = 75D;
            this.dtgAssignedWells.PrintInfo.PageSettings = (System.Drawing.Printing.PageSettings)resources.GetObject("dtgAssignedWells.PrintInfo.PageSettings");
            this.dtgAssignedWells.RecordSelectors = false;
            this.dtgAssignedWells.Size = new Size(1207, 220);
            this.dtgAssignedWells.TabIndex = 1;
            this.dtgAssignedWells.Text = "c1TrueDBGrid1";
            this.dtgAssignedWells.UseCompatibleTextRendering = false;
            this.dtgAssignedWells.VisualStyle = C1.Win.C1TrueDBGrid.VisualStyle.Office2010Silver;
            this.dtgAssignedWells.ButtonClick += new ColEventHandler(this.dtgAssignedWells_ButtonClick);
            this.dtgAssignedWells.DoubleClick += new EventHandler(this.dtgAssignedWells_DoubleClick);
            this.dtgAssignedWells.PropBag = resources.GetString("dtgAssignedWells.PropBag");
            // 
            // frmAssignedWells
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new Size(1207, 247);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Location = new Point(200, 200);
            this.MinimizeBox = false;
            this.Name = "frmAssignedWells";
            this.ShowInTaskbar = false;
            this.Text = "Assigned Wells";
            this.VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
            this.Load += new EventHandler(this.frmAssignedWells_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)this.dtgAssignedWells).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
