/*
 * Shows the current well's primary formation penetrations in a read-only grid, ordered by measured
 * depth, and lets the user make the selected row's formation the zero target. Load fills the grid
 * and SetDisplay captions and hides columns, and the zero-out handler then reads the current row
 * by those captions. A zero-out checks the datum on offsets, locks the memory manager, applies
 * ZeroOutUpdate, persists, and refreshes the main form and every chart display before closing.
 * Double-clicking a row does the same thing as the Zero Out button.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.DataTable;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Well.Entity;
using LinqKit;
using log4net;

namespace LatNavNet
{
    internal partial class frmFormationChangeTarget : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmFormationChangeTarget));

        private readonly DoubleUtility _doubleUtility = new DoubleUtility();

        /// <summary>
        /// Opens the dialog at the location GetLocationCenter returns instead of the designer's
        /// fixed Location.
        /// </summary>
        protected override Point? DefaultLocation => GetLocationCenter();

        public frmFormationChangeTarget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accept handler for the dialog, also reached from a grid double-click, so it acts on
        /// whichever row is current. Any exception, including a bad Guid or a DBNull cell failing
        /// conversion, is logged and shown, and the form stays open.
        /// </summary>
        private void cmdZeroOut_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // Get SelectedFormation/SubjectFormation formation id.
                var subjectFormationId = new Guid(Convert.ToString(dtgZeroOut.Columns["FormID"].Value));
                // The string keys match the captions SetDisplay gives columns 4, 1 and 2. Renaming
                // a caption there without changing it here breaks this lookup.
                var subjectFormationMsl = Convert.ToDouble(dtgZeroOut.Columns["Non-Zeroed TSP"].Value);
                // The distance from the stratigraphic datum; zero means this formation is already
                // the target.
                var subjectFormationOffset = Convert.ToDouble(dtgZeroOut.Columns["Var from TSP 0"].Value);
                if (_doubleUtility.IsZero(subjectFormationOffset))
                {
                    MessageBox.Show("The selected formation is already zeroed out", "Change Target Formation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // Make sure the stratigraphic datum is present on all offset wells.
                if (!DbTools.CheckTargetForm(PublicDef.gLateralNumber, subjectFormationId))
                    throw new Exception("Stratigraphic datum missing. Target formation top must be present on all offsets.");

                // If the lock cannot be taken, the method returns silently and nothing is changed.
                if (!CanLockMemoryManager())
                    return;

                // Reloads the formation entity by its id so ZeroOutUpdate receives the stored
                // formation plus the depth shown in the row.
                var repoSubjFormation = new DranerelRepository<Formation>();
                var subjectFormation = repoSubjFormation.FindById(subjectFormationId, null);
                var updateSuccessful = ClsDialogSupport.ZeroOutUpdate(
                    subjectFormation,
                    subjectFormationMsl);

                // Zeroing Out Failed
                if (!updateSuccessful)
                {
                    // On failure the dialog stays open, so the user can pick another row or
                    // cancel.
                    Logger.Warn("Error reported in zeroOutUpdate");
                    MessageBox.Show("Error reported in zero out update.");
                    return;
                }

                // Zeroing Out Suceeded. We Can Now Continue As Normal.
                modMain.MemoryManager.Persist(this, false);

                // Refreshes the status text and charts, then has every open chart display reapply
                // its note, so views reflect the new datum before the dialog closes.
                modMain.FrmMainForm.SetSbText("Target formation changed...", false, 1);
                modMain.FrmMainForm.CallUpdateCharts(true);

                // Update frmChartsDisplay
                modMain.FrmChartsDisplayList.ForEach(cd => cd.ApplyNote());

                Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message, "Change Target Formation", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dtgZeroOut_DoubleClick(object eventSender, EventArgs eventArgs)
        {

            // Reuses the button handler so a double-click follows the same checks and error
            // handling.
            cmdZeroOut_Click(cmdZeroOut, new EventArgs());
        }

        private void dtgZeroOut_Error(object eventSender, C1.Win.C1TrueDBGrid.ErrorEventArgs eventArgs)
        {
            // Setting Continue tells the grid to carry on after its own error, and the message
            // replaces the grid's default reporting.
            eventArgs.Continue = true;
            MessageBox.Show(eventArgs.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void dtgZeroOut_HeadClick(object eventSender, ColEventArgs eventArgs)
        {
            // Indexes follow the projection order in Load: name, measured depth, distance from
            // datum, and then the hidden penetration and formation ids. The hidden columns 3 and 4
            // get no help text.
            switch (eventArgs.ColIndex)
            {
                case 0:
                    MessageBox.Show("Formation Name - Name of formation.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 1:
                    MessageBox.Show("Non-Zeroed TSP - True vertical depth of formation at 0 VS.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 2:
                    MessageBox.Show("Var from TSP 0 - The formation's distance from the zeroed out formation.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }

            // Clears the selection so that clicking a header for help does not leave the column
            // selected.
            dtgZeroOut.SelectedCols.Clear();
        }

        private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        private void frmFormationChangeTarget_Load(object sender, EventArgs e)
        {
            try
            {
                // Formation Penetration Data Type
                var primaryFormationPenetration = new FormPenService().GetPrimaryFormPens(PublicDef.gWellID)
                    .Select(fp => new { fp.Formation.Name, fp.MeasureDepth, fp.DistanceFromStratigraphicDatum, fp.FormationPenetrationID, fp.FormationID });

                // Set Grid Data Source And First Render
                dtgZeroOut.DataSource = primaryFormationPenetration.OrderBy(fp => fp.MeasureDepth).ToDataTable();

                // Format Data Grid
                dtgZeroOut.RowDivider.Style = LineStyleEnum.Inset;
                dtgZeroOut.MarqueeStyle = MarqueeEnum.HighlightRowRaiseCell;
                dtgZeroOut.ColumnHeaders = true;
                dtgZeroOut.AllowArrows = true;
                // The grid is view-only; values change only through ZeroOutUpdate.
                dtgZeroOut.AllowUpdate = false;
                dtgZeroOut.AllowAddNew = false;
                dtgZeroOut.AllowDelete = false;
                // A zero default width is overridden for the visible columns by the explicit
                // widths in SetDisplay.
                dtgZeroOut.DefColWidth = 0;
                dtgZeroOut.RecordSelectors = false;
                dtgZeroOut.VScrollBar.Style = ScrollBarStyleEnum.Automatic;
                dtgZeroOut.HScrollBar.Style = ScrollBarStyleEnum.Automatic;
                dtgZeroOut.HighLightRowStyle.BackColor = Color.Black;
                dtgZeroOut.HighLightRowStyle.ForeColor = Color.White;

                // Must run after DataSource is set, because it addresses columns 0 to 4 by index
                // and renames them.
                SetDisplay();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Sets the captions the zero-out handler looks up by name. It also hides the two id
        /// columns and makes headings bold and double height.
        /// </summary>
        private void SetDisplay()
        {
            dtgZeroOut.Columns[0].Caption = "Formation Name";
            dtgZeroOut.Splits[0].DisplayColumns[0].Style.HorizontalAlignment = AlignHorzEnum.Near;
            dtgZeroOut.Splits[0].DisplayColumns[0].Width = 127;
            dtgZeroOut.Splits[0].DisplayColumns[0].Visible = true;

            dtgZeroOut.Columns[1].Caption = "Non-Zeroed TSP";
            dtgZeroOut.Splits[0].DisplayColumns[1].Style.HorizontalAlignment = AlignHorzEnum.Far;
            dtgZeroOut.Splits[0].DisplayColumns[1].Width = 97;
            dtgZeroOut.Splits[0].DisplayColumns[1].Visible = true;

            dtgZeroOut.Columns[2].Caption = "Var from TSP 0";
            dtgZeroOut.Splits[0].DisplayColumns[2].Style.HorizontalAlignment = AlignHorzEnum.Far;
            dtgZeroOut.Splits[0].DisplayColumns[2].Width = 97;
            dtgZeroOut.Splits[0].DisplayColumns[2].Visible = true;

            dtgZeroOut.Columns[3].Caption = "FormPenID";
            dtgZeroOut.Splits[0].DisplayColumns[3].Visible = false;
            dtgZeroOut.Style.HorizontalAlignment = AlignHorzEnum.Far;

            dtgZeroOut.Columns[4].Caption = "FormID";
            dtgZeroOut.Splits[0].DisplayColumns[4].Visible = false;
            dtgZeroOut.Style.HorizontalAlignment = AlignHorzEnum.Far;

            dtgZeroOut.AllowSort = false;
            dtgZeroOut.AllowColMove = false;
            dtgZeroOut.TabStop = false;
            dtgZeroOut.AllowRowSelect = false;
            dtgZeroOut.VScrollBar.Style = ScrollBarStyleEnum.Automatic;
            dtgZeroOut.HScrollBar.Style = ScrollBarStyleEnum.Automatic;

            var headingFont = new Font(dtgZeroOut.Splits[0].CaptionStyle.Font, FontStyle.Bold);
            dtgZeroOut.Splits[0].HeadingStyle.Font = headingFont;
            // Doubles the existing caption height, for example from 17 to 34, so the heading row
            // is taller than its default.
            dtgZeroOut.Splits[0].ColumnCaptionHeight = dtgZeroOut.Splits[0].ColumnCaptionHeight * 2;
            dtgZeroOut.Splits[0].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
            dtgZeroOut.Splits[0].HeadingStyle.VerticalAlignment = AlignVertEnum.Center;
        }

        private void dtgZeroOut_Click(object sender, EventArgs e)
        {
            // Reapplies the black-on-white highlight set in Load each time the grid is clicked.
            dtgZeroOut.MarqueeStyle = MarqueeEnum.HighlightRowRaiseCell;
            dtgZeroOut.HighLightRowStyle.BackColor = Color.Black;
            dtgZeroOut.HighLightRowStyle.ForeColor = Color.White;
        }
    }
}
