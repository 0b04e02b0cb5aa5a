using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Shift value for one pair of offset well and lateral.
    /// </summary>
    public class Variance : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique VarianceID
        /// </summary>
        public virtual Guid VarianceID { get; set; }

        /// <summary>
        /// Foreign Key to offset well
        /// </summary>
        public virtual Guid OffsetID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key to offset well
        /// </summary>
        public virtual Offset Offset { get; set; }

        /// <summary>
        /// Foreign Key to well lateral
        /// </summary>
        public virtual Guid LateralID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key to well lateral
        /// </summary>
        public virtual Lateral Lateral { get; set; }

        /// <summary>
        /// Offset Shift
        /// </summary>
        public virtual double OffsetShift { get; set; }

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
        /// Clone the Variance entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same key and shares the Offset and Lateral
            // references.
            return MemberwiseClone();
        }

        #endregion
    }
}
