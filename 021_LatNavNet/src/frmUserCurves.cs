/*
 * Lets the user fill each user-data curve type of the current lateral from one of the lateral's
 * user curves, chosen in a combo box. On load, it reads three lists: the lateral's curves, the
 * selectable source curves in name order, and the slot types. For each slot, it preselects the
 * source that FindSource matches. On OK, only slots whose selection moved to a different curve are
 * written. AssignCurve handles each of these slots inside one database transaction. After the
 * commit, the memory manager reloads curve data, user curves are recalculated and persisted, and
 * the charts are redrawn.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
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
    /// Load user data: fills each user data curve (User Data 1 and 2, Resistivity, Density) with
    /// the data of a curve loaded for the lateral. A filled curve takes the loaded curve's name
    /// and description, which is how later data loads keep it up to date.
    /// </summary>
    internal class frmUserCurves : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmUserCurves));
        private readonly CurveService _curveService = new CurveService();
        private readonly List<ComboBox> _combos = new List<ComboBox>();
        private List<CurveType> _slotTypes;
        /// <summary>
        /// Index-aligned with _slotTypes and _combos: the source each slot matched at load, or null
        /// when the lateral has no curve of that type or no source shares its name and description.
        /// </summary>
        private List<Curve> _current;
        /// <summary>
        /// All curves of the lateral; AssignCurve appends any curve it creates, so a second new
        /// slot in the same save gets the next Ordinal rather than a duplicate.
        /// </summary>
        private List<Curve> _curves;

        private TableLayoutPanel _table;
        private Button cmdOK;
        private Button cmdCancel;

        public frmUserCurves()
        {
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmUserCurves_Load(object sender, EventArgs e)
        {
            _curves = new DranerelRepository<Curve>().FindAllByPredicate(c => c.LateralID == PublicDef.gLateralNumber).ToList();
            var sources = _curveService.GetUserCurvesByLateralID(PublicDef.gLateralNumber).OrderBy(c => c.Name).ToList();
            _slotTypes = _curveService.GetUserDataCurveTypes().ToList();
            // Computed once at load and never refreshed, so cmdOK_Click compares selections
            // against these instances by reference.
            _current = _slotTypes.Select(t => FindSource(_curves, sources, t)).ToList();

            _table.RowCount = _slotTypes.Count;
            for (var i = 0; i < _slotTypes.Count; i++)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260, DisplayMember = "DisplayDescription" };
                combo.Items.Add("(none)");
                combo.Items.AddRange(sources.Cast<object>().ToArray());
                // The cast lets ?? fall back to the "(none)" string; a matched curve is one of the
                // same instances added to Items, so the selection finds it.
                combo.SelectedItem = (object)_current[i] ?? "(none)";
                _combos.Add(combo);
                _table.Controls.Add(new Label { Text = _slotTypes[i].ToString().Replace('_', ' '), AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                _table.Controls.Add(combo, 1, i);
            }
        }

        /// <summary>
        /// The loaded curve a slot was filled from: the one with the name and description of the
        /// lateral's curve of the slot type.
        /// </summary>
        internal static Curve FindSource(IEnumerable<Curve> lateralCurves, IEnumerable<Curve> sources, CurveType slotType)
        {
            var slot = lateralCurves.FirstOrDefault(c => c.CurveType == slotType);
            // If several sources share the name and description, the first in name order is
            // returned.
            return slot == null ? null : sources.FirstOrDefault(c => c.Name == slot.Name && c.Description == slot.Description);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // "(none)" and the curve a slot already holds leave that slot as it is.
            var changes = _slotTypes.Select((t, i) => new { Type = t, Source = _combos[i].SelectedItem as Curve, Current = _current[i] })
                .Where(s => s.Source != null && s.Source != s.Current).ToList();
            if (!changes.Any())
            {
                Close();
                return;
            }

            // Returning here leaves the dialog open with its selections, and nothing has been
            // written.
            if (!CanLockMemoryManager())
                return;

            try
            {
                Cursor = Cursors.WaitCursor;
                using (var context = (DranerelContext)new DranerelRepository<Curve>().CreateEntitySession())
                using (var txn = context.BeginTransaction())
                {
                    foreach (var change in changes)
                        AssignCurve(change.Source, change.Type, _curves, txn);
                    // Commit comes only after every slot is copied; an exception skips it, and
                    // disposing the uncommitted transaction rolls all slots back.
                    txn.Commit();
                }

                // Runs only after the commit; an exception from here on is still caught below and
                // keeps the dialog open, but the database change stays.
                modMain.MemoryManager.RefreshCurveData();
                CalcEngine.CalcUserCurves();
                modMain.MemoryManager.Persist(this, false);
                modMain.FrmMainForm.SetSbText("User data loaded...");
                modMain.FrmMainForm.CallUpdateCharts(true);
                Close();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show("User data could not be loaded: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the source curve's data into the lateral's curve of the given type, creating that
        /// curve first when the lateral has none (as a calculated curve, as the memory manager
        /// creates them).
        /// </summary>
        internal static void AssignCurve(Curve source, CurveType type, IList<Curve> lateralCurves, DbContextTransaction txn)
        {
            var target = lateralCurves.FirstOrDefault(c => c.CurveType == type);
            if (target == null)
            {
                target = new DranerelFactory<Curve>().Create();
                target.CurveType = type;
                target.LateralID = source.LateralID;
                target.Name = type.ToString();
                target.Description = "Calculated Curve";
                target.IsCalculated = true;
                // Example: lateral ordinals 0 to 4 give 5; an empty list gives 0.
                target.Ordinal = lateralCurves.Any() ? lateralCurves.Max(c => c.Ordinal) + 1 : 0;
                // Saved in the caller's transaction so the new curve is rolled back with the rest
                // if a later slot fails.
                new DranerelRepository<Curve> { DbContextTransaction = txn }.Save(target);
                lateralCurves.Add(target);
            }

            // Runs for existing and new targets alike, inside the same transaction.
            new CurveService().CopyCurveData(source, target, 0.0, txn);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            _table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoScroll = true };
            cmdOK = new Button { Text = "&OK", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(208, 6) };
            cmdOK.Click += cmdOK_Click;
            cmdCancel = new Button { Text = "&Cancel", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(289, 6) };
            cmdCancel.Click += cmdCancel_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 35, Width = 370 }; // the form's width, so the right-anchored buttons stay in place
            buttons.Controls.AddRange(new Control[] { cmdOK, cmdCancel });

            Controls.Add(_table);
            Controls.Add(buttons);
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new Size(370, 175);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmUserCurves";
            Text = "Load User Data";
            Load += frmUserCurves_Load;
        }
    }
}
