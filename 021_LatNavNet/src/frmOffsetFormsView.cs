/*
 * Shows a read-only grid of the formation penetrations recorded for one offset. The constructor
 * only stores the offset id; on Load, DsOffsets queries the offset, copies its first lateral's
 * penetrations into a DataTable, and the grid is bound to that table, then styled and its columns
 * hidden or sized. Any failure during loading is shown in a message box instead of being thrown,
 * and the Close button or Enter closes the form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using DRANEREL.Well.Entity;
using System.Data;
using System.Data.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;

namespace LatNavNet
{
    internal partial class frmOffsetFormsView : FormBase
    {
        /// <summary>
        /// Set once in the constructor and read only when the form loads.
        /// </summary>
        private readonly Guid _offsetID;

        public frmOffsetFormsView(Guid offsetID)
        {
            _offsetID = offsetID;

            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void dtgOffsetFormation_Error(object eventSender, ErrorEventArgs eventArgs)
        {
            eventArgs.Continue = true;
            MessageBox.Show(eventArgs.Exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void dtgOffsetFormation_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {

        }

        private void dtgOffsetFormation_RowColChange(object eventSender, RowColChangeEventArgs eventArgs)
        {
        }

        private void cmdClose_Click(object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// Include fills the laterals, their penetrations and each penetration's formation in the
        /// same query, so the loop can read fp.Formation.Name while the session is open. First
        /// throws when no offset has this id; Load catches that and reports it.
        /// </summary>
        private DataTable DsOffsets(Guid offsetID)
        {
            BaseRepository<Offset> repository = new DranerelRepository<Offset>();
            using (var session = repository.CreateEntitySession(false, true, null))
            {
                var formations = repository.QueryAll(session).Where(o => o.OffsetID == offsetID)
                .Include(o => o.Laterals.Select(l => l.FormationPenetrations.Select(fp => fp.Formation))).First();
                // These column names are the keys Load uses to find the display columns, so both
                // places must change together.
                var table = new DataTable("OffsetView");
                table.Columns.Add("OffsetID", typeof(Guid));
                table.Columns.Add("Offset Form Name", typeof(string));
                table.Columns.Add("MD Org", typeof(double));
                table.Columns.Add("Var From TSP 0", typeof(double));

                // Only the first lateral is read, and its rows are sorted by measured depth
                // ascending, so depths 8200 and 7900 appear as 7900 then 8200.
                foreach (var fp in formations.Laterals.First().FormationPenetrations.OrderBy(fp=>fp.MeasureDepth))
                {
                    DataRow row = table.NewRow();
                    row["Var From TSP 0"] = fp.DistanceFromStratigraphicDatum;
                    row["MD Org"] = fp.MeasureDepth;
                    row["Offset Form Name"] = fp.Formation.Name;
                    // Every row repeats the same id; Load hides this column.
                    row["OffsetID"] = offsetID;
                    table.Rows.Add(row);
                }
                return table;
            }
        }

        private void frmOffsetFormsView_Load(object eventSender, EventArgs eventArgs)
        {
            try
            {
                // The grid's columns come from this table, so binding must happen before the
                // display columns are looked up by name.
                dtgOffsetFormation.DataSource = DsOffsets(_offsetID);            

                dtgOffsetFormation.RowDivider.Style = LineStyleEnum.Inset;
                dtgOffsetFormation.MarqueeStyle = MarqueeEnum.NoMarquee;

                dtgOffsetFormation.ColumnHeaders = true;
                dtgOffsetFormation.RecordSelectors = false;

                dtgOffsetFormation.AllowArrows = false;
                dtgOffsetFormation.AllowUpdate = false;
                dtgOffsetFormation.AllowAddNew = false;
                dtgOffsetFormation.AllowDelete = false;

                dtgOffsetFormation.Refresh();

                // Three visible columns of 167 make 501 pixels, which fits the form's 516-pixel
                // client width.
                dtgOffsetFormation.Splits[0].DisplayColumns["OffsetID"].Visible = false;
                dtgOffsetFormation.Splits[0].DisplayColumns["Offset Form Name"].Width = 167;
                dtgOffsetFormation.Splits[0].DisplayColumns["MD Org"].Width = 167;
                dtgOffsetFormation.Splits[0].DisplayColumns["Var From TSP 0"].Width = 167;                

                // The heading font is a bold copy of the caption font.
                var myFont = new Font(dtgOffsetFormation.Splits[0].CaptionStyle.Font, FontStyle.Bold);
                dtgOffsetFormation.Splits[0].HeadingStyle.Font = myFont;
                
                // The designer already makes Close the cancel button, so Escape and Enter both
                // close the form.
                AcceptButton = cmdClose;
                UpdateDefaultButton();
            }
            catch (Exception exception)
            {
                // The form stays open, with an empty grid if loading failed.
                MessageBox.Show(exception.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void dtgOffsetFormation_Click(object sender, EventArgs e)
        {
            // Load starts the grid with no marquee; the first click turns on row highlighting with
            // a black background.
            dtgOffsetFormation.MarqueeStyle = MarqueeEnum.HighlightRowRaiseCell;
            dtgOffsetFormation.HighLightRowStyle.BackColor = Color.Black;
        }
    }
}
