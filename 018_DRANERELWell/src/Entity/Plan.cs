using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Named plan for a lateral, holding its points in PlanData.
    /// </summary>
    public class Plan : IEntityState, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique PlanID
        /// </summary>
        public virtual Guid PlanID { get; set; }

        /// <summary>
        /// Foreign key: lateral that was planned
        /// </summary>
        public virtual Guid LateralID { get; set; }

        /// <summary>
        /// Navigation: lateral that was planned
        /// </summary>
        public virtual Lateral Lateral { get; set; }

        /// <summary>
        /// Description of the plan
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Indicates whether this is the active plan for the well or a proposed plan.
        /// </summary>
        public virtual bool IsActive { get; set; }

        /// <summary>
        /// Navigation: Collection of points defining the well plan
        /// </summary>
        public virtual ICollection<PlanDatum> PlanData { get; set; }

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
        /// Clone the Plan entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone shares the PlanData collection, so changing a point changes
            // it in the source plan too.
            return MemberwiseClone();
        }

        #endregion
    }
}
