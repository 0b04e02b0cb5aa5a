using System;

namespace LatNavNet
{
    /// <summary>
    /// Thrown by frmAddSeriesData when a grid cell does not read as a number; Row and Column are
    /// the grid indexes of that cell.
    /// </summary>
    public class GetDoubleException : Exception
    {
        public int Row { get; }
        public int Column { get; }

        public GetDoubleException(string message, int row, int column, Exception innerException = null)
            : base(message, innerException)
        {
            Row = row;
            Column = column;
        }
    }
}
