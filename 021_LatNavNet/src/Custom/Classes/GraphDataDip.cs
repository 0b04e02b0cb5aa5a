/*
 * Standard curve data that plots every row, even those with a null dip, and draws no fit line.
 */
using C1.Win.C1Chart;
using DRANEREL.Charting.Entity;

namespace LatNavNet.Custom.Classes
{
    public class GraphDataDip : GraphDataStandard
    {
        public GraphDataDip(Graph graph) : base(graph)
        {
        }
        protected override bool GetIsOkToShowAllData()
        {
            return true;
        }

        public override FitTypeEnum FitType => FitTypeEnum.None;
    }
}
