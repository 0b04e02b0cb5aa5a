/*
 * Loads every curve of the open lateral and the user curves that can act as sources, and
 * preselects the one the gamma curve was copied from. On OK it copies the chosen source into the
 * gamma curve inside one database transaction. Only after the commit does it refresh the in-memory
 * curve data, relog the gamma, persist and redraw, in that order, so each step works from what the
 * step before it left. Failures are logged and shown, and the dialog then stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Switch correlation: makes another curve loaded for the lateral its correlation (gamma ray)
    /// log. The curve's data is copied into the lateral's gamma curve, and the adjusted gamma and
    /// up and down logs start again from it.
    /// </summary>
    internal class frmSwitchCorrelation : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmSwitchCorrelation));
        /// <summary>
        /// All curves of the lateral, read once at load and passed to both FindSource and
        /// AssignCurve.
        /// </summary>
        private List<Curve> _curves;
        /// <summary>
        /// The source found at load. Choosing it again on OK closes the dialog without writing
        /// anything.
        /// </summary>
        private Curve _current;

        private ComboBox cboCurves;
        private Button cmdOK;
        private Button cmdCancel;

        public frmSwitchCorrelation()
        {
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmSwitchCorrelation_Load(object sender, EventArgs e)
        {
            _curves = new DranerelRepository<Curve>().FindAllByPredicate(c => c.LateralID == PublicDef.gLateralNumber).ToList();
            var sources = new CurveService().GetUserCurvesByLateralID(PublicDef.gLateralNumber).OrderBy(c => c.Name).ToList();
            // The gamma curve carries the name and description of the curve it was copied from.
            _current = frmUserCurves.FindSource(_curves, sources, CurveType.WB_Gamma_Ray);

            cboCurves.DataSource = sources;
            cboCurves.DisplayMember = "DisplayDescription";
            cboCurves.SelectedItem = _current;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            var source = cboCurves.SelectedItem as Curve;
            if (source == null || source == _current)
            {
                Close();
                return;
            }

            if (MessageBox.Show($"Use {source.DisplayDescription} as the correlation log?\nThe adjusted gamma is reset to the new log.",
                    Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // If the memory manager cannot be locked, nothing has been written yet, so returning
            // leaves the dialog open.
            if (!CanLockMemoryManager())
                return;

            try
            {
                Cursor = Cursors.WaitCursor;
                using (var context = (DranerelContext)new DranerelRepository<Curve>().CreateEntitySession())
                using (var txn = context.BeginTransaction())
                {
                    frmUserCurves.AssignCurve(source, CurveType.WB_Gamma_Ray, _curves, txn);
                    // Commit runs only if AssignCurve returns normally. An exception skips it, and
                    // the using blocks then dispose of the uncommitted transaction.
                    txn.Commit();
                }

                modMain.MemoryManager.RefreshCurveData();
                CalcEngine.RelogGamma();
                modMain.MemoryManager.Persist(this, false);
                modMain.FrmMainForm.SetSbText("Correlation log switched...");
                modMain.FrmMainForm.CallUpdateCharts(true);
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show("The correlation log could not be switched: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
            var label = new Label { Text = "Correlation log:", AutoSize = true, Location = new Point(10, 15) };
            cboCurves = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 12), Width = 260 };
            cmdOK = new Button { Text = "&OK", Size = new Size(75, 23), Location = new Point(204, 48) };
            cmdOK.Click += cmdOK_Click;
            cmdCancel = new Button { Text = "&Cancel", Size = new Size(75, 23), Location = new Point(285, 48) };
            cmdCancel.Click += cmdCancel_Click;

            Controls.AddRange(new Control[] { label, cboCurves, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(372, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmSwitchCorrelation";
            Text = "Switch Correlation";
            Load += frmSwitchCorrelation_Load;
        }
    }
}
