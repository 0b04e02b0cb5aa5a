/*
 * Defines a named distribution list that may belong to a user. Its contacts are reached through
 * link rows, and it carries timestamps and a deleted flag.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;


namespace DRANEREL.Messaging.Entity
{
    public class DistributionList : IEntityState
    {
        public virtual Guid DistributionListID { get; set; }
        public virtual string Name { get; set; }
        /// <summary>
        /// Nullable, so a list may exist without an owning user; User is the matching navigation
        /// property.
        /// </summary>
        public virtual Guid? UserID { get; set; }
        public virtual User User { get; set; }

        public virtual ICollection<DistributionListContact> DistributionListContacts { get; set; }


        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }

        /// <summary>
        /// NotMapped keeps the change state out of the database schema, so it lives only in memory.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
