using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// One named column of an imported series data file.
    /// </summary>
    public class SeriesDataColumn : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique SeriesDataColumnID
        /// </summary>
        public virtual Guid SeriesDataColumnID { get; set; }

        /// <summary>
        /// Foreign Key: FileID
        /// </summary>
        public virtual Guid SeriesDataFileID { get; set; }

        /// <summary>
        /// Navigation: Series Data File
        /// </summary>
        public virtual SeriesDataFile SeriesDataFile { get; set; }

        /// <summary>
        /// Column number
        /// </summary>
        public virtual int ColumnNumber { get; set; }

        /// <summary>
        /// Column name
        /// </summary>
        public virtual string Name { get; set; }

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
        /// Readable name for this column.
        /// </summary>
        [NotMapped]
        public string Description => $"{SeriesDataFile?.Name ?? "Series Data"} - {Name}";

        #endregion

        #region ICloneable Interface Methods

        /// <summary>
        /// Clone the Series Data Column entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same key and shares the SeriesDataFile reference.
            return MemberwiseClone();
        }

        #endregion
    }
}
