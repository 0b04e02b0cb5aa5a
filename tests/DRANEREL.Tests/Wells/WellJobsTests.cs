using System.Linq;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;
using LatNavNet;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DRANEREL.Tests.Wells
{
    [Collection("Database")]
    public class WellJobsTests
    {
        private const string AssignedWells = "users/a8d22644-ae2d-4a18-bfe5-60c1006d3d9d/assignedwells.json";
        private const string LateralFolder = "laterals/8b244a45-ff25-4444-b164-12dbec99a5d0/";

        [Fact]
        public void Checkout_WritesTheSeedWellIntoItsWellFileAndMarksItCheckedOut()
        {
            using (new DataFolder())
            using (var wdms = new WdmsSession())
            {
                wdms.CheckOut();

                Assert.Equal("Hartwell Federal", new DranerelRepository<DRANEREL.Well.Entity.Well>().FindById(WdmsSession.WellID).Name);
                Assert.Equal(2, new DranerelRepository<Lateral>().FindAllByPredicate(l => true).Count());
                var gamma = new DranerelRepository<Curve>().FindAllByPredicate(c => c.LateralID == WdmsSession.LateralID).Single();
                Assert.Equal(301, new DranerelRepository<CurveDatum>().FindAllByPredicate(d => d.CurveID == gamma.CurveID).Count());
                Assert.NotEmpty(new DranerelRepository<SurveyDatum>().FindAllByPredicate(s => s.LateralID == WdmsSession.LateralID));
                Assert.Equal(3, (int)wdms.Stored(AssignedWells)[0]["AssignmentStatus"]);
            }
        }

        [Fact]
        public void SaveAndArchive_UploadTheChangesAndTheDeleteQueue_ThenArchiveReleasesAndPurgesTheWell()
        {
            using (new DataFolder())
            using (var wdms = new WdmsSession())
            {
                wdms.CheckOut();
                (modMain.MemoryManager = new LatNavNet.Custom.Classes.MemoryManager()).Initialize(WdmsSession.LateralID);
                var fault = new DranerelFactory<Fault>().Create();
                fault.LateralID = WdmsSession.LateralID;
                fault.MeasureDepth = 9100;
                new DranerelRepository<Fault>().Save(fault);
                var penetrations = new DranerelRepository<FormationPenetration>();
                var deleted = penetrations.FindAllByPredicate(fp => fp.LateralID == WdmsSession.LateralID).First();
                penetrations.Delete(deleted);
                new DeleteQueueClientService().AddItemToDeleteQueue(WdmsSession.LateralID, DeleteQueueItemType.FormationPenetrations, deleted.FormationPenetrationID);

                Assert.True(WdmsSession.Run(new frmWellCheckin(WdmsSession.WellID) { IsCheckin = false, DataState = PublicDef.DataState, DataStateC = new clsDataState() }).WasSaved);

                Assert.Contains(wdms.Stored(LateralFolder + "faults.json"), f => (string)f["FaultID"] == fault.FaultID.ToString());
                Assert.DoesNotContain(wdms.Stored(LateralFolder + "formationpenetrations.json"), fp => (string)fp["FormationPenetrationID"] == deleted.FormationPenetrationID.ToString());
                Assert.Single(wdms.Stored(LateralFolder + "footagelogs.json"));
                Assert.NotEqual(JTokenType.Null, wdms.Stored(AssignedWells)[0]["LastSyncUp"].Type);

                Assert.True(WdmsSession.Run(new frmWellCheckin(WdmsSession.WellID) { IsCheckin = true, DataState = PublicDef.DataState, DataStateC = new clsDataState() }).WasSaved);
                DbTools.PurgeWellFromDBAsync(WdmsSession.WellID, WdmsSession.LateralID).Wait();

                Assert.Equal(32, (int)wdms.Stored(AssignedWells)[0]["DataStatusFlags"]);
                Assert.Empty(new WellRepository().GetWellDatabases());
            }
        }
    }
}
