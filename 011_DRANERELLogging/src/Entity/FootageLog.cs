/*
 * Entity for a user's logged depth range on a lateral, from MinDepth to MaxDepth, with create and
 * update times, a Deleted flag and a change state.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Logging.Entity
{
    public class FootageLog : IEntityState
    {
        public virtual Guid FootageLogID { get; set; }

        public virtual Guid LateralID { get; set; }

        public virtual Guid UserID { get; set; }
        public virtual User User { get; set; }

        public virtual double MinDepth { get; set; }

        public virtual double MaxDepth { get; set; }

        public virtual DateTime CreateDate { get; set; }

        public virtual DateTime UpdateDate { get; set; }

        public virtual bool Deleted { get; set; }

        /// <summary>
        /// Kept out of the database mapping, so this value exists only in memory.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
