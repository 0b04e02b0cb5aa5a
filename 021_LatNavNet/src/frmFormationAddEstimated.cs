/*
 * On load, proposes a distance for a new estimated top from the picked MD. On OK it validates the
 * name and the distance, locks the shared memory manager and adds a formation and its penetration
 * to the primary offset. The formation is saved before the penetration that refers to it. After
 * that come the penetration recalculation, TVD fill, persist, report update, status text and chart
 * redraw, in that order. A failure after locking is logged, unlocks the memory manager and leaves
 * the form open.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using LatNavNet.Custom.Classes;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Adds an estimated formation top to the primary offset. The top's distance from the
    /// stratigraphic datum (Var from TSP 0) is proposed from the picked MD: on an offset
    /// (OffsetID set) it is the MD less the depth of that offset's zero top; on the wellbore it is
    /// the wellbore's WB_Variance_From_TSP_0 at that MD. The top is placed at TSP 0 plus that
    /// distance, the wellbore penetrations are recalculated and everything is saved.
    /// </summary>
    internal class frmFormationAddEstimated : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmFormationAddEstimated));

        /// <summary>
        /// These factories create the new entities, which are then handed to the repository or to
        /// the primary offset.
        /// </summary>
        private readonly IEntityFactory<Formation> _formationFactory = new DranerelFactory<Formation>();
        private readonly IEntityFactory<FormationPenetration> _formPenFactory = new DranerelFactory<FormationPenetration>();

        private Label lblPicked;
        private TextBox txtName;
        private TextBox txtVar;
        private Button cmdOK;
        private Button cmdCancel;

        public frmFormationAddEstimated()
        {
            InitializeComponent();
            // The distance is proposed on Load rather than in the constructor, because a caller
            // can set MeasureDepth and OffsetID only after construction.
            Load += frmFormationAddEstimated_Load;
        }

        /// <summary>
        /// The MD picked on the wellbore, or on the offset when OffsetID is set.
        /// </summary>
        public double MeasureDepth { get; set; }

        /// <summary>
        /// Guid.Empty means the pick was made on the wellbore.
        /// </summary>
        public Guid OffsetID { get; set; }

        private void frmFormationAddEstimated_Load(object sender, EventArgs e)
        {
            double? distance = null;
            if (OffsetID != Guid.Empty)
            {
                var offset = modMain.MemoryManager.OffsetsManager[OffsetID];
                // The zero top is the offset's top whose distance from the datum is exactly 0.
                var zeroTop = offset.FormationTops.FirstOrDefault(fp => fp.DistanceFromStratigraphicDatum == 0);
                // With an MD of 8450 and the zero top at 8400, the proposal is 50. Without a zero
                // top, the lifted subtraction gives null and the box stays empty.
                distance = MeasureDepth - zeroTop?.MeasureDepth;
                lblPicked.Text = $@"Offset {offset.Offset.Name} MD: {MeasureDepth:0.00}";
            }
            else if (MeasureDepth > 0)
            {
                // The last calculated row at or above the picked MD.
                var row = modMain.MemoryManager.CurveDataTable.Rows.Cast<DataRow>()
                    .Where(r => !Convert.IsDBNull(r[MemoryManager.TableColumns.WB_Variance_From_TSP_0]) &&
                                Convert.ToDouble(r[MemoryManager.TableColumns.MeasureDepth]) <= MeasureDepth)
                    .OrderBy(r => Convert.ToDouble(r[MemoryManager.TableColumns.MeasureDepth]))
                    .LastOrDefault();
                // If no row qualifies, for example when the pick is above the first calculated
                // depth, the distance stays null. A wellbore MD of 0 or less gives no proposal and
                // leaves the label blank.
                distance = row == null ? (double?) null : Convert.ToDouble(row[MemoryManager.TableColumns.WB_Variance_From_TSP_0]);
                lblPicked.Text = $@"Wellbore MD: {MeasureDepth:0.00}";
            }

            // The distance is rounded to two places, so 50.456 shows as 50.46. A null distance
            // clears the box.
            txtVar.Text = distance.HasValue ? Math.Round(distance.Value, 2).ToString(CultureInfo.CurrentCulture) : string.Empty;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            var name = txtName.Text.Trim();
            if (name.Length == 0 ||
                !double.TryParse(txtVar.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var distance))
            {
                MessageBox.Show(@"Enter the formation name and its distance from TSP 0.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var primary = modMain.MemoryManager.OffsetsManager.Primary;
            // The duplicate test compares each formation's SimpleName with the lower-cased typed
            // name.
            if (primary.Formations.Any(f => f.SimpleName == name.ToLower()))
            {
                MessageBox.Show($@"The primary offset already has a top named {name}.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // From here on, a failure must release the lock, which the catch block does.
            if (!CanLockMemoryManager())
            {
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                // The formation is stored first, since the top refers to it.
                var formation = _formationFactory.Create(new Formation {Name = name, OffsetID = primary.OffsetID});
                new DranerelRepository<Formation>().Save(formation);

                // With TSP 0 at 8000 and a distance of 50, the top is placed at an MD of 8050, and
                // the distance is stored with it.
                var formPen = _formPenFactory.Create(new FormationPenetration
                {
                    FormationID = formation.FormationID,
                    Formation = formation,
                    LateralID = primary.Lateral.LateralID,
                    MeasureDepth = modMain.MemoryManager.Tsp0 + distance,
                    DistanceFromStratigraphicDatum = distance
                });
                primary.AddFormPen(formPen);

                // This runs after AddFormPen, so the recalculation includes the new top. The TVD
                // fill and the persist come after it.
                modMain.FrmMainForm.CalcFormationPenetration(this, false);
                modMain.MemoryManager.FormTVD.FillTVDData(0);
                modMain.MemoryManager.Persist(this, false);
                // Reports receive the formation ID assigned by the save above.
                RptSupport.AddNewFormationToReports(formation.FormationID);
                modMain.FrmMainForm.SetSbText("Estimated top " + name + " added...", false, 1);
                modMain.FrmMainForm.CallUpdateCharts(true);
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Releases the lock taken by CanLockMemoryManager; the success path above calls no
                // Unlock.
                modMain.MemoryManager.Unlock(this);
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lblPicked = new Label {Location = new Point(12, 9), Size = new Size(260, 17)};
            txtName = new TextBox {Location = new Point(112, 32), Size = new Size(160, 20), TabIndex = 0};
            txtVar = new TextBox {Location = new Point(112, 60), Size = new Size(90, 20), TabIndex = 1};
            cmdOK = new Button {Location = new Point(116, 94), Size = new Size(75, 23), TabIndex = 2, Text = @"&OK"};
            cmdCancel = new Button {Location = new Point(197, 94), Size = new Size(75, 23), TabIndex = 3, Text = @"&Cancel", DialogResult = DialogResult.Cancel};
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += cmdCancel_Click;

            Controls.Add(new Label {Location = new Point(12, 35), AutoSize = true, Text = @"Formation name:"});
            Controls.Add(new Label {Location = new Point(12, 63), AutoSize = true, Text = @"Var from TSP 0:"});
            Controls.AddRange(new Control[] {lblPicked, txtName, txtVar, cmdOK, cmdCancel});

            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(284, 129);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmFormationAddEstimated";
            StartPosition = FormStartPosition.CenterParent;
            Text = @"Add Estimated Top";
        }
    }
}
