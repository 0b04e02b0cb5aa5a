/*
 * Links one contact to one distribution list, one row per membership, with timestamps and a
 * deleted flag.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;



namespace DRANEREL.Messaging.Entity
{
    public class DistributionListContact : IEntityState
    {
        /// <summary>
        /// Only the row key is nullable here; both sides of the link are required Guids, so a
        /// membership row cannot omit its list or contact.
        /// </summary>
        public virtual Guid? DistributionListContactID { get; set; }
        public virtual Guid DistributionListID { get; set; }
        public virtual DistributionList DistributionList { get; set; }
        public virtual Guid ContactID { get; set; }
        public virtual Contact Contact { get; set; }

        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
