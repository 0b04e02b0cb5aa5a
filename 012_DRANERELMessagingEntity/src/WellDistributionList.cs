/*
 * Assigns a distribution list to a well, one row per pairing, with timestamps and a deleted flag.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;


namespace DRANEREL.Messaging.Entity
{
    public class WellDistributionList : IEntityState
    {
        public virtual Guid? WellDistributionListID { get; set; }
        /// <summary>
        /// Only the raw well id is held; unlike the list, no Well navigation property exists here.
        /// </summary>
        public virtual Guid WellID { get; set; }
        public virtual Guid DistributionListID { get; set; }
        public virtual DistributionList DistributionList { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
