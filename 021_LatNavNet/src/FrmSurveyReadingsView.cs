/*
 * Shows the survey readings of the current lateral in a read-only grid. On load, and again on
 * Refresh, the rows whose LateralID equals PublicDef.gLateralNumber are fetched from the survey
 * data repository and sorted by measured depth. They are then turned into a DataTable and narrowed
 * to eleven columns, and that table becomes the grid's data source. SetDisplay then captions,
 * formats and sizes those columns by position, so it must run after each rebinding and relies on
 * the column order set in the selection string. Clicking a header explains its column in a message
 * box, and load failures are logged and reported on the main form's status bar.
 */
#region

using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.DataTable;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using General.Utilities;

#endregion

namespace LatNavNet
{
    internal partial class frmSurveyReadingsView : FormBase
    {
        #region Constructors

        /// <summary>
        /// Only builds the designer controls; no data is read until the Load event, so the grid is
        /// empty until then.
        /// </summary>
        public frmSurveyReadingsView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        protected override Point? DefaultLocation
        {
            // Computed on every read from the inherited GetLocationCenter, so the value follows
            // the form's current state rather than being cached.
            get { return GetLocationCenter(); }
        }

        #endregion Properties

        #region Event-Handler(s)

        /// <summary>
        /// Rebinds the grid to freshly queried rows and reapplies the column layout. If
        /// AdoSurveyReadingRefresh throws, it has already logged the error and rethrown it, so the
        /// grid repaint and the second SetDisplay call below are skipped.
        /// </summary>
        private void cmdRefresh_Click(object eventSender, EventArgs eventArgs)
        {
            AdoSurveyReadingRefresh();
            // AdoSurveyReadingRefresh already ends with SetDisplay; the layout is applied again
            // here after the repaint request.
            dtgSurveyReading.Refresh();
            SetDisplay();
        }

