using System.Linq;
using DRANEREL.DataAccess.Base;
using DRANEREL.Well.Entity;
using Xunit;

namespace DRANEREL.Tests.Wells
{
    [Collection("Database")]
    public class WellJobsTests
    {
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
                Assert.Equal(3, (int)wdms.Stored("users/a8d22644-ae2d-4a18-bfe5-60c1006d3d9d/assignedwells.json")[0]["AssignmentStatus"]);
            }
        }
    }
}
