/*
 * Plots one curve column against another, using rows from the memory manager's curve data table or
 * rows passed to the constructor. The X column is MeasureDepth on a measured-depth X axis,
 * otherwise the name of the X curve type. The Y column is MeasureDepth on a measured-depth Y axis.
 * Otherwise it is the graph's Y curve key, or the Y curve type, resolved against the table's
 * columns. BuildData fills the arrays from the plotted rows and turns null cells into holes. It
 * then sets Y to the null value at each fault's X. GetXIndexForMeasureDepth uses the same row
 * filter and order as FillStd, so its result indexes the built arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using C1.Win.C1Chart;
using Fabrik.Common;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet.Custom.Classes
{
    public class GraphDataStandard : GraphDataBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(GraphDataStandard));
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();
        private readonly CurveType _yType;
        private readonly CurveType _xType;
        /// <summary>
        /// When this is null, every read uses the shared curve data table.
        /// </summary>
        private readonly IEnumerable<DataRow> _dynamicRows;

        public override bool CanHaveSegmentColors => true;
        public override bool IsUsedToSetDefaultScale => true;

        public override string CheckForErrors()
        {
            var errors = new List<string>();
            try
            {
                var dt = modMain.MemoryManager.CurveDataTable;
                var yColName = GetYColumnName();
                if (dt.Columns.Contains(yColName) == false)
                {
                    errors.Add($"Curve column not found '{yColName}' for curve {Graph.Name}.");
                }
                var xColName = GetXColumnName();
                if (dt.Columns.Contains(xColName) == false)
                {
                    errors.Add($"Curve column not found '{xColName}' for curve {Graph.Name}.");
                }
            }
            catch (Exception ex)
            {
                errors.Add($"Curve {Graph.Name} has an error: {ex.Message}");
            }
            // When nothing is wrong this returns an empty string, not null.
            return string.Join("\n", errors);
        }

        public override bool IsStandard => true;

        /// <summary>
        /// Returns the first row, in row order, whose MeasureDepth is at least depth, counting
        /// only the rows FillStd plots. With no such row it returns the last index, or -1 when
        /// there are no rows. A DBNull MeasureDepth throws.
        /// </summary>
        public override int GetXIndexForMeasureDepth(double depth)
        {
            var rows = GetPlottedRows().ToList();
            var row = rows.FirstOrDefault(r => Convert.ToDouble(r["MeasureDepth"]) >= depth);
            if (row != null) { return rows.IndexOf(row); }
            return rows.Count - 1; //return the last index in the collection
        }

        public GraphDataStandard(Graph graph, IEnumerable<DataRow> dynamicRows = null) : base(graph)
        {
            // An unset curve type leaves the enum's default value in the field.
            if (graph.XPlotCurveType != null) { _xType = graph.XPlotCurveType.Value; }
            if (graph.YPlotCurveType != null) { _yType = graph.YPlotCurveType.Value; }
            _dynamicRows = dynamicRows;
        }

        private IEnumerable<DataRow> GetRows()
        {
            // ToList takes a snapshot, so each call enumerates the passed rows again.
            return _dynamicRows?.ToList() ?? modMain.MemoryManager.CurveDataTable.Rows.Cast<DataRow>().ToList();
        }

        private IEnumerable<DataRow> GetPlottedRows()
        {
            var includeNullDips = GetIsOkToShowAllData();
            // When all data is shown, the short-circuit skips reading the Dip column. Otherwise
            // that column must exist, or the DataRow indexer throws.
            return GetRows().Where(dr => includeNullDips || !Convert.IsDBNull(dr[CurveType.Dip.ToString()]));
        }

        protected override void BuildData()
        {
            // Fault holes are applied to the arrays FillStd has just built, so this order is
            // required.
            FillStd();
            InsertFaultHoles();
        }

        private void FillStd()
        {
            // These empty arrays remain if either column name is missing or the conversion throws;
            // the exception is logged.
            X = new double[0];
            Y = new double[0];
            try
            {
                var xColName = GetXColumnName();
                var yColName = GetYColumnName();
                if (xColName.IsNullOrEmpty() || yColName.IsNullOrEmpty())
                {
                    return;
                }
                var xy = GetPlottedRows()
                    .Select(dr => new
                    {
                        X = DoubleUtility.GetDoubleOrHoleIfNull(dr[xColName], modMain.MemoryManager.Lateral.NullValue),
                        Y = DoubleUtility.GetDoubleOrHoleIfNull(dr[yColName], modMain.MemoryManager.Lateral.NullValue)
                    }).ToList();
                X = xy.Select(d => d.X).ToArray();
                Y = xy.Select(d => d.Y).ToArray();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// On measured-depth tracks X always reads the MeasureDepth column, whatever the graph's X
        /// curve type is.
        /// </summary>
        private string GetXColumnName() => Graph.Track.EffectiveXAxisID == XAxis.XAxisMeasureDepthID ? "MeasureDepth" : _xType.ToString();

        protected virtual bool GetIsOkToShowAllData()
        {
            // Only gamma-ray and TVD gamma Y curves keep rows with a null dip; GraphDataDip
            // overrides this to keep all of them.
            return _yType == CurveType.WB_Gamma_Ray || _yType == CurveType.WB_TVD_Gamma;
        }

        /// <summary>
        ///     Sets the Y value at every fault point to the null value (fault displayed as grey dashed)
        /// </summary>
        private void InsertFaultHoles()
        {
            if (X.Length == 0 || Y.Length == 0) { return; }
            // Fault points are matched by the cached curve value, or by the fault's depth when X
            // holds depths.
            var xIsDepth = _xType == CurveType.DEPTH || GetXColumnName() == "MeasureDepth";

            foreach (var fault in modMain.MemoryManager.Faults)
            {
                // When the cache has no value at the fault's depth, the fault is skipped.
                var faultX = xIsDepth ? fault.MeasureDepth : modMain.MemoryManager.GetCurveDataRowFromCache(fault.MeasureDepth, _xType)?.Value;
                if (faultX == null) { continue; }
                // Only the first X that equals faultX gets a hole. For example, X = [100, 101,
                // 102] with a fault at 101 sets Y[1] to the null value.
                var xIndex = Enumerable.Range(0, X.Length).Where(i => DoubleUtility.Equals(X[i], faultX.Value)).Select(i => (int?)i)
                    .FirstOrDefault();
                if (xIndex != null) { Y[xIndex.Value] = modMain.MemoryManager.Lateral.NullValue ?? -999.25; }
            }
        }

        private string GetYColumnName()
        {
            // This holds the Y curve type's string and is the fallback when no Y curve name key is
            // set.
            var xTypeStr = Graph.YPlotCurveType.ToString();
            var yName = Graph.Track.EffectiveYAxisID != YAxis.YAxisMeasureDepthID
                ? Graph.GetGraphKeyCollection().FirstOrDefault(ext => ext.KeyName == GraphKey.KeyYCurveName)
                    ?.Value ?? xTypeStr
                : "MeasureDepth";
            // A key present with an empty value returns null, and FillStd then plots nothing.
            if (yName.IsNullOrEmpty()) { return null; }

            //NOTE: There are some curves that are stored in the table with a UD_ prefix if they are not actually calculated values.  We have to test for that as well.
            var curvesDT = modMain.MemoryManager.CurveDataTable;
            // Resolution order: the name as given, the name without its first three characters,
            // the name's mapped type, then the stripped name's mapped type.
            if (curvesDT.Columns.Contains(yName)) { return yName; }

            // This drops the first three characters whatever they are; for example, "UD_ROP"
            // becomes "ROP". A name shorter than three characters makes Substring throw, which
            // CheckForErrors and FillStd both catch.
            var udpName = yName.Substring("UD_".Length);
            if (curvesDT.Columns.Contains(udpName)) { return udpName; }

            if (modMain.MemoryManager.CurveDataNamesToTypes.ContainsKey(yName))
            {
                var cType = modMain.MemoryManager.CurveDataNamesToTypes[yName];
                if (curvesDT.Columns.Contains(cType)) { return cType; }
            }

            if (modMain.MemoryManager.CurveDataNamesToTypes.ContainsKey(udpName))
            {
                var cType2 = modMain.MemoryManager.CurveDataNamesToTypes[udpName];
                if (curvesDT.Columns.Contains(cType2)) { return cType2; }
            }
            // An unresolved name is returned unchanged, and CheckForErrors then reports it as
            // missing.
            return yName;
        }
    }
}
