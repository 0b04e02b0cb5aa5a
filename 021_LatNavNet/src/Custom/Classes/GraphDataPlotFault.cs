/*
 * Builds vertical marker lines, one per fault in the memory manager's fault list. Each fault
 * becomes three points that share one X: Y at 0, Y at 2000000, and a point at the null value that
 * breaks the line before the next fault. X is the fault's measured depth. On a vertical-section
 * track it is instead the cached vertical-section value at that depth, or the null value when that
 * value or the TVD value is missing. MinY and MaxY always report 0, whatever the data. HasData
 * reads the fault list directly, without building any arrays.
 */
using System.Linq;
using Fabrik.Common;
using DRANEREL.Charting.Entity;
using DRANEREL.Well.Entity;
using C1.Win.C1Chart;

namespace LatNavNet.Custom.Classes
{
    public class GraphDataPlotFault : GraphDataBase
    {
        public override double MinY => 0;
        public override double MaxY => 0;

        private readonly bool _isVerticalSection;
        public override string CheckForErrors()
        {
            return null;
        }

        public GraphDataPlotFault(Graph graph) : base(graph)
        {
            // The track's axis is read once here, so a later change of X axis needs a new
            // instance.
            _isVerticalSection = graph.Track.EffectiveXAxisID == XAxis.XAxisVerticalSectionID;
        }

        protected override void BuildData()
        {
            // Empty but non-null arrays mean that a lateral with no faults yields no points, and
            // the getters do not call BuildData again.
            X = new double[0];
            Y = new double[0];
            var faults = modMain.MemoryManager.Faults.ToList();
            if (faults.Any() == false){ return; }
            // Falls back to -999.25 when the lateral has no null value set.
            double nullVal = modMain.MemoryManager.Lateral.NullValue ?? -999.25;
            //For every existing fault, we need to add three points - one at the bottom of the fault, one at its top, and one to have an
            //xy that lands at null, null so the chart control will skip them when filling.
            var totalPoints = faults.Count * 3;
            X = new double[totalPoints];
            Y = new double[totalPoints];
            foreach (var indexed in faults.Select((f, i) => new { Fault = f, Index = i }))
            {
                // For example, the fault at index 2 fills slots 6, 7 and 8.
                var firstIndex = indexed.Index * 3;
                var secondIndex = firstIndex + 1;
                var thirdIndex = secondIndex + 1;

                if (_isVerticalSection)
                {
                    var vsecValue =
                        modMain.MemoryManager.GetCurveDataRowFromCache(indexed.Fault.MeasureDepth, CurveType.WB_VS_Gamma);
                    var tvdValue =
                        modMain.MemoryManager.GetCurveDataRowFromCache(indexed.Fault.MeasureDepth, CurveType.WB_TVD_Gamma);
                    // Both cached values must exist, although only the vertical-section value
                    // becomes X.
                    if (tvdValue?.Value != null && vsecValue?.Value != null)
                    {
                        X[firstIndex] = vsecValue.Value.Value;
                        X[secondIndex] = vsecValue.Value.Value;
                        X[thirdIndex] = vsecValue.Value.Value;
                    }
                    else
                    {
                        X[firstIndex] = nullVal;
                        X[secondIndex] = nullVal;
                        X[thirdIndex] = nullVal;
                    }
                }
                else
                {
                    X[firstIndex] = indexed.Fault.MeasureDepth;
                    X[secondIndex] = indexed.Fault.MeasureDepth;
                    X[thirdIndex] = indexed.Fault.MeasureDepth;
                }
                Y[firstIndex] = 0;
                Y[secondIndex] = 2000000;
                Y[thirdIndex] = nullVal;
            }
        }

        public override bool HasData => modMain.MemoryManager.Faults.Any();
    }
}
