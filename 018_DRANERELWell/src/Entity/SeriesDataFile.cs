using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Imported series data file for a lateral, holding column metadata and its row and column
    /// counts.
    /// </summary>
    public class SeriesDataFile : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique FileID
        /// </summary>
        public virtual Guid SeriesDataFileID { get; set; }

        /// <summary>
        /// Foreign Key: Lateral ID
        /// </summary>
        public virtual Guid LateralID { get; set; }

        /// <summary>
        /// Navigation: Lateral
        /// </summary>
        public virtual Lateral Lateral { get; set; }

        /// <summary>
        /// Name of the file with extension.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Series data type
        /// </summary>
        public virtual SeriesDataType SeriesDataType { get; set; }

        /// <summary>
        /// Index Column
        /// </summary>
        public virtual int IndexColumn { get; set; }

        /// <summary>
        /// Row count of data
        /// </summary>
        public virtual int RowCount { get; set; }

        /// <summary>
        /// Column count of data
        /// </summary>
        public virtual int ColumnCount { get; set; }

        /// <summary>
        /// Navigation: Collection of Series Data Columns
        /// </summary>
        public virtual ICollection<SeriesDataColumn> SeriesDataColumns { get; set; }

        /// <summary>
        /// File Path
        /// </summary>
        public virtual string FilePath { get; set; }

        /// <summary>
        /// Record created date.
        /// </summary>
        public virtual DateTime CreateDate { get; set; }

        /// <summary>
        /// Record update date.
        /// </summary>
        public virtual DateTime UpdateDate { get; set; }

        /// <summary>
        /// Deleted
        /// </summary>
        public virtual bool Deleted { get; set; }

        #region Property Not Mapped - Not in Database

        /// <summary>
        /// The change state of the entity. Can be Added, Edited, Deleted, or Unchanged.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }

        /// <summary>
        /// Formatted description of the series data file to be used for UI and reporting purposes.
        /// </summary>
        [NotMapped]
        public virtual string Description => $"{Name}, {ColumnCount} Columns and {RowCount} Rows, Indexed by {SeriesDataType.GetDescription()}";

        #endregion

        #region ICloneable Interface Methods

        /// <summary>
        /// Clone the Series Data File entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone shares the SeriesDataColumns collection with the source.
            return MemberwiseClone();
        }

        #endregion
    }
}
