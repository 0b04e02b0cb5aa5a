/*
 * Tests drive the desktop client's well workflows end to end, with each test wrapping its work in
 * a DataFolder and a WdmsSession inside using blocks so both are disposed when it ends. Most tests
 * first check out the seed well through the session and then invoke private form handlers by name
 * with Forms.Call. Because the handlers finish later, each test pumps messages with
 * Forms.PumpUntil until a visible result appears. WdmsSession.Answer scopes the reply to any
 * dialog. Assertions read both the local repositories and the JSON the session stores, through
 * wdms.Stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using DRANEREL.Application.Rest;
using DRANEREL.Licensing.DataAccess;
using DRANEREL.Licensing.Entity;
using DRANEREL.Application.Client.Db;
using DRANEREL.Application.Transfer.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;
using LatNavNet;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DRANEREL.Tests.Wells
{
    /// <summary>
    /// xUnit never runs tests of one collection in parallel, which matters because these tests
    /// share static state such as PublicDef, modMain.MemoryManager and the well databases.
    /// </summary>
    [Collection("Database")]
    public class WellJobsTests
    {
        /// <summary>
        /// The tests always read entry 0 of this stored list, so they rely on the seed well being
        /// its first entry.
        /// </summary>
        private const string AssignedWells = "users/a8d22644-ae2d-4a18-bfe5-60c1006d3d9d/assignedwells.json";
        /// <summary>
        /// This is built once, from the static LateralID, when the type is initialised. Lateral
        /// files such as faults.json are stored under this prefix.
        /// </summary>
        private static readonly string LateralFolder = $"laterals/{WdmsSession.LateralID}/";

        /// <summary>A new fault of the checked-out lateral at 9100 ft, saved to the well file.</summary>
        private static Fault SaveFault()
        {
            // The depth 9100 lies past the 9000 passed in a command in CheckForNewData, whose test
            // expects this fault to be removed. Every caller checks the well out before saving.
            var fault = new DranerelFactory<Fault>().Create();
            fault.LateralID = WdmsSession.LateralID;
            fault.MeasureDepth = 9100;
            new DranerelRepository<Fault>().Save(fault);
            return fault;
        }

        [Fact]
        public void Checkout_WritesTheSeedWellIntoItsWellFileAndMarksItCheckedOut()
        {
            using (new DataFolder())
            using (var wdms = new WdmsSession())
            {
                wdms.CheckOut();

                Assert.Equal("Hartwell Federal", new DranerelRepository<DRANEREL.Well.Entity.Well>().FindById(WdmsSession.WellID).Name);
                // The predicate accepts every lateral, so this counts all laterals in the well
                // file and not only the checked-out one.
                Assert.Equal(2, new DranerelRepository<Lateral>().FindAllByPredicate(l => true).Count());
                // Single also asserts that exactly one curve belongs to the lateral.
                var gamma = new DranerelRepository<Curve>().FindAllByPredicate(c => c.LateralID == WdmsSession.LateralID).Single();
                Assert.Equal(301, new DranerelRepository<CurveDatum>().FindAllByPredicate(d => d.CurveID == gamma.CurveID).Count());
                Assert.NotEmpty(new DranerelRepository<SurveyDatum>().FindAllByPredicate(s => s.LateralID == WdmsSession.LateralID));
                // A status of 3 is expected for the first assigned well once checkout completes.
                Assert.Equal(3, (int)wdms.Stored(AssignedWells)[0]["AssignmentStatus"]);
            }
        }

        [Fact]
        public void SaveAndArchive_UploadTheChangesAndTheDeleteQueue_ThenArchiveReleasesAndPurgesTheWell_WhichChecksOutAgain()
        {
            using (new DataFolder())
            using (var wdms = new WdmsSession())
            {
                wdms.CheckOut();
                (modMain.MemoryManager = new LatNavNet.Custom.Classes.MemoryManager()).Initialize(WdmsSession.LateralID);
                var fault = SaveFault();
                var penetrations = new DranerelRepository<FormationPenetration>();
                // First throws if the seed lateral has no penetrations, so the seed data must hold
                // at least one.
                var deleted = penetrations.FindAllByPredicate(fp => fp.LateralID == WdmsSession.LateralID).First();
                penetrations.Delete(deleted);
                // The queued entry makes the upload drop the penetration from the stored file,
                // which the DoesNotContain assertion checks.
                new DeleteQueueClientService().AddItemToDeleteQueue(WdmsSession.LateralID, DeleteQueueItemType.FormationPenetrations, deleted.FormationPenetrationID);

                // IsCheckin is false, so the form saves without checking in. The test requires
                // WasSaved to be true.
                Assert.True(WdmsSession.Run(new frmWellCheckin(WdmsSession.WellID) { IsCheckin = false, DataState = PublicDef.DataState, DataStateC = new clsDataState() }).WasSaved);

                Assert.Contains(wdms.Stored(LateralFolder + "faults.json"), f => (string)f["FaultID"] == fault.FaultID.ToString());
                Assert.DoesNotContain(wdms.Stored(LateralFolder + "formationpenetrations.json"), fp => (string)fp["FormationPenetrationID"] == deleted.FormationPenetrationID.ToString());
                Assert.Single(wdms.Stored(LateralFolder + "footagelogs.json"));
                // A successful save leaves LastSyncUp non-null in the stored assignment.
                Assert.NotEqual(JTokenType.Null, wdms.Stored(AssignedWells)[0]["LastSyncUp"].Type);

                using (WdmsSession.Answer(DialogResult.Yes))
                {
                    // The handler is called by name with a null sender. Pumping stops once no
                    // local well database remains.
                    Forms.Call(modMain.FrmMainForm, "archiveWellToServerToolStripMenuItem_Click", null, EventArgs.Empty);
                    Forms.PumpUntil(() => !new WellRepository().GetWellDatabases().Any());
                }

                // The archive leaves the stored flags at exactly 32.
                Assert.Equal(32, (int)wdms.Stored(AssignedWells)[0]["DataStatusFlags"]);
                Assert.Empty(new WellRepository().GetWellDatabases());

                // The saved well checks out again, with what was saved.
                wdms.CheckOut();
                // Single proves the saved fault returns once and only once.
                Assert.Equal(fault.FaultID, new DranerelRepository<Fault>().FindAllByPredicate(f => f.LateralID == WdmsSession.LateralID).Single().FaultID);
            }
        }
    
        [Fact]
        public void AssignedWells_ListsTheServersWellWithItsLocalCopy_AndDeleteRemovesItHereAndMarksItOnTheServer()
        {
            using (new DataFolder())
            using (var wdms = new WdmsSession())
            {
                wdms.CheckOut();
                var form = new frmAssignedWells();
                form.Show();
                var grid = (C1TrueDBGrid)form.Controls.Find("dtgAssignedWells", true).Single();
                // The grid gets its DataSource later, so the assertions wait until it is set.
                Forms.PumpUntil(() => grid.DataSource != null);

                // The grid is indexed by row and by column caption.
                Assert.Equal("CheckedOut", grid[0, "Status"]);
                Assert.Equal("Yes", grid[0, "On Local Client"]);
                using (WdmsSession.Answer(DialogResult.OK))
                    Forms.Call(form, "DeleteWellASync", 0);

                Assert.Empty(new WellRepository().GetWellDatabases());
                Assert.Equal(512, (int)wdms.Stored(AssignedWells)[0]["DataStatusFlags"]);
                // The same grid row updates in place once the local copy is gone.
                Assert.Equal("No", grid[0, "On Local Client"]);
                // The form is not in a using block, so it is disposed here.
                form.Dispose();
            }
        }

        [Fact]
        public void CheckForNewData_RunsTheServersCommandsAndDownloadsTheFlaggedSurveys()
        {
            using (new DataFolder())
            using (var wdms = new WdmsSession())
            {
                wdms.CheckOut();
                (modMain.MemoryManager = new LatNavNet.Custom.Classes.MemoryManager()).Initialize(WdmsSession.LateralID);
                var fault = SaveFault();
                // The mutation lambda appends an unprocessed command of type 9 whose parameters
                // are the well ID and 9000.
                wdms.Store("clientcommands.json", list => ((JArray)list).Add(new JObject { ["ClientCommandID"] = Guid.NewGuid(), ["WellID"] = WdmsSession.WellID, ["CommandType"] = 9, ["Parameters"] = WdmsSession.WellID + ",9000", ["IsProcessed"] = false }));
                // The offset goes as well; its formation is first no longer the well's datum.
                var offset = new DranerelRepository<Offset>().FindAll().Single();
                var lateral = new DranerelRepository<Lateral>().FindById(WdmsSession.LateralID);
                lateral.StratigraphicDatumID = null;
                lateral.ChangeState = DRANEREL.Infrastructure.Entity.ChangeState.Modified;
                new DranerelRepository<Lateral>().Save(lateral);
                // This second command carries the well ID and the offset's ID.
                wdms.Store("clientcommands.json", list => ((JArray)list).Add(new JObject { ["ClientCommandID"] = Guid.NewGuid(), ["WellID"] = WdmsSession.WellID, ["CommandType"] = 5, ["Parameters"] = WdmsSession.WellID + "," + offset.OffsetID, ["IsProcessed"] = false }));
                wdms.Store(LateralFolder + "surveydatum.json", list =>
                {
                    // Cloning the last stored survey keeps all its other fields. Only the ID and
                    // depth change.
                    var survey = (JObject)list.Last.DeepClone();
                    survey["SurveyDataID"] = Guid.NewGuid();
                    survey["MeasureDepth"] = 10050.0;
                    ((JArray)list).Add(survey);
                });
                // The flags are set to 2 here. The wait below ends only once they read 0 and no
                // frmLateralSelect form is open.
                wdms.Store(AssignedWells, list => list[0]["DataStatusFlags"] = 2);

                using (WdmsSession.Answer(DialogResult.OK))
                {
                    Forms.Call(modMain.FrmMainForm, "btnCheckForNewData_Click", null, EventArgs.Empty);
                    Forms.PumpUntil(() => (int)wdms.Stored(AssignedWells)[0]["DataStatusFlags"] == 0 && !System.Windows.Forms.Application.OpenForms.OfType<frmLateralSelect>().Any());
                }

                // Entry 0 is the first command added, the one of type 9.
                Assert.True((bool)wdms.Stored("clientcommands.json")[0]["IsProcessed"]);
                Assert.Null(new DranerelRepository<Fault>().FindById(fault.FaultID));
                // Value throws if the offset has no WellLocationID, so the seed offset must have
                // one.
                Assert.Null(new DranerelRepository<WellLocation>().FindById(offset.WellLocationID.Value));
                // Max over the lateral's surveys reads 10050, which proves the cloned survey
                // arrived and is the deepest.
                Assert.Equal(10050, new DranerelRepository<SurveyDatum>().FindAllByPredicate(sd => sd.LateralID == WdmsSession.LateralID).Max(sd => sd.MeasureDepth));
            }
        }

        [Fact]
        public void ImportOnline_UploadsTheFilesAndDownloadsTheGammaAndSurveyTheyBring()
        {
            using (var folder = new DataFolder())
            using (var wdms = new WdmsSession())
            {
                wdms.CheckOut();
                (modMain.MemoryManager = new LatNavNet.Custom.Classes.MemoryManager()).Initialize(WdmsSession.LateralID);
                // The input files are written inside the temporary data folder.
                var survey = Path.Combine(folder.Path, "survey.csv");
                File.WriteAllText(survey, "MD,Inc,Azi\n10050,90.5,180.2\n");
                var las = Path.Combine(folder.Path, "gamma.las");
                // LAS 2.0 text with two depth steps: 10010 has gamma 70.5 and 10020 has 71.25.
                File.WriteAllText(las, "~Version Information\n VERS.  2.0 : CWLS LOG ASCII STANDARD\n WRAP.  NO  : One line per depth step\n" +
                    "~Well Information\n STRT.FT  10010.0 : START DEPTH\n STOP.FT  10020.0 : STOP DEPTH\n STEP.FT  10.0 : STEP\n NULL.  -999.25 : NULL VALUE\n" +
                    "~Curve Information\n DEPT.FT  : Measured depth\n GR  .API  : Gamma ray\n~A\n10010.0 70.5\n10020.0 71.25\n");
                // The imported gamma is looked up by this fixed curve ID, not by lateral.
                var gamma = new Guid("aa93d5aa-f541-4b5c-8570-d4dae3d475d2");

                using (WdmsSession.Answer(DialogResult.OK))
                {
                    // The LAS path comes first and the CSV path second in the file list.
                    Forms.Call(modMain.FrmMainForm, "UploadFiles", null, EventArgs.Empty, new[] { las, survey });
                    Forms.PumpUntil(() => (int)wdms.Stored(AssignedWells)[0]["DataStatusFlags"] == 0 && !System.Windows.Forms.Application.OpenForms.OfType<frmLateralSelect>().Any());
                }

                // Both input files end up in the lateral's uploads folder under the session data
                // path.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(wdms.DataPath, LateralFolder, "uploads")).Length);
                // 71.25 is the second LAS row, at depth 10020.
                Assert.Equal(71.25, new DranerelRepository<CurveDatum>().FindByPredicate(d => d.CurveID == gamma && d.Depth == 10020).Value);
                // 90.5 is the inclination on the single CSV row, at MD 10050.
                Assert.Equal(90.5, new DranerelRepository<SurveyDatum>().FindByPredicate(sd => sd.LateralID == WdmsSession.LateralID && sd.MeasureDepth == 10050).Inclination);
            }
        }

        [Fact]
        public void OpenWdms_LogsInWithASecurityTokenTheServerGave()
        {
            using (new DataFolder())
            using (var wdms = new WdmsSession())
            {
                // Passing a Type calls the static method. The result is cast to string.
                var url = (string)Forms.Call(typeof(frmMain), "GetLoginUrlAsync");

                // The expected URL carries the first stored token, URL-encoded.
                Assert.Equal(RestClientService.WDMSUrl + "/home/login?tokenString=" + System.Net.WebUtility.UrlEncode((string)wdms.Stored("tokens.json")[0]["Token"]), url);
            }
        }

        [Fact]
        public void CheckoutLicence_IsRefusedByTheServerAndNothingIsCheckedOut()
        {
            using (new DataFolder())
            using (new WdmsSession())
            using (var form = new frmCheckoutLicense())
            {
                form.Show();
                // The first Button in the form's top-level controls is taken as the check-out
                // button.
                var checkOut = form.Controls.OfType<Button>().First();
                using (WdmsSession.Answer(DialogResult.OK))
                {
                    Forms.Call(form, "cmdOK_Click", checkOut, EventArgs.Empty);
                    // The button being enabled again marks the end of the refused request.
                    Forms.PumpUntil(() => checkOut.Enabled);
                }

                Assert.False(PublicDef.ClientLicense.IsCheckedOut);
                // After the refusal the form stays open.
                Assert.True(form.Visible);
                Assert.Null(new LicensingRepository<ClientLicense>().FindByPredicate(cl => cl.IsCheckedOut));
            }
        }

        [Fact]
        public void Exit_WithAnAssignedWellOpenOnline_AsksToSaveAndRemovesTheLocalLicence()
        {
            using (new DataFolder())
            using (new WdmsSession())
            {
                // A licence is saved for the current user and installed in PublicDef, and the seed
                // well is set as current without a checkout.
                var license = new LicensingFactory<ClientLicense>().Create();
                license.UserID = PublicDef.gUserID;
                new LicensingRepository<ClientLicense>().Save(license);
                PublicDef.ClientLicense = license;
                PublicDef.gWellID = WdmsSession.WellID;

                // The save prompt is answered No.
                using (WdmsSession.Answer(DialogResult.No))
                    Forms.Call(modMain.FrmMainForm, "FrmMainExit", new object[] { null });

                // On exit the local licence row is deleted.
                Assert.Null(new LicensingRepository<ClientLicense>().FindById(license.ClientLicenseID));
            }
        }
    }
}
