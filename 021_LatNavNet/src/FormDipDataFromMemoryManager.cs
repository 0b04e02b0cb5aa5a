/*
 * Adapts MemoryManager's current lateral and curve-data table to IFormationDipData for dip
 * calculations. The lateral ID and the table's rows and columns are captured at construction.
 * Step, variance, faults and Tsp0 are read from MemoryManager on each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DRANEREL.Application.Calculations;
using DRANEREL.Well.Entity;

namespace LatNavNet
{
    class FormDipDataFromMemoryManager : IFormationDipData
    {
        public FormDipDataFromMemoryManager()
        {
            _lateralID = modMain.MemoryManager.Lateral.LateralID;
            _rows = modMain.MemoryManager.CurveDataTable.Select();
            _columns = modMain.MemoryManager.CurveDataTable.Columns.Cast<DataColumn>().ToArray();
        }
        public int Count => _rows.Length;

        /// <summary>
        /// Falls back to 1 when the lateral has no step.
        /// </summary>
        public double Step => modMain.MemoryManager.Lateral.Step ?? 1;

        public IEnumerable<ICurveDatum> GetAll()
        {
            return _rows.Select(r => new CurveDatumFromDataRow(r));
        }

        /// <summary>
        /// Each access wraps the row in a new CurveDatumFromDataRow; GetAll does the same lazily on
        /// each enumeration.
        /// </summary>
        public ICurveDatum this[int index] => new CurveDatumFromDataRow(_rows[index]);

        public double GetVariance()
        {
            return DbTools.GetVariance(modMain.MemoryManager.OffsetsManager.Primary.OffsetID, _lateralID);
        }

        public IEnumerable<Fault> GetFaults()
        {
            return modMain.MemoryManager.Faults.OrderBy(f => f.MeasureDepth);
        }

        public double GetTsp0()
        {
            return modMain.MemoryManager.Tsp0;
        }

        public IEnumerable<CurveType> GetCurveTypes()
        {
            // Only columns whose names parse as a CurveType are returned; all other columns are
            // skipped.
            return _columns.Select(
                c =>
                {
                    CurveType ct;
                    if (!Enum.TryParse(c.ColumnName, out ct))
                        return (CurveType?) null;
                    return ct;
                }
            ).Where(ct => ct.HasValue).Select(ct => ct.Value);
        }

        private readonly Guid _lateralID;
        private readonly DataRow[] _rows;
        private readonly DataColumn[] _columns;
    }
}
