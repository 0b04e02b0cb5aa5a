using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Offset well used as a fixed reference point, linked to wells through WellOffset and used by
    /// laterals.
    /// </summary>
    public class Offset : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique OffsetID
        /// </summary>
        public virtual Guid OffsetID { get; set; }

        /// <summary>
        /// Foreign Key: Offset well location information
        /// </summary>
        public virtual Guid? WellLocationID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: Well location information for an offset well.
        /// </summary>
        public virtual WellLocation WellLocation { get; set; }

        /// <summary>
        /// Name of operator of the offset well.
        /// </summary>
        public virtual string OperatorName { get; set; }

        /// <summary>
        /// Name of the APISynch Offset Well
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// API number of offset well
        /// </summary>
        public virtual string Number { get; set; }

        /// <summary>
        /// Distance North of plan's surface location
        /// </summary>
        public virtual double? NorthDistance { get; set; }

        /// <summary>
        /// Distance East of plan's surface location
        /// </summary>
        public virtual double? EastDistance { get; set; }

        /// <summary>
        /// Type of offset
        /// </summary>
        public virtual string OffsetType { get; set; }

        /// <summary>
        /// If 'Y' then this flag indicates that there was data present after import, otherwise 'N'.
        /// </summary>
        public virtual string DataPresentFlag { get; set; }

        /// <summary>
        /// Note text for the offset.
        /// </summary>
        public virtual string Note { get; set; }

        /// <summary>
        /// Navigation: One: Many - Laterals using this offset.
        /// </summary>
        public virtual ICollection<Lateral> Laterals { get; set; }

        /// <summary>
        /// Navigation: One:Many - Well Offsets used to provide fixed reference points for planning direction of well, can include one primary offset
        /// </summary>
        public virtual ICollection<WellOffset> WellOffsets { get; set; }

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
        /// Provide a nice name to the Offset.
        /// </summary>
        [NotMapped]
        public string QualifiedName =>
            $"{OperatorName} {Name} {Number}";

        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Clone the Offset entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same key and shares the location and both
            // collections.
            return MemberwiseClone();
        }

        #endregion
    }
}
