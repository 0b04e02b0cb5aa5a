/*
 * One named column of a series data file, positioned by ColumnNumber, with audit and soft-delete
 * fields.
 */
using System;

namespace DRANEREL.Rest.Model.Well
{
    public class SeriesDataColumn
    {
        public virtual Guid SeriesDataColumnID { get; set; }
        public virtual Guid SeriesDataFileID { get; set; }
        public virtual int ColumnNumber { get; set; }
        public virtual string Name { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
    }
}
