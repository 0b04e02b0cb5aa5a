using System.Linq;
using LatNavNet;
using Xunit;

namespace DRANEREL.Tests.Charts
{
    [Collection("Database")]
    public class ReportTests
    {
        [Fact]
        public void NewWell_GetsTheTemplatesReports()
        {
            using (new DataFolder())
            {
                ChartWell.Create();
                var report = modMain.MemoryManager.VisualizerReports.Single();
                Assert.Equal("True Stratigraphic Position Log", report.Name);
            }
        }
    }
}
