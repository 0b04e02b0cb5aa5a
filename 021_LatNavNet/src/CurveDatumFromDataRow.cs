/*
 * Adapts a DataRow to ICurveDatum: each CurveType maps to the column with its name, DBNull stands
 * for a missing value in both directions, and depth comes from the MeasureDepth column.
 */
using DRANEREL.Application.Calculations;
using DRANEREL.Well.Entity;
using System;
using System.Data;

namespace LatNavNet
{
    internal class CurveDatumFromDataRow : ICurveDatum
    {
        private readonly DataRow _row;

        public CurveDatumFromDataRow(DataRow row) { _row = row; }


        public double? GetValue(CurveType ct)
        {
            if (Convert.IsDBNull(_row[ct.ToString()]))
                return null;
            // The column must hold a boxed double, since this unboxing cast throws for any other
            // stored type.
            return (double)_row[ct.ToString()];
        }

        public void SetValue(CurveType ct, double? value)
        {
            if (!value.HasValue)
                _row[ct.ToString()] = DBNull.Value;
            else
                _row[ct.ToString()] = value;
        }

        public double Depth => (double)_row["MeasureDepth"];
    }
}
