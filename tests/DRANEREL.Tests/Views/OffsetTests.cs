using System;
using System.Data;
using System.Linq;
using LatNavNet;
using Xunit;

namespace DRANEREL.Tests.Views
{
    [Collection("Database")]
    public class OffsetTests
    {
        [Fact]
        public void OffsetWells_SetThePrimaryCarryingTheVarianceFindATspAndViewFormationsAndReadings()
        {
            using (var well = new OpenWell())
            {
                var second = modMain.MemoryManager.OffsetsManager.GetAll().Single(o => !o.IsPrimary).OffsetID;
                var view = new frmOffsetInfoView();
                view.Show();
                view.dtgOffsetInfo.Row = ((DataTable)view.dtgOffsetInfo.DataSource).Rows.IndexOf(((DataTable)view.dtgOffsetInfo.DataSource).Rows.Cast<DataRow>().Single(r => (Guid)r["OffsetID"] == second));
                OpenWell.Click(view, "btnSetPrimaryOffset");

                Assert.Equal(second, modMain.MemoryManager.OffsetsManager.Primary.OffsetID);
                Assert.Contains("Offset was successfully set as primary.", well.Messages);
                // The old primary's target top is 10 above the new one's, so the variance keeps
                // the lateral where it was.
                Assert.Equal(-10, DbTools.GetVariance(second, PublicDef.gLateralNumber));

                var tsp = new frmTSPFind(second);
                tsp.Show();
                tsp.txtOffsetMD.Text = "7590";
                tsp.cmdOK.PerformClick();
                Assert.Equal("10", tsp.txtTSP.Text);

                var formations = new frmOffsetFormsView(second);
                formations.Show();
                Assert.Equal(3, ((DataTable)formations.dtgOffsetFormation.DataSource).Rows.Count);
                var readings = new frmOffsetReadingsView(second);
                readings.Show();
                Assert.Equal(151, readings.Controls.OfType<System.Windows.Forms.DataGridView>().Single().Rows.Count);
            }
        }
    }
}
