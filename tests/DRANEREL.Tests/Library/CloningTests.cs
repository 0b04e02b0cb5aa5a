/*
 * Exercises the server's well and lateral services against a seeded server database. One test
 * clones a well, makes a side track, links an extra offset, then deletes the well and its clones
 * and checks what survives. The other clones a range of a lateral's gamma into a new offset. Each
 * test builds its own DataFolder from server.db and seeds it through ServerData with a blob folder
 * inside it, so disposing the folder removes the database and the blobs together.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.FileStore;
using DRANEREL.Well.Entity;
using LibraryServices;
using Xunit;
using WellEntity = DRANEREL.Well.Entity.Well;

namespace DRANEREL.Tests.Library
{
    /// <summary>
    /// Joins the Database collection so these tests run one at a time with the others in it, since
    /// DataFolder repoints the process-wide DataDirectory that a parallel test would overwrite.
    /// </summary>
    [Collection("Database")]
    public class CloningTests
    {
        [Fact]
        public async Task CloneWell_CopiesTheWellWithItsDataAndDeleteWellAndClonesPurgesThemAgain()
        {
            using (var folder = new DataFolder("server.db"))
            {
                var data = ServerData.Seed(Path.Combine(folder.Path, "blobs"));
                var wells = new WellService();

                // Both copies come from the same seeded well, yet the clone's lateral ends up with
                // five curve rows and the side track's with only three, as the counts below check.
                var cloneID = wells.CloneWell(data.WellID, "Smith", "1H", "B", data.Blobs);
                var sideTrackID = wells.CreateSideTrack(data.WellID, "Smith", "1H", "A", "ST1", 8020, data.Blobs);

                var lateralID = new DranerelRepository<Lateral>().FindByPredicate(l => l.WellID == cloneID).LateralID;
                var sideTrackLateralID = new DranerelRepository<Lateral>().FindByPredicate(l => l.WellID == sideTrackID).LateralID;
                var series = new DranerelRepository<SeriesDataFile>().FindByPredicate(f => f.LateralID == lateralID);
                Assert.Equal(5, CurveDataRepositoryHelper.Get().QueryAll(lateralID).Count());
                Assert.Equal(3, CurveDataRepositoryHelper.Get().QueryAll(sideTrackLateralID).Count());
                Assert.Equal(3, new DranerelRepository<SurveyDatum>().FindAllByPredicate(s => s.LateralID == lateralID).Count());
                // The clone's series file path holds a JSON blob identifier; its blob must exist
                // now and be gone after the purge.
                Assert.True(data.Blobs.GetBlobExists(BlobIdentifier.FromJson(series.FilePath)));
                Assert.Equal(CloneType.WellClone, new DranerelRepository<Clone>().FindByPredicate(c => c.ClonedID == cloneID && c.OriginalID == data.WellID).CloneType);

                // The well also has an offset of its own beside Jones, which the side track shares.
                var ownLocation = new DranerelFactory<WellLocation>().Create();
                new DranerelRepository<WellLocation>().Save(ownLocation);
                var ownOffset = new DranerelFactory<Offset>().Create();
                ownOffset.WellLocationID = ownLocation.WellLocationID;
                ownOffset.Name = "Brown";
                new DranerelRepository<Offset>().Save(ownOffset);
                // Brown is linked to the original well and the seeded offset to the side track, so
                // the purge has to remove one and keep the other.
                foreach (var (wellID, offsetID) in new[] { (data.WellID, ownOffset.OffsetID), (sideTrackID, data.OffsetID) })
                {
                    var link = new DranerelFactory<WellOffset>().Create();
                    link.WellID = wellID;
                    link.OffsetID = offsetID;
                    new DranerelRepository<WellOffset>().Save(link);
                }

                await wells.DeleteWellAndClonesAsync(data.Blobs, data.WellID);

                // The original and its clone are deleted, but the side track is not purged with
                // them.
                Assert.Equal(new[] { sideTrackID }, new DranerelRepository<WellEntity>().FindAll().Select(w => w.WellID));
                Assert.False(data.Blobs.GetBlobExists(BlobIdentifier.FromJson(series.FilePath)));
                // The offsets the side track uses stay; the well's own offset and every location
                // that only the purged wells and offsets used go.
                Assert.Equal(new DranerelRepository<WellOffset>().FindAllByPredicate(wo => wo.WellID == sideTrackID).Select(wo => wo.OffsetID).OrderBy(id => id), new DranerelRepository<Offset>().FindAll().Select(o => o.OffsetID).OrderBy(id => id));
                // A location that neither a well nor an offset uses any more should have gone with
                // the purge.
                Assert.Empty(new DranerelRepository<WellLocation>().FindAllByPredicate(wl => !wl.Wells.Any() && !wl.Offsets.Any()));
            }
        }

        [Fact]
        public void CloneIntoOffset_MakesAnOffsetOfTheLateralWithItsGammaIndexedByTheTvdItCalculates()
        {
            using (var folder = new DataFolder("server.db"))
            {
                var data = ServerData.Seed(Path.Combine(folder.Path, "blobs"));

                // The lateral has no TVD-indexed gamma of its own, so the clone derives TVD from
                // the surveys, which the first message reports.
                var results = new LateralService().CloneIntoOffset(data.LateralID, CurveType.WB_Gamma_Ray, 8000, 8040, 0, true);

                Assert.StartsWith("TVD curve was calculated from survey data", results.Messages.ToString());
                // The offset is named from the well name and the start depth to two decimals, so
                // 8000 gives @8000.00.
                Assert.Equal("Smith Down Section @8000.00", new DranerelRepository<Offset>().FindById(results.ClonedID).Name);
                var lateralID = new DranerelRepository<Lateral>().FindByPredicate(l => l.OffsetID == results.ClonedID).LateralID;
                var all = CurveDataRepositoryHelper.Get().QueryAll(lateralID).OrderBy(cd => cd.Depth).ToList();
                // -999.25 is the null marker, so filtering it out leaves only the real gamma
                // samples.
                var gamma = all.Where(cd => cd.Value != -999.25).ToList();
                Assert.Equal(new[] { 80.0, 60.0, 70.0, 80.0, 60.0 }, gamma.Select(cd => cd.Value.Value));
                // Each gap in TVD gets its null marker inside it, so the values alternate.
                Assert.Equal(new[] { 80.0, -999.25, 60.0, -999.25, 70.0, -999.25, 80.0, -999.25, 60.0 }, all.Select(cd => cd.Value.Value));
                Assert.All(gamma, cd => Assert.Equal(CurveType.Gamma_Org, cd.Curve.CurveType));
                // No gamma sample lands at or beyond the 8040 end of the range.
                Assert.True(gamma.Last().Depth < 8040);
                Assert.Equal(CloneType.LatAsOffset, new DranerelRepository<Clone>().FindByPredicate(c => c.OriginalID == data.LateralID).CloneType);

                // A range with no curve data still makes the offset.
                var empty = new LateralService().CloneIntoOffset(data.LateralID, CurveType.WB_Gamma_Ray, 20000, 20040, 0, true);
                Assert.NotNull(new DranerelRepository<Offset>().FindById(empty.ClonedID));
            }
        }
    }
}
