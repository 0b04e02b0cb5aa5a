using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Join entity between a well and an offset well, carrying the primary marker.
    /// </summary>
    public class WellOffset : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique Well Offset ID
        /// </summary>
        public virtual Guid WellOffsetID { get; set; }

        /// <summary>
        /// Foreign Key: Well that uses the offset
        /// </summary>
        public virtual Guid WellID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: Well in which the Offset is used
        /// </summary>
        public virtual Well Well { get; set; }

        /// <summary>
        /// Foreign Key: Offset well that was used in planning the trajectory of a well
        /// </summary>
        public virtual Guid OffsetID { get; set; }

        /// <summary>
        /// Navigation: Foreign KEy: Offset well that was used in planning the trajectory of a well
        /// </summary>
        public virtual Offset Offset { get; set; }

        /// <summary>
        /// Indicates this offset is the primary one for the well, should only be one primary one for the well.
        /// </summary>
        public virtual bool IsPrimary { get; set; }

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

        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Clone the Well Offset entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same key and shares the Well and Offset
            // references.
            return MemberwiseClone();
        }

        #endregion
    }
}