        /// <summary>
        /// Handles errors raised by the grid itself, as opposed to query failures in Load.
        /// </summary>
        private void dtgSurveyReading_Error(object eventSender, C1.Win.C1TrueDBGrid.ErrorEventArgs eventArgs)
        {
            // Set before the message box is shown, so the grid is told to continue no matter how
            // the user dismisses the dialog.
            eventArgs.Continue = true;
            MessageBox.Show(eventArgs.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Created with the form and shared by Load and AdoSurveyReadingRefresh; both query it with
        /// the same lateral filter.
        /// </summary>
        private readonly IEntityRepository<SurveyDatum> _surveyDataRepository = new SurveyDataRepository();

        /// <summary>
        /// Ends the form; the designer also makes this button the accept and cancel button, so
        /// Enter and Escape reach the same Close.
        /// </summary>
        private void cmdClose_Click(object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// Shows a fixed explanation chosen only by the clicked column's index. Indexes outside 0
        /// to 10 fall through the switch and show nothing.
        /// </summary>
        private void dtgSurveyReading_HeadClick(object eventSender, C1.Win.C1TrueDBGrid.ColEventArgs eventArgs)
        {
            // Shifts the grid's zero-based column index by one. For example, clicking the first
            // column (ColIndex 0) selects case 1, the MD text, which matches SetDisplay's caption
            // for Columns[0]. The last bound column (ColIndex 10) selects case 11, Clos Dir.
            switch (eventArgs.ColIndex + 1)
            {
                case 0:
                    MessageBox.Show("# - Station number.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case 1:
                    MessageBox.Show("MD - Measured depth.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case 2:
                    MessageBox.Show("Inc - Inclination.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case 3:
                    MessageBox.Show("Azi - Azimuth.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case 4:
                    MessageBox.Show("VS - Vertical section of wellbore at this measured depth.", Application.ProductName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 5:
                    MessageBox.Show("TVD - True vertical depth of wellbore at this measured depth.",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 6:
                    MessageBox.Show(
                        "N/-S - Wellbore map coordinates along north/south axis at this measured depth.  Note that a negative value means south.",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 7:
                    MessageBox.Show(
                        "E/-W - Wellbore map coordinates along east/west axis at this measured depth.  Note that a negative value means west.",
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 8:
                    MessageBox.Show("DLS - Dogleg severity.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case 9:
                    MessageBox.Show("BUR - Build up rate.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case 10:
                    MessageBox.Show("Clos Dist - Closure distance.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
                case 11:
                    MessageBox.Show("Clos Dir - Closure direction.", Application.ProductName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;
            }
            // Runs after any message and also when no case matched, so the clicked header never
            // stays selected.
            dtgSurveyReading.SelectedCols.Clear();
        }

        /// <summary>
        /// Reads PublicDef.gLateralNumber at load time; a later change to that value is picked up
        /// only when Refresh is clicked.
        /// </summary>
        private void frmSurveyReadingsView_Load(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // OrderBy is deferred, so the sort by MeasureDepth runs when ToDataTable
                // enumerates the sequence. Rows then appear shallowest first.
                IOrderedEnumerable<SurveyDatum> surveyDataByLateralId = _surveyDataRepository.FindAllByPredicate(
                    sd => sd.LateralID == PublicDef.gLateralNumber).OrderBy(sd => sd.MeasureDepth);

                var tmpDataSet = new DataSet();
                // The table is named "SurveyData" and added to a DataSet because the helper below
                // works on a DataSet and looks the table up under that name.
                tmpDataSet.Tables.Add(surveyDataByLateralId.ToDataTable("SurveyData"));

                // Projects the eleven listed fields, in this order, into a new "Results" table.
                // SetDisplay addresses columns by index, so Columns[0] is MeasureDepth and
                // Columns[10] is ClosureDirection; reordering or adding a field here shifts every
                // caption and format there.
                DataTable tmpDataTable =
                    new DataSetHelper(tmpDataSet)
                        .SelectJoinInto("Results",
                        tmpDataSet.Tables["SurveyData"],
                            "MeasureDepth, Inclination, Azimuth, VerticalSection, TrueVerticalDepth, NorthSouth, EastWest, DogLegSeverity, BuildupRate, ClosureDistance, ClosureDirection");

                dtgSurveyReading.DataSource = tmpDataTable;

                // Repeats the read-only settings in code: no updates, additions, deletions or
                // record selectors, and no marquee highlight on the current cell.
                dtgSurveyReading.RowDivider.Style = C1.Win.C1TrueDBGrid.LineStyleEnum.Single;
                dtgSurveyReading.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.NoMarquee;
                dtgSurveyReading.ColumnHeaders = true;
                dtgSurveyReading.AllowArrows = false;
                dtgSurveyReading.AllowUpdate = false;
                dtgSurveyReading.AllowAddNew = false;
                dtgSurveyReading.AllowDelete = false;
                dtgSurveyReading.RecordSelectors = false;
                dtgSurveyReading.VScrollBar.Style = C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.Automatic;
                dtgSurveyReading.HScrollBar.Style = C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.Automatic;
                // Set before SetDisplay, which then gives every bound column an explicit width of
                // 40 or 60.
                dtgSurveyReading.DefColWidth = 0;
                // Must follow the DataSource assignment, because SetDisplay indexes Columns[0]
                // through Columns[10] and fails if fewer columns are bound.
                SetDisplay();
            }
            catch (Exception ex)
            {
                // Any failure, whether from the query, the table conversion or SetDisplay, ends up
                // here. It is logged and not rethrown, so the form still opens, possibly with an
                // empty or partly formatted grid.
                Logger.Error(ex);
                // The same status-bar text is shown whatever the exception was.
                modMain.FrmMainForm.SetSbText("Window too small...");
            }
        }

        #endregion Event-Handler(s)

        #region Methods

        /// <summary>
        /// Applies the same pattern to each of the eleven columns: a short caption, two decimal
        /// places, values right-aligned and headers left-aligned, and a fixed width. Columns 0, 3,
        /// 4, 5, 6 and 9 are 60 wide; the rest are 40. It is safe to call repeatedly, since each
        /// call sets the same absolute values.
        /// </summary>
        private void SetDisplay()
        {
            dtgSurveyReading.Columns[0].Caption = "MD";
            dtgSurveyReading.Columns[0].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[0].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[0].Width = 60;
            dtgSurveyReading.Splits[0].DisplayColumns[0].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[0].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[1].Caption = "Inc";
            dtgSurveyReading.Columns[1].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[1].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[1].Width = 40;
            dtgSurveyReading.Splits[0].DisplayColumns[1].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[1].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[2].Caption = "Azi";
            dtgSurveyReading.Columns[2].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[2].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[2].Width = 40;
            dtgSurveyReading.Splits[0].DisplayColumns[2].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[2].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[3].Caption = "VS";
            dtgSurveyReading.Columns[3].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[3].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[3].Width = 60;
            dtgSurveyReading.Splits[0].DisplayColumns[3].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[3].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[4].Caption = "TVD";
            dtgSurveyReading.Columns[4].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[4].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[4].Width = 60;
            dtgSurveyReading.Splits[0].DisplayColumns[4].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[4].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[5].Caption = "N/-S";
            dtgSurveyReading.Columns[5].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[5].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[5].Width = 60;
            dtgSurveyReading.Splits[0].DisplayColumns[5].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[5].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[6].Caption = "E/-W";
            dtgSurveyReading.Columns[6].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[6].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[6].Width = 60;
            dtgSurveyReading.Splits[0].DisplayColumns[6].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[6].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[7].Caption = "DLS";
            dtgSurveyReading.Columns[7].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[7].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[7].Width = 40;
            dtgSurveyReading.Splits[0].DisplayColumns[7].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[7].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[8].Caption = "BUR";
            dtgSurveyReading.Columns[8].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[8].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[8].Width = 40;
            dtgSurveyReading.Splits[0].DisplayColumns[8].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[8].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            dtgSurveyReading.Columns[9].Caption = "Clos Dist";
            dtgSurveyReading.Columns[9].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[9].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[9].Width = 60;
            dtgSurveyReading.Splits[0].DisplayColumns[9].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[9].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            // The embedded newline makes this the only two-line caption, which is why the caption
            // height is doubled further down.
            dtgSurveyReading.Columns[10].Caption = "Clos\nDir";
            dtgSurveyReading.Columns[10].NumberFormat = ".00";
            dtgSurveyReading.Splits[0].DisplayColumns[10].Style.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Far;
            dtgSurveyReading.Splits[0].DisplayColumns[10].Width = 40;
            dtgSurveyReading.Splits[0].DisplayColumns[10].Visible = true;
            dtgSurveyReading.Splits[0].DisplayColumns[10].HeadingStyle.HorizontalAlignment =
                C1.Win.C1TrueDBGrid.AlignHorzEnum.Near;

            // Turns off header sorting, so the measured-depth order from the query stays; a header
            // click shows its explanation instead.
            dtgSurveyReading.AllowSort = false;
            dtgSurveyReading.AllowColMove = false;
            dtgSurveyReading.TabStop = false;
            dtgSurveyReading.AllowRowSelect = false;
            dtgSurveyReading.VScrollBar.Style = C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.Automatic;
            dtgSurveyReading.HScrollBar.Style = C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.Automatic;
            // Builds a bold copy of the split's caption font on every call and uses it for the
            // column headings.
            var tmpFont = new System.Drawing.Font(dtgSurveyReading.Splits[0].CaptionStyle.Font,
                System.Drawing.FontStyle.Bold);
            dtgSurveyReading.Splits[0].HeadingStyle.Font = tmpFont;
            // Multiplies the caption height found on the first call by two so the two-line
            // "Clos\nDir" caption fits, rather than setting an absolute height.
            if (_baseCaptionHeight == 0)
                _baseCaptionHeight = dtgSurveyReading.Splits[0].ColumnCaptionHeight;
            // Because the base height is captured only once, calling this several times keeps the
            // result at twice the original height instead of doubling it again each time.
            dtgSurveyReading.Splits[0].ColumnCaptionHeight = _baseCaptionHeight*2;
            // Re-established after each rebinding so Enter keeps closing the form;
            // UpdateDefaultButton makes the form refresh its default-button state.
            AcceptButton = cmdClose;
            UpdateDefaultButton();
        }

        /// <summary>
        /// Repeats the Load steps, but materialises the sorted query with ToList before conversion.
        /// It also rethrows after logging, so its caller sees the failure.
        /// </summary>
        private void AdoSurveyReadingRefresh()
        {
            try
            {
                List<SurveyDatum> surveyDataByLateralId = _surveyDataRepository.FindAllByPredicate(
                    sd => sd.LateralID == PublicDef.gLateralNumber)
                    .OrderBy(sd => sd.MeasureDepth)
                    .ToList();

                var tmpDataSet = new DataSet();
                tmpDataSet.Tables.Add(surveyDataByLateralId.ToDataTable("SurveyData"));

                DataTable tmpDataTable =
                    new DataSetHelper(tmpDataSet)
                        .SelectJoinInto("Results",
                        tmpDataSet.Tables["SurveyData"],
                            "MeasureDepth, Inclination, Azimuth, VerticalSection, TrueVerticalDepth, NorthSouth, EastWest, DogLegSeverity, BuildupRate, ClosureDistance, ClosureDirection");
                // Replacing the data source discards the previous column settings, which is why
                // SetDisplay runs again below.
                dtgSurveyReading.DataSource = tmpDataTable;
                dtgSurveyReading.RowDivider.Style = C1.Win.C1TrueDBGrid.LineStyleEnum.Single;
                dtgSurveyReading.MarqueeStyle = C1.Win.C1TrueDBGrid.MarqueeEnum.NoMarquee;
                dtgSurveyReading.ColumnHeaders = true;
                dtgSurveyReading.AllowArrows = false;
                dtgSurveyReading.AllowUpdate = false;
                dtgSurveyReading.AllowAddNew = false;
                dtgSurveyReading.AllowDelete = false;
                dtgSurveyReading.RecordSelectors = false;
                dtgSurveyReading.VScrollBar.Style = C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.Automatic;
                dtgSurveyReading.HScrollBar.Style = C1.Win.C1TrueDBGrid.ScrollBarStyleEnum.Automatic;
                dtgSurveyReading.DefColWidth = 0;
                SetDisplay();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                modMain.FrmMainForm.SetSbText("Window too small...");
                // Rethrown after logging and the status message, so the exception leaves
                // cmdRefresh_Click.
                throw;
            }
        }

        /// <summary>
        /// Has an event-handler signature and calls the Dispose override, which disposes the
        /// designer's components container and then the base form.
        /// </summary>
        private void ReleaseResources(object eventSender, EventArgs eventArgs)
        {
            // Dispose(true) takes the managed branch of the override, so the components container
            // is disposed along with the form.
            Dispose(true);
        }

        #endregion Methods

        /// <summary>
        /// Holds zero until the first SetDisplay call stores the grid's original caption height. If
        /// the grid reports 17, every later call sets 34, not 68 and then 136.
        /// </summary>
        private int _baseCaptionHeight;

        /// <summary>
        /// One static logger shared by all instances of this form and named after its type; it is
        /// used by both catch blocks.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmSurveyReadingsView));
    }
}
