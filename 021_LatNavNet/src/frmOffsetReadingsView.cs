/*
 * Binds a read-only grid to the DataTable the memory manager's OffsetsManager holds for one offset
 * ID. Every column is formatted to two decimals, right-aligned and unsortable. Refresh runs the
 * same load again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LatNavNet
{
    /// <summary>
    /// Read-only grid over one offset's readings, the curve data table the memory manager keeps
    /// for that offset.
    /// </summary>
    internal class frmOffsetReadingsView : FormBase
    {
        private readonly Guid _offsetID;

        private DataGridView dtgOffsetReading;
        private Button cmdRefresh;
        private Button cmdClose;

        public frmOffsetReadingsView(Guid offsetID)
        {
            _offsetID = offsetID;
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmOffsetReadingsView_Load(object sender, EventArgs e)
        {
            var offset = modMain.MemoryManager.OffsetsManager[_offsetID];
            Text = "Offset Readings - " + offset.Offset.QualifiedName;
            dtgOffsetReading.DataSource = offset.DataTable;
            foreach (DataGridViewColumn column in dtgOffsetReading.Columns)
            {
                // Numeric cells are rounded only for display. For example, 1234.5678 shows as
                // 1234.57.
                column.DefaultCellStyle.Format = "0.00";
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            // Assigning the same table again would not rebind the grid, so the source is cleared
            // first. The load then rebuilds the columns, and the formatting loop applies to them
            // again.
            dtgOffsetReading.DataSource = null;
            frmOffsetReadingsView_Load(sender, e);
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            dtgOffsetReading = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
            };
            cmdRefresh = new Button { Text = "&Refresh", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(436, 6) };
            cmdRefresh.Click += cmdRefresh_Click;
            cmdClose = new Button { Text = "&Close", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(517, 6) };
            cmdClose.Click += cmdClose_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 35, Width = 598 }; // the form's width, so the right-anchored buttons stay in place
            buttons.Controls.AddRange(new Control[] { cmdRefresh, cmdClose });

            Controls.Add(dtgOffsetReading);
            Controls.Add(buttons);
            AcceptButton = cmdClose;
            CancelButton = cmdClose;
            AutoScaleBaseSize = new Size(5, 13);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ClientSize = new Size(598, 420);
            Name = "frmOffsetReadingsView";
            Text = "Offset Readings";
            Load += frmOffsetReadingsView_Load;
        }
    }
}
