/*
 * Lists the plans of the lateral in PublicDef.gLateralNumber, active first and then by name, and
 * shows the readings of the selected plan in a second grid. Import parses the chosen file with
 * ReadPlanFile, locks the memory manager, and saves the result with SavePlan in one transaction.
 * It then reinitializes the memory manager's data objects, calculates the plans, persists, updates
 * the main form and reloads both grids. Parse and save errors are logged and shown, and the grids
 * stay as they were.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using General.Utilities;
using log4net;

namespace LatNavNet
{
    /// <summary>
    /// Plan data: the open lateral's plans and the readings of the selected plan. Import reads a
    /// delimited plan file (MD, Inc, Azi, then TVD, N/S and E/W taken from the first row only, as
    /// the server's PlanDataReader stores them) into a new active plan, and the plans are then
    /// recalculated.
    /// </summary>
    internal class frmPlanData : FormBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(frmPlanData));
        private readonly DranerelRepository<Plan> _planRepository = new DranerelRepository<Plan>();

        private DataGridView dgvPlans;
        private DataGridView dgvPlanData;
        private Button cmdImport;
        private Button cmdClose;

        public frmPlanData()
        {
            InitializeComponent();
        }

        protected override Point? DefaultLocation => GetLocationCenter();

        private void frmPlanData_Load(object sender, EventArgs e)
        {
            LoadPlans();
        }

        private void LoadPlans()
        {
            dgvPlans.DataSource = _planRepository.FindAllByPredicate(p => p.LateralID == PublicDef.gLateralNumber)
                .OrderByDescending(p => p.IsActive).ThenBy(p => p.Name)
                .Select(p => new { p.Name, Active = p.IsActive, Created = p.CreateDate, p.PlanID }).ToList();
            // PlanID stays in the data as a hidden column so ShowPlanData can read the selected
            // plan's ID.
            dgvPlans.Columns["PlanID"].Visible = false;
            ShowPlanData();
        }

        private void ShowPlanData()
        {
            // With no selected row, the ID is null and the readings query runs with a null plan
            // ID.
            var planID = dgvPlans.CurrentRow?.Cells["PlanID"].Value as Guid?;
            dgvPlanData.DataSource = new PlanDataRepository().FindAllByPredicate(pd => pd.PlanID == planID)
                .OrderBy(pd => pd.MeasureDepth)
                .Select(pd => new { MD = pd.MeasureDepth, Inc = pd.Inclination, Azi = pd.Azimuth, TVD = pd.TrueVerticalDepth, NS = pd.NorthSouth, EW = pd.EastWest, VS = pd.VerticalSection, DLS = pd.DogLegSeverity, BUR = pd.BuildupRate })
                .ToList();
            foreach (DataGridViewColumn column in dgvPlanData.Columns)
                column.DefaultCellStyle.Format = "0.00";
        }

        private void dgvPlans_SelectionChanged(object sender, EventArgs e)
        {
            ShowPlanData();
        }

        private void cmdImport_Click(object sender, EventArgs e)
        {
            string fileName;
            using (var dialog = new OpenFileDialog { Title = "Import Plan Data", Filter = "Plan files (*.csv;*.txt)|*.csv;*.txt|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                fileName = dialog.FileName;
            }

            try
            {
                // The file is parsed before the memory manager is locked, so a bad file fails
                // without taking the lock. If the lock is refused, the method returns and the
                // finally block still resets the cursor.
                var planData = ReadPlanFile(ExcelConverter.ConvertDelimFileToDataTable(fileName));
                if (!CanLockMemoryManager())
                    return;
                Cursor = Cursors.WaitCursor;
                // The plan is named after the file. For example, "Well 7 plan.csv" becomes "Well 7
                // plan".
                SavePlan(Path.GetFileNameWithoutExtension(fileName), planData);

                // The memory manager takes the new active plan, which is then calculated.
                modMain.MemoryManager.InitDataObjects();
                CalcEngine.CalculatePlanData();
                modMain.MemoryManager.Persist(this, false);
                modMain.FrmMainForm.SetSbText("Plan data imported...");
                modMain.FrmMainForm.CallUpdateCharts(true);
                // The new plan is active, and a descending sort on the active flag puts true
                // first, so it appears at the top.
                LoadPlans();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                MessageBox.Show("The plan file could not be imported: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Rows whose first column is not a depth above 0 (headings, surface rows) are skipped.
        /// </summary>
        internal static List<PlanDatum> ReadPlanFile(DataTable table)
        {
            var planData = new List<PlanDatum>();
            var factory = new DranerelFactory<PlanDatum>();
            foreach (DataRow row in table.Rows)
            {
                double md;
                // A heading such as "MD" fails to parse, and "0" fails the depth test. "NaN"
                // parses but is also skipped because !(md > 0) is true for it, which a plain md <=
                // 0 test would not catch.
                if (!double.TryParse(Convert.ToString(row[0]), out md) || !(md > 0))
                    continue;
                var pd = factory.CreateForBulkInsert(x => x.PlanDataID = Guid.NewGuid());
                pd.MeasureDepth = md;
                // Inclination and azimuth are required. A blank or non-numeric value throws and
                // aborts the whole import, with the message shown by the import handler.
                pd.Inclination = double.Parse(Convert.ToString(row[1]));
                pd.Azimuth = double.Parse(Convert.ToString(row[2]));
                // The check is on the first accepted row, the first with a positive depth, not on
                // the first row of the file. Later rows leave these three values unset.
                if (planData.Count == 0)
                {
                    pd.TrueVerticalDepth = OptionalValue(row, 3);
                    pd.NorthSouth = OptionalValue(row, 4);
                    pd.EastWest = OptionalValue(row, 5);
                }
                planData.Add(pd);
            }

            if (planData.Count == 0)
                throw new Exception("There are no records to import from this file.");
            // Depths are compared exactly. For example, 1000 and 1000.0 are duplicates, but 1000
            // and 1000.0001 are not.
            if (planData.GroupBy(pd => pd.MeasureDepth).Any(g => g.Count() > 1))
                throw new Exception("There is a duplicated measure depth in this file. Please resolve this issue then try reprocessing the file.");
            return planData;
        }

        private static double? OptionalValue(DataRow row, int column)
        {
            // A missing column or a blank cell gives null. For example, a three-column file
            // imports with no TVD, N/S or E/W.
            var text = column < row.Table.Columns.Count ? Convert.ToString(row[column]) : "";
            return text.Trim().Length == 0 ? (double?)null : double.Parse(text);
        }

        /// <summary>
        /// Saves the readings as the lateral's new active plan; every earlier plan becomes
        /// inactive.
        /// </summary>
        internal static Plan SavePlan(string name, IList<PlanDatum> planData)
        {
            var planRepository = new DranerelRepository<Plan>();
            using (var context = (DranerelContext)planRepository.CreateEntitySession())
            using (var txn = context.BeginTransaction())
            {
                planRepository.DbContextTransaction = txn;
                var existingPlans = planRepository.FindAllByPredicate(p => p.LateralID == PublicDef.gLateralNumber, txn).ToList();
                foreach (var ep in existingPlans)
                {
                    // Every plan of the lateral is marked Modified and set inactive, including
                    // plans that were already inactive.
                    ep.ChangeState = ChangeState.Modified;
                    ep.IsActive = false;
                }
                // Deactivating the old plans and adding the new one share one transaction, so the
                // commit switches the active plan in a single step.
                planRepository.SaveAll(existingPlans, txn);

                var plan = new DranerelFactory<Plan>().Create();
                plan.LateralID = PublicDef.gLateralNumber;
                plan.IsActive = true;
                plan.Name = name;
                planRepository.Save(plan, txn);

                // Each reading is tied to the new plan's ID before the bulk insert.
                foreach (var pd in planData)
                    pd.PlanID = plan.PlanID;
                new PlanDataRepository { DbContextTransaction = txn }.BulkInsert(planData.OrderBy(pd => pd.PlanDataID));
                // If anything before this line throws, nothing is committed, and the earlier
                // active plan and its readings stay as they were.
                txn.Commit();
                return plan;
            }
        }

        private void cmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            dgvPlans = new DataGridView
            {
                Dock = DockStyle.Top, Height = 120, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            dgvPlans.SelectionChanged += dgvPlans_SelectionChanged;
            dgvPlanData = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            cmdImport = new Button { Text = "&Import...", Size = new Size(75, 23), Location = new Point(6, 6) };
            cmdImport.Click += cmdImport_Click;
            cmdClose = new Button { Text = "&Close", Size = new Size(75, 23), Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(553, 6) };
            cmdClose.Click += cmdClose_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 35, Width = 634 }; // the form's width, so the right-anchored buttons stay in place
            buttons.Controls.AddRange(new Control[] { cmdImport, cmdClose });

            Controls.Add(dgvPlanData);
            Controls.Add(dgvPlans);
            Controls.Add(buttons);
            CancelButton = cmdClose;
            ClientSize = new Size(634, 420);
            Name = "frmPlanData";
            Text = "Plan Data";
            Load += frmPlanData_Load;
        }
    }
}
