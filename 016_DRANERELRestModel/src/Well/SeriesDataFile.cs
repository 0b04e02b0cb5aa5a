/*
 * Describes a series data file on a lateral: its path and name, a type code, which column is the
 * index, and its row and column counts.
 */
using System;

namespace DRANEREL.Rest.Model.Well
{
    public class SeriesDataFile
    {
        public Guid SeriesDataFileID { get; set; }
        public string FilePath { get; set; }
        public Guid LateralID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// An Int16, so the type code ranges from -32768 to 32767.
        /// </summary>
        public Int16 SeriesDataType { get; set; }
        public int IndexColumn { get; set; }
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public bool Deleted { get; set; }
    }
}
