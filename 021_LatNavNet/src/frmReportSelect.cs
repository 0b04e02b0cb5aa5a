/*
 * Lists the saved reports held by the shared memory manager, sorted by report order and then by
 * name, and lets the user open one or more of them as charts. The same dialog can also create,
 * copy, delete and reorder reports, toggle open-by-default, edit tracks or curves, and build a
 * quick PDF. Opening reuses a chart window that is already showing the report; otherwise it checks
 * curve data first and may offer to delete faulty graphs in one transaction before the main form
 * displays the report. Delete, the open-by-default toggle and moves save their change, then call
 * RefreshReports, which reloads the report objects and restores the selection by report ID.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Reports;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Infrastructure.Collections;
using DRANEREL.Infrastructure.Entity;
using LatNavNet.Custom.Classes;
using LatNavNet.PDF;
using LatNavNet.ReportCreateWizard;

namespace LatNavNet
{
    internal class frmReportSelect : FormBase
    {
        #region Members
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(frmReportSelect));
        /// <summary>
        /// Shared service used for report deletion and for saving a new report order; graph
        /// deletion in cmdOK_Click creates its own instance.
        /// </summary>
        private readonly ReportEditService _reportEditService = new ReportEditService();
        /// <summary>
        /// Used only by the open-by-default toggle to save modified reports.
        /// </summary>
        private readonly IEntityRepository<Report> _reportRepository = new DranerelRepository<Report>();

        #endregion

        public frmReportSelect()
        {
            InitializeComponent();
        }

        #region Menus

        /// <summary>
        /// Handles each selected report in turn and returns at once if nothing is selected. After
        /// the loop the dialog closes, even when some reports were skipped. On any exception the
        /// form is shown again, the error is logged and the status bar is set. The finally block
        /// always restores the cursor.
        /// </summary>
        private void cmdOK_Click(object eventSender, EventArgs eventArgs)
        {
            if (lstReports.SelectedItem == null) return;
            try
            {
                foreach (var vr in lstReports.SelectedItems.OfType<VisualizerReport>().ToList())
                {
                    cmdOK.Enabled = false;
                    Cursor = Cursors.WaitCursor;
                    Guid reportId = vr.ReportID;
                    // A chart window that already shows this report is brought forward instead of
                    // opening a second one, and the data check is skipped.
                    var form = modMain.FrmChartsDisplayList.FirstOrDefault(cd => cd.VReport.Report.ReportID == reportId);

                    if (form != null)
                    {
                        modMain.FrmMainForm.ShowForm(form, false);
                        continue;
                    }
                    // ToList takes one snapshot of the errors, so Any, All and Count all see the
                    // same set; each entry may carry the Graph it concerns.
                    var reportErrors = RptSupport.CheckCurveDataPresent(reportId).ToList();
                    Application.DoEvents();
                    if (reportErrors.Any())
                    {
                        Cursor = Cursors.Default;
                        var reportErrorString = string.Join("\n", reportErrors.Select(re => re.Error));
                        DialogResult result;

                        // If All Errors Have Graphs Offer to Remove them and display the chart
                        if (reportErrors.All(re => re.Graph != null))
                        {
                            // Answering Yes leads to a second prompt that gives the count, for
                            // example three errors give "confirm deletion of 3 graph components".
                            result = MessageBox.Show(string.Format("The report you've selected to display has the following problems: \n\n{0}\n\nDo you want to remove the components with errors from the charts?", reportErrorString), 
                                "Selected Report Data Check Results", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (result == DialogResult.Yes)
                            {
                                result = MessageBox.Show(string.Format("Please confirm deletion of {0} graph components.", reportErrors.Count), "Confirm Delete", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes)
                                {
                                    var graphRepository = new DranerelRepository<Graph>();
                                    // All deletions share one transaction. If DeleteGraph throws,
                                    // Commit is not reached and the exception goes to the outer
                                    // catch.
                                    using (var context = (DranerelContext) graphRepository.CreateEntitySession(false))
                                    {
                                        using (var dbTran = context.BeginTransaction())
                                        {
                                            var reportEditService = new ReportEditService();

                                            foreach (var g in reportErrors.Select(e => e.Graph))
                                                reportEditService.DeleteGraph(g.LateralID, g.GraphID, dbTran);

                                            dbTran.Commit();
                                        }
                                    }

                                    // Reloads the report objects so that the report displayed
                                    // below no longer holds the deleted graphs.
                                    modMain.MemoryManager.InitReportObjects(); // refresh reports  
                                }
                            }
                            // Cancel at either prompt skips this report. No at either prompt falls
                            // through and opens the report unchanged, and Yes twice opens it after
                            // deletion.
                            if (result == DialogResult.Cancel)
                            {
                                continue;
                            }
                        }
                        // Else At Least One Errors Does Not Have a Graph Offer to Edit Report
                        else
                        {
                            // Here only Yes opens the report; No and Cancel both skip it.
                            result = MessageBox.Show(string.Format("The report you've selected to display has the following problems: \n{0}\n\nUse the Report Edit feature to check your report's content.  Would you like to open it anyway?", reportErrorString), 
                                "Selected Report Data Check Results", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            // If the user wants to look at error information or is going back to report list
                            if (result == DialogResult.No || result == DialogResult.Cancel)
                            {
                                continue;
                            }
                        }
                        // The user decided to continue to open
                        Cursor = Cursors.Default;
                    }
                    // The ribbon state is refreshed after display so that it reflects the newly
                    // opened chart.
                    modMain.FrmMainForm.DisplayReport(reportId);
                    
                    modMain.FrmMainForm.SetRibbonState();
                }
                Close();
            }
            catch (Exception err)
            {
                Show();
                Logger.Error(err);
                modMain.FrmMainForm.SetSbText("Error encountered with Report Select process. Check application log for details...");
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads the list, then clears the selection so that no report starts selected after data
        /// binding.
        /// </summary>
        private void frmReportSelect_Load(object eventSender, EventArgs eventArgs)
        {
            modMain.FrmMainForm.SetRibbonState();
            RefreshReports();
            lstReports.SelectedItem = null;
        }

        /// <summary>
        /// Places the dialog at the centre position computed by the base form.
        /// </summary>
        protected override Point? DefaultLocation
        {
            get { return GetLocationCenter(); }
        }

        /// <summary>
        /// Selected IDs are captured before rebinding because replacing DataSource discards the
        /// selection. For example, a report moved from index 2 to 1 is found at 1 by FindIndex and
        /// selected again. IDs that no longer exist, such as deleted reports, return -1 and are
        /// dropped.
        /// </summary>
        private void RefreshReports()
        {
            var reportIds = lstReports.SelectedItems.OfType<VisualizerReport>().Select(vr => vr.ReportID).ToList();
            modMain.MemoryManager.InitReportObjects();
            var newReports = modMain.MemoryManager.VisualizerReports.OrderBy(vr => vr.Report.ReportOrder).ThenBy(vr => vr.Report.Name).ToList();
            lstReports.DataSource = newReports;
            lstReports.DisplayMember = "Name";
            lstReports.ValueMember = "ReportID";
            cmdOK.TabIndex = 0;
            lstReports.SelectedIndices.Clear();
            foreach (var savedReportId in reportIds)
            {
                var reportIndex = newReports.FindIndex(vr => vr.ReportID == savedReportId);
                if (reportIndex >= 0)
                    lstReports.SelectedIndices.Add(reportIndex);
            }
        }
        /// <summary>
        /// When no chart windows are open, Cancel closes the well UI and rechecks assigned wells
        /// instead of only closing. Because this button is the form's CancelButton, Escape follows
        /// the same path.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            if (!modMain.FrmChartsDisplayList.Any())
            {
                modMain.FrmMainForm.CloseWellUi();
                MainSupport.CheckAssignedWells();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// A double-click follows the same open path as OK.
        /// </summary>
        private void lstReports_DoubleClick(object sender, EventArgs e)
        {
            cmdOK_Click(sender, e);
        }

        #endregion

        /// <summary>
        /// The dialog closes after starting the wizard only when some chart window is open;
        /// otherwise it stays as the entry point.
        /// </summary>
        private void cmdNew_Click(object sender, EventArgs e)
        {
            modMain.FrmMainForm.ShowForm(new frmReportCreate2());

            if (modMain.FrmChartsDisplayList.Any())
                Close();
        }

        /// <summary>
        /// Asks for confirmation for each report; No leaves that report untouched.
        /// </summary>
        private void DeleteReport(VisualizerReport vr)
        {
            if (MessageBox.Show(string.Format("Do you want to delete \"{0}\"?", vr.Report.Name), Application.ProductName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            _reportEditService.DeleteReport(vr.ReportID);
        }

        /// <summary>
        /// With several reports selected, each one is confirmed separately, and the list refreshes
        /// once at the end.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            foreach (var vr in lstReports.SelectedItems.OfType<VisualizerReport>())
                DeleteReport(vr);
            RefreshReports();
        }

        /// <summary>
        /// Flips the flag on every selected report independently, so a mixed selection swaps each
        /// report's value. Marking the report Modified tells the repository to save it as an
        /// update.
        /// </summary>
        private void mnuOpenByDefault_Click(object sender, EventArgs e)
        {
            foreach (var report in lstReports.SelectedItems.OfType<VisualizerReport>().Select(vr => vr.Report))
            {
                report.IsDefaultOpen = !report.IsDefaultOpen;
                report.ChangeState = ChangeState.Modified;
                _reportRepository.Save(report);
            }
            RefreshReports();
        }

        private void mnuMoveUp_Click(object sender, EventArgs e)
        {
            MoveReportsUpOrDown(-1);
            RefreshReports();
        }
 
        /// <summary>
        /// Builds the reports in the order shown, clamps the target index to the range 0 to
        /// Count-1, swaps it with SelectedIndex and saves the new order. For example, index 0 with
        /// direction -1 clamps to 0, so the swap is with itself and nothing moves. Index 2 with
        /// direction +1 swaps positions 2 and 3. Only the first selected index is used.
        /// </summary>
        private void MoveReportsUpOrDown(int direction)
        {
            var reports = lstReports.Items.OfType<VisualizerReport>().Select(vr => vr.Report).ToList();
            var newIndex = Math.Max(0, Math.Min(lstReports.SelectedIndex + direction, reports.Count - 1));
            reports.Swap(newIndex, lstReports.SelectedIndex);
            
            _reportEditService.ReIndexReportOrder(reports);
            RefreshReports();
        }

        private void mnuMoveDown_Click(object sender, EventArgs e)
        {
            MoveReportsUpOrDown(1);
            RefreshReports();
        }

        /// <summary>
        /// On a right-click, the per-report items appear only when exactly one report is selected.
        /// Delete, the edit items and Quick PDF stay visible, and their handlers, except Delete,
        /// return unless exactly one report is selected. The cursor position is converted to client
        /// coordinates for the menu.
        /// </summary>
        private void lstReports_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var selectedVr = lstReports.SelectedItems.OfType<VisualizerReport>().ToList();
                if (selectedVr.Count == 1)
                {
                    mnuOpenByDefault.Visible = true;
                    var report = selectedVr.First();
                    mnuOpenByDefault.Checked = report.Report.IsDefaultOpen;
                    mnuMoveDown.Visible = true;
                    mnuMoveUp.Visible = true;
                    mnuCopy.Visible = true;
                }
                else
                {
                    mnuOpenByDefault.Visible = false;
                    mnuMoveDown.Visible = false;
                    mnuMoveUp.Visible = false;
                    mnuCopy.Visible = false;
                }

                mnuContext.Show(this, PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// The wizard is preloaded with the selected report through CopyReport before it is shown.
        /// Like New, it closes this dialog only when chart windows exist.
        /// </summary>
        private void mnuCopy_Click(object sender, EventArgs e)
        {
            var selectedVrs = lstReports.SelectedItems.OfType<VisualizerReport>().ToList();
            if (selectedVrs.Count != 1)
                return;
            var report = selectedVrs.First().Report;
            var frm = new frmReportCreate2();
            frm.CopyReport(report);
            modMain.FrmMainForm.ShowForm(frm);

            if (modMain.FrmChartsDisplayList.Any())
                Close();
        }

        /// <summary>
        /// Opens the track editor for the single selected report; the dialog stays open.
        /// </summary>
        private void mnuEditTracks_Click(object sender, EventArgs e)
        {
            var selectedVrs = lstReports.SelectedItems.OfType<VisualizerReport>().ToList();
            if (selectedVrs.Count != 1)
                return;
            
            var form = new frmReportEdit(selectedVrs.First().Report);
            modMain.FrmMainForm.ShowForm(form);
        }

        /// <summary>
        /// Opens the curve appearance form for the single selected report; the dialog stays open.
        /// </summary>
        private void mnuEditCurves_Click(object sender, EventArgs e)
        {
            var selectedVrs = lstReports.SelectedItems.OfType<VisualizerReport>().ToList();
            if (selectedVrs.Count != 1)
                return;

            var report = selectedVrs.First().Report;
            modMain.FrmMainForm.ShowForm(new frmReportCurveAppearance(report, null));
        }

        /// <summary>
        /// Builds the PDF directly from the single selected report without opening any further
        /// form.
        /// </summary>
        private void mnuQuickPDF_Click(object sender, EventArgs e)
        {
            var selectedVrs = lstReports.SelectedItems.OfType<VisualizerReport>().ToList();
            if (selectedVrs.Count != 1)
                return;

            var CreatePdf = new QuickPDFReport(selectedVrs.First().Report);
            CreatePdf.CreateQuickReport();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        public Button cmdOK;
        private Panel panel1;
        public Button cmdCancel;
        private Panel panel2;
        private ListBox lstReports;
        public Button cmdNew;
        private ContextMenuStrip mnuContext;
        private ToolStripMenuItem mnuDelete;
        private ToolStripMenuItem mnuOpenByDefault;
        private ToolStripMenuItem mnuMoveUp;
        private ToolStripMenuItem mnuMoveDown;
        private ToolStripMenuItem mnuCopy;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuEditTracks;
        private ToolStripMenuItem mnuEditCurves;
        private ToolStripMenuItem mnuQuickPDF;
        private ToolStripSeparator toolStripSeparator3;
        private OpenFileDialog dlgOpenPdf;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // The components container owns the context menu, so disposing it releases the menu
            // together with the form.
            if (Disposing && components != null)
                components.Dispose();
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Designer layout. MultiExtended selection lets one action open, delete or toggle several
        /// reports. With ControlBox off, the dialog closes only through its buttons, Escape, or the
        /// handlers that call Close.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            cmdOK = new Button();
            panel1 = new Panel();
            cmdNew = new Button();
            cmdCancel = new Button();
            panel2 = new Panel();
            lstReports = new ListBox();
            mnuContext = new ContextMenuStrip(components);
            mnuQuickPDF = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            mnuEditTracks = new ToolStripMenuItem();
            mnuEditCurves = new ToolStripMenuItem();
            mnuDelete = new ToolStripMenuItem();
            mnuCopy = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            mnuOpenByDefault = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            mnuMoveUp = new ToolStripMenuItem();
            mnuMoveDown = new ToolStripMenuItem();
            dlgOpenPdf = new OpenFileDialog();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            mnuContext.SuspendLayout();
            SuspendLayout();
            // 
            // cmdOK
            // 
            cmdOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdOK.BackColor = SystemColors.Control;
            cmdOK.Cursor = Cursors.Default;
            cmdOK.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdOK.ForeColor = SystemColors.ControlText;
            cmdOK.Location = new Point(144, 3);
            cmdOK.Name = "cmdOK";
            cmdOK.RightToLeft = RightToLeft.No;
            cmdOK.Size = new Size(65, 21);
            cmdOK.TabIndex = 0;
            cmdOK.Text = "&OK";
            cmdOK.UseVisualStyleBackColor = false;
            cmdOK.Click += cmdOK_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(cmdNew);
            panel1.Controls.Add(cmdCancel);
            panel1.Controls.Add(cmdOK);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 162);
            panel1.Name = "panel1";
            panel1.Size = new Size(283, 29);
            panel1.TabIndex = 3;
            // 
            // cmdNew
            // 
            cmdNew.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdNew.BackColor = SystemColors.Control;
            cmdNew.Cursor = Cursors.Default;
            cmdNew.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdNew.ForeColor = SystemColors.ControlText;
            cmdNew.Location = new Point(73, 3);
            cmdNew.Name = "cmdNew";
            cmdNew.RightToLeft = RightToLeft.No;
            cmdNew.Size = new Size(65, 21);
            cmdNew.TabIndex = 2;
            cmdNew.Text = "&New";
            cmdNew.UseVisualStyleBackColor = false;
            cmdNew.Click += cmdNew_Click;
            // 
            // cmdCancel
            // 
            cmdCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdCancel.BackColor = SystemColors.Control;
            cmdCancel.Cursor = Cursors.Default;
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cmdCancel.ForeColor = SystemColors.ControlText;
            cmdCancel.Location = new Point(215, 3);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.RightToLeft = RightToLeft.No;
            cmdCancel.Size = new Size(65, 21);
            cmdCancel.TabIndex = 1;
            cmdCancel.Text = "&Cancel";
            cmdCancel.UseVisualStyleBackColor = false;
            cmdCancel.Click += cmdCancel_Click;
            // 
            // panel2
            // 
            panel2.Controls.Add(lstReports);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(283, 162);
            panel2.TabIndex = 4;
            // 
            // lstReports
            // 
            lstReports.Dock = DockStyle.Fill;
            lstReports.FormattingEnabled = true;
            lstReports.Location = new Point(0, 0);
            lstReports.Name = "lstReports";
            lstReports.SelectionMode = SelectionMode.MultiExtended;
            lstReports.Size = new Size(283, 162);
            lstReports.TabIndex = 0;
            lstReports.DoubleClick += lstReports_DoubleClick;
            lstReports.MouseUp += lstReports_MouseUp;
            // 
            // mnuContext
            // 
            mnuContext.Items.AddRange(new ToolStripItem[]
            {
                mnuQuickPDF,
                toolStripSeparator3,
                mnuEditTracks,
                mnuEditCurves,
                mnuDelete,
                mnuCopy,
                toolStripSeparator1,
                mnuOpenByDefault,
                toolStripSeparator2,
                mnuMoveUp,
                mnuMoveDown
            });
            mnuContext.Name = "mnuContext";
            mnuContext.Size = new Size(176, 198);
            // 
            // mnuQuickPDF
            // 
            mnuQuickPDF.Name = "mnuQuickPDF";
            mnuQuickPDF.Size = new Size(175, 22);
            mnuQuickPDF.Text = "Create Quick PDF...";
            mnuQuickPDF.Click += mnuQuickPDF_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(172, 6);
            // 
            // mnuEditTracks
            // 
            mnuEditTracks.Name = "mnuEditTracks";
            mnuEditTracks.Size = new Size(175, 22);
            mnuEditTracks.Text = "Edit Tracks...";
            mnuEditTracks.Click += mnuEditTracks_Click;
            // 
            // mnuEditCurves
            // 
            mnuEditCurves.Name = "mnuEditCurves";
            mnuEditCurves.Size = new Size(175, 22);
            mnuEditCurves.Text = "Edit Curves...";
            mnuEditCurves.Click += mnuEditCurves_Click;
            // 
            // mnuDelete
            // 
            mnuDelete.Name = "mnuDelete";
            mnuDelete.Size = new Size(175, 22);
            mnuDelete.Text = "Delete";
            mnuDelete.Click += mnuDelete_Click;
            // 
            // mnuCopy
            // 
            mnuCopy.Name = "mnuCopy";
            mnuCopy.Size = new Size(175, 22);
            mnuCopy.Text = "Copy...";
            mnuCopy.Click += mnuCopy_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(172, 6);
            // 
            // mnuOpenByDefault
            // 
            mnuOpenByDefault.Name = "mnuOpenByDefault";
            mnuOpenByDefault.Size = new Size(175, 22);
            mnuOpenByDefault.Text = "Open by Default";
            mnuOpenByDefault.Click += mnuOpenByDefault_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(172, 6);
            // 
            // mnuMoveUp
            // 
            mnuMoveUp.Name = "mnuMoveUp";
            mnuMoveUp.Size = new Size(175, 22);
            mnuMoveUp.Text = "Move Up";
            mnuMoveUp.Click += mnuMoveUp_Click;
            // 
            // mnuMoveDown
            // 
            mnuMoveDown.Name = "mnuMoveDown";
            mnuMoveDown.Size = new Size(175, 22);
            mnuMoveDown.Text = "Move Down";
            mnuMoveDown.Click += mnuMoveDown_Click;
            // 
            // dlgOpenPdf
            // 
            dlgOpenPdf.FileName = "openFileDialog1";
            // 
            // frmReportSelect
            // 
            AutoScaleBaseSize = new Size(5, 13);
            AutoSize = true;
            CancelButton = cmdCancel;
            ClientSize = new Size(283, 191);
            ControlBox = false;
            Controls.Add(panel2);
            Controls.Add(panel1);
            Cursor = Cursors.Default;
            Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Location = new Point(184, 250);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmReportSelect";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            Text = "Select Chart";
            VisualStyleHolder = C1.Win.C1Ribbon.VisualStyle.Windows7;
            Load += frmReportSelect_Load;
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            mnuContext.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
