/*
 * Serves curve values by depth from the in-memory CurveDataTable. Its first column holds depth,
 * and its other columns are matched to curves through a CurveID extended property. Each curve's
 * column is copied into a list on first request and cached per CurveVariable, then looked up by
 * binary search on depth.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DRANEREL.Application.CurveMath;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace LatNavNet
{
    public class CurveDataFromCurveDataTable : ICurveData
    {
        public double? GetValue(CurveVariable cv, double depth)
        {
            if (!_data.ContainsKey(cv))
                _data.Add(cv, BuildData(cv.DependentCurveID));

            var cds = _data[cv];
            // BinarySearch assumes the table rows are in ascending depth order. A depth not found,
            // a curve with no matching column (an empty list) and a DBNull cell all return null.
            var idx = cds.BinarySearch(new CurveDatum {Depth = depth}, _curveDatumSearchComparer);
            return idx >= 0 ? cds.ElementAt(idx).Value : null;
        }

        /// <summary>
        /// The cvs argument is not used. Both bounds come from column 0 of every row and are
        /// computed once per instance.
        /// </summary>
        public double GetMinDepth(IEnumerable<CurveVariable> cvs)
        {
            if (!_minDepth.HasValue)
                CalculateMinMaxValues();

            return _minDepth ?? 0;
        }

        public double GetMaxDepth(IEnumerable<CurveVariable> cvs)
        {
            if (!_maxDepth.HasValue)
                CalculateMinMaxValues();

            return _maxDepth ?? 0;
        }

        private readonly IDictionary<CurveVariable, List<CurveDatum>> _data = new Dictionary<CurveVariable, List<CurveDatum>>();
        /// <summary>
        /// Compares data points by Depth alone through DoubleComparer, so the probe datum in
        /// GetValue needs no Value.
        /// </summary>
        private readonly ProjectionComparer<CurveDatum, double> _curveDatumSearchComparer = new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));
        private double? _minDepth;
        private double? _maxDepth;

        private void CalculateMinMaxValues()
        {
            // With no rows these seeds are stored unchanged, so GetMinDepth returns
            // double.MaxValue and GetMaxDepth returns double.MinValue rather than 0.
            var minDepth = double.MaxValue;
            var maxDepth = double.MinValue;
            foreach (var row in modMain.MemoryManager.CurveDataTable.Rows.Cast<DataRow>())
            {
                var depth = System.Convert.ToDouble(row[0]);
                if (depth < minDepth)
                    minDepth = depth;

                if (depth > maxDepth)
                    maxDepth = depth;
            }

            _minDepth = minDepth;
            _maxDepth = maxDepth;
        }

        private List<CurveDatum> BuildData(System.Guid cvCurveID)
        {
            var list = new List<CurveDatum>();
            var table = modMain.MemoryManager.CurveDataTable;
            var column = table.Columns.Cast<DataColumn>().FirstOrDefault(dc => dc.ExtendedProperties["CurveID"] as System.Guid? == cvCurveID);
            if (column != null)
            {
                return (from DataRow r in table.Rows
                    select new CurveDatum
                    {
                        Depth = System.Convert.ToDouble(r[0]),
                        Value = !System.Convert.IsDBNull(r[column]) ? System.Convert.ToDouble(r[column]) : (double?)null
                    }).ToList();
            }
            
            return list;
        }
    }
}
