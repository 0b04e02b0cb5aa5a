/*
 * Links one graph label to one formation penetration through their IDs and navigation properties,
 * with its own key, audit dates, soft delete and an unpersisted ChangeState.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace DRANEREL.Charting.Entity
{
    public class GraphLabelFormationPenetration : IEntityState, ICloneable
    {
        #region Entity Properties

        public virtual Guid GraphLabelFormPenID { get; set; }

        public virtual Guid GraphLabelID { get; set; }

        public virtual GraphLabel GraphLabel { get; set; }

        public virtual Guid FormationPenetrationID { get; set; }

        public virtual FormationPenetration FormationPenetration { get; set; }
        
        public virtual DateTime CreateDate { get; set; }
        
        public virtual DateTime UpdateDate { get; set; }
        
        public virtual bool Deleted { get; set; }
        
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        #endregion

        /// <summary>
        /// The clone is shallow: it refers to the same GraphLabel and FormationPenetration objects
        /// as the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
