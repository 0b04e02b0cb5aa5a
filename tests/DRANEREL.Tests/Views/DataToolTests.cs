/*
 * Drives the program's data-tool forms against the OpenWell fixture. Each test shows a form, fills
 * its private controls found by field name, clicks a button with OpenWell.Click and checks the
 * memory manager's curve table, the repositories or the fixture's collected message texts. Dialogs
 * a click opens are handled by actions registered beforehand with OnDialog or OnFileDialog, and
 * message boxes by results queued in Answers. The fixture's timer serves both while the click is
 * still running. Values are read at 8000 ft, where the fixture's ROP curve, built as depth / 100,
 * holds 80.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;
using LatNavNet;
using Xunit;

namespace DRANEREL.Tests.Views
{
    [Collection("Database")]
    public class DataToolTests
    {
        /// <summary>
        /// Single fails the test if the combo lists no curve of that name or several.
        /// </summary>
        private static void Choose(Form form, string combo, string curve)
        {
            var box = Forms.Field<ComboBox>(form, combo);
            box.SelectedItem = box.Items.OfType<Curve>().Single(c => c.Name == curve);
        }

        [Fact]
        public void LoadUserData_FillsAUserDataCurveFromALoadedCurve()
        {
            using (new OpenWell())
            {
                var form = new frmUserCurves();
                form.Show();
                var user1 = Forms.Field<List<ComboBox>>(form, "_combos")[0];
                user1.SelectedItem = user1.Items.OfType<Curve>().Single(c => c.Name == "ROP");
                OpenWell.Click(form, "cmdOK");

                // ROP is depth / 100 in the fixture, so 80 at 8000 ft shows its values were copied
                // into the user column.
                Assert.Equal(80, OpenWell.Value(8000, "User_Data_1"));
            }
        }

        [Fact]
        public void SwitchCorrelation_MakesAnotherCurveTheGammaLogAndResetsTheAdjustedGamma()
        {
            using (var well = new OpenWell())
            {
                var form = new frmSwitchCorrelation();
                form.Show();
                Choose(form, "cboCurves", "ROP");
                // Queued before the click, because the message box appears during it and the timer
                // dequeues the answer then; with the queue empty the box would get OK.
                well.Answers.Enqueue(DialogResult.Yes);
                OpenWell.Click(form, "cmdOK");

                Assert.Equal(80, OpenWell.Value(8000, "WB_Gamma_Ray"));
                Assert.Equal(80, OpenWell.Value(8000, "WB_Adj_Gamma_Ray"));
            }
        }

        [Fact]
        public void CalculatedCurves_RefuseAFormulaThatDoesNotParseAndEvaluateOneThatDoes()
        {
            using (var well = new OpenWell())
            {
                // On a lateral logged every 0.1 ft the formula's depths come from repeated additions.
                var lateral = new DranerelRepository<Lateral>().FindById(PublicDef.gLateralNumber);
                lateral.Step = 0.1;
                lateral.ChangeState = DRANEREL.Infrastructure.Entity.ChangeState.Modified;
                new DranerelRepository<Lateral>().Save(lateral);
                var form = new frmCalculatedCurves();
                form.Show();
                Forms.Field<TextBox>(form, "txtName").Text = "GR2";
                Forms.Field<DataGridView>(form, "dgvVariables").Rows.Add("GR", "GR - ");
                // The bad formula, which ends in an operator, is saved first, so the second save
                // shows the form still works after refusing one.
                foreach (var formula in new[] { "2*GR +", "2*GR" })
                {
                    Forms.Field<TextBox>(form, "txtExpression").Text = formula;
                    OpenWell.Click(form, "cmdSave");
                }

                // Exactly one message, the failed save's; the valid formula's save raised none.
                Assert.Equal(new[] { "The formula has a syntax error or uses a name that is not a variable." }, well.Messages);
                // The fourth argument rounds both values to four decimal places before comparing
                // them.
                Assert.Equal(2 * OpenWell.Value(8000, "WB_Gamma_Ray"), OpenWell.Value(8000, "UD_GR2"), 4);
            }
        }

        [Fact]
        public void SeriesData_ImportsAFileIntoASeriesDataFileWithItsColumnsAndBlob_AndViewsItsColumnsInTheFilesOrder()
        {
            using (var well = new OpenWell())
            {
                var file = Path.Combine(well.Folder.Path, "drilling.csv");
                File.WriteAllText(file, "ID,ROP,MD,WOB,RPM,Torque,Flow,Pressure\n1,100,8000,20,60,9,500,2000\n2,110,8100,21,61,10,510,2100\n3,120,8200,22,62,11,520,2200\n");
                var form = new frmSeriesData();
                form.Show();
                // Registered before cmdAdd, which opens frmAddSeriesData; the whole import runs
                // inside this action once the timer sees that form.
                well.OnDialog<frmAddSeriesData>(add =>
                {
                    Forms.Field<TextBox>(add, "txtFile").Text = file;
                    Forms.Field<TextBox>(add, "txtName").Text = "Drilling";
                    OpenWell.Click(add, "btnParse");
                    // The headings from ROP on are selected (all rows follow), and MD, the second of them, is the index.
                    var grid = Forms.Field<DataGridView>(add, "dgvTable");
                    grid.ClearSelection();
                    // Skip(1) leaves out the ID heading, so seven headings are selected.
                    foreach (var cell in grid.Rows[0].Cells.Cast<DataGridViewCell>().Skip(1)) cell.Selected = true;
                    Forms.Field<ComboBox>(add, "cmbAxisColumn").SelectedItem = "Column3";
                    well.Answers.Enqueue(DialogResult.Yes);
                    OpenWell.Click(add, "cmdAdd");
                });
                OpenWell.Click(form, "cmdAdd");

                // Seven columns count MD among them; the three rows are the file's three data
                // lines.
                Assert.Equal("Drilling, 7 Columns and 3 Rows, Indexed by Measure Depth", Forms.Field<ListBox>(form, "lstSeriesData").GetItemText(Forms.Field<ListBox>(form, "lstSeriesData").Items[0]));
                // Six columns are stored, numbered from 0 at ROP in file order; MD, which would be
                // number 1, is missing here while it serves as the index.
                Assert.Equal(new[] { "ROP 0", "WOB 2", "RPM 3", "Torque 4", "Flow 5", "Pressure 6" },
                    new DranerelRepository<SeriesDataColumn>().FindAll().OrderBy(c => c.ColumnNumber).Select(c => c.Name + " " + c.ColumnNumber));
                // The view names each column as the file did, over the values the blob holds for it.
                string[] names = null;
                object[] row = null;
                // The first action was removed from the fixture's list when it ran, so this one
                // catches the view dialog.
                well.OnDialog<frmAddSeriesData>(view =>
                {
                    var grid = Forms.Field<DataGridView>(view, "dgvTable");
                    names = grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray();
                    // Row 1 is the second data row, ROP 110 at MD 8100.
                    row = grid.Rows[1].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();
                    view.Close();
                });
                OpenWell.Click(form, "cmdView");
                Assert.Equal(new[] { "ROP", "Measure Depth", "WOB", "RPM", "Torque", "Flow", "Pressure" }, names);
                // Cell values are the file's text, as strings, not parsed numbers.
                Assert.Equal(new object[] { "110", "8100", "21", "61", "10", "510", "2100" }, row);
            }
        }

        [Fact]
        public void PlanData_ImportsAPlanFileAsTheActivePlanAndCalculatesIt()
        {
            using (var well = new OpenWell())
            {
                var file = Path.Combine(well.Folder.Path, "plan.csv");
                // The 7900 and 9500 rows give only MD, Inc and Azi, so their TVD must come from
                // the plan calculation.
                File.WriteAllText(file, "MD,Inc,Azi,TVD,NS,EW\n0,0,0,0,0,0\n7000,0,180,7000,0,0\n7900,90,180\n9500,90,180\n");
                var form = new frmPlanData();
                form.Show();
                // Registered before cmdImport; the action types the path into the file dialog's
                // editable combo and presses Open.
                well.OnFileDialog(file);
                OpenWell.Click(form, "cmdImport");

                Assert.Equal(new[] { 7000d, 7900, 9500 }, modMain.MemoryManager.PlanData.Select(pd => pd.MeasureDepth));
                // 7572.96 is 7000 plus 572.96, the radius of a circular arc turning 90 degrees
                // over the 900 ft from 7000 to 7900; the flat leg to 9500 adds no depth.
                Assert.Equal(7572.96, modMain.MemoryManager.PlanData.Last().TrueVerticalDepth.Value, 2);
                Assert.Equal(3, Forms.Field<DataGridView>(form, "dgvPlanData").Rows.Count);
                Assert.Empty(well.Messages);
            }
        }
    }
}
