/*
 * Lists the primary offset's tops in depth order, with each item carrying its FormationPenetration
 * in Tag, and copies the selected top into three edit boxes. Update and Delete both validate, lock
 * the shared memory manager and call a support routine. On success they redraw the charts and
 * rebuild the list; on failure they unlock. Update waits for the save started by its routine
 * before redrawing, while Delete fills the TVD data and persists the change itself. The list is
 * built in the constructor and rebuilt after each successful change.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Well.Entity;

namespace LatNavNet
{
    /// <summary>
    /// Lists the primary offset's tops and lets the user rename one, move it (Non-Zeroed TSP and
    /// Var from TSP 0) through ClsDialogSupport.UpdateEstiFormation, or delete it through
    /// ClsDialogSupport.DelFormationTop.
    /// </summary>
    internal class frmFormationEditEst : FormBase
    {
        private ListView lvwTops;
        private TextBox txtName;
        private TextBox txtTsp;
        private TextBox txtVar;
        private Button cmdUpdate;
        private Button cmdDelete;
        private Button cmdClose;

        public frmFormationEditEst()
        {
            InitializeComponent();
            FillList();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        /// <summary>
        /// Returns null when nothing is selected. MultiSelect is off, so at most one item can be
        /// selected.
        /// </summary>
        private FormationPenetration SelectedTop => lvwTops.SelectedItems.Count > 0 ? (FormationPenetration) lvwTops.SelectedItems[0].Tag : null;

        private void FillList()
        {
            lvwTops.Items.Clear();
            // Tops without a Formation are skipped, because the first column shows the formation's
            // name.
            foreach (var top in modMain.MemoryManager.OffsetsManager.Primary.FormationTops.Where(fp => fp.Formation != null).OrderBy(fp => fp.MeasureDepth))
            {
                var item = lvwTops.Items.Add(top.Formation.Name);
                item.SubItems.Add($"{top.MeasureDepth:0.00}");
                // A null distance is written as empty text.
                item.SubItems.Add($"{top.DistanceFromStratigraphicDatum:0.00}");
                item.Tag = top;
            }
        }

        private void lvwTops_SelectedIndexChanged(object sender, EventArgs e)
        {
            var top = SelectedTop;
            // Deselecting also raises this event; in that case the boxes keep the last top's
            // values.
            if (top == null)
            {
                return;
            }

            txtName.Text = top.Formation.Name;
            txtTsp.Text = top.MeasureDepth.ToString("0.00", CultureInfo.CurrentCulture);
            txtVar.Text = top.DistanceFromStratigraphicDatum?.ToString("0.00", CultureInfo.CurrentCulture) ?? string.Empty;
        }

        private void cmdUpdate_Click(object sender, EventArgs e)
        {
            var top = SelectedTop;
            // All three boxes must parse before anything is locked.
            if (top == null || txtName.Text.Trim().Length == 0 ||
                !double.TryParse(txtTsp.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var tsp) ||
                !double.TryParse(txtVar.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var distance))
            {
                MessageBox.Show(@"Select a top and enter its name, Non-Zeroed TSP and Var from TSP 0.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (!CanLockMemoryManager())
            {
                return;
            }

            // UpdateEstiFormation saves and recalculates; the charts are redrawn once its save ends.
            if (ClsDialogSupport.UpdateEstiFormation(this, top.FormationID, txtName.Text.Trim(), tsp, distance))
            {
                modMain.MemoryManager.WaitForPersist();
                modMain.FrmMainForm.CallUpdateCharts(true);
                // Clearing the list also clears the selection, so a top must be picked again
                // before the next Update or Delete.
                FillList();
            }
            else
            {
                // Releases the lock when the routine reports failure; the success path calls no
                // Unlock here.
                modMain.MemoryManager.Unlock(this);
            }
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            var top = SelectedTop;
            if (top == null)
            {
                return;
            }

            if (MessageBox.Show($@"Delete the top ""{top.Formation.Name}""?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            if (!CanLockMemoryManager())
            {
                return;
            }

            if (ClsDialogSupport.DelFormationTop(top.FormationID))
            {
                // Unlike Update, Delete refills the TVD data and persists the change here itself.
                modMain.MemoryManager.FormTVD.FillTVDData(0);
                modMain.MemoryManager.Persist(this, false);
                modMain.FrmMainForm.CallUpdateCharts(true);
                FillList();
            }
            else
            {
                modMain.MemoryManager.Unlock(this);
            }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The form has no AcceptButton, so pressing Enter does not trigger Update or Delete.
        /// </summary>
        private void InitializeComponent()
        {
            lvwTops = new ListView {Location = new Point(12, 12), Size = new Size(330, 200), View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, TabIndex = 0};
            lvwTops.Columns.Add("Formation Name", 130);
            lvwTops.Columns.Add("Non-Zeroed TSP", 95, HorizontalAlignment.Right);
            lvwTops.Columns.Add("Var from TSP 0", 95, HorizontalAlignment.Right);
            txtName = new TextBox {Location = new Point(112, 222), Size = new Size(150, 20), TabIndex = 1};
            txtTsp = new TextBox {Location = new Point(112, 248), Size = new Size(90, 20), TabIndex = 2};
            txtVar = new TextBox {Location = new Point(112, 274), Size = new Size(90, 20), TabIndex = 3};
            cmdUpdate = new Button {Location = new Point(105, 306), Size = new Size(75, 23), TabIndex = 4, Text = @"&Update"};
            cmdDelete = new Button {Location = new Point(186, 306), Size = new Size(75, 23), TabIndex = 5, Text = @"&Delete"};
            cmdClose = new Button {Location = new Point(267, 306), Size = new Size(75, 23), TabIndex = 6, Text = @"&Close", DialogResult = DialogResult.Cancel};
            lvwTops.SelectedIndexChanged += lvwTops_SelectedIndexChanged;
            cmdUpdate.Click += cmdUpdate_Click;
            cmdDelete.Click += cmdDelete_Click;
            cmdClose.Click += cmdClose_Click;

            Controls.Add(new Label {Location = new Point(12, 225), AutoSize = true, Text = @"Formation name:"});
            Controls.Add(new Label {Location = new Point(12, 251), AutoSize = true, Text = @"Non-Zeroed TSP:"});
            Controls.Add(new Label {Location = new Point(12, 277), AutoSize = true, Text = @"Var from TSP 0:"});
            Controls.AddRange(new Control[] {lvwTops, txtName, txtTsp, txtVar, cmdUpdate, cmdDelete, cmdClose});

            CancelButton = cmdClose;
            ClientSize = new Size(354, 341);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFormationEditEst";
            StartPosition = FormStartPosition.Manual;
            Text = @"Edit Primary Offset Tops";
        }
    }
}
