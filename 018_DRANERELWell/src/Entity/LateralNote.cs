using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Free-text note attached to a lateral.
    /// </summary>
    public class LateralNote : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique LateralNoteID
        /// </summary>
        public virtual Guid LateralNoteID { get; set; }

        /// <summary>
        /// Foreign Key: Lateral that uses the note
        /// </summary>
        public virtual Guid LateralID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: Lateral that uses the note
        /// </summary>
        public virtual Lateral Lateral { get; set; }

        /// <summary>
        /// Lateral note text
        /// </summary>
        public virtual string LatNoteTxt { get; set; }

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
        /// Clone the LateralNote entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same key and shares the Lateral reference.
            return MemberwiseClone();
        }

        #endregion
    }
}
