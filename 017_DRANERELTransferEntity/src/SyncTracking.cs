/*
 * Entity recording whether a sync for a well succeeded, with creation and update times and a
 * deleted marker.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Transfer.Entity
{
    public class SyncTracking : IEntityState
    {
        public virtual Guid SyncTrackingID { get; set; }
        public virtual Guid WellID { get; set; }
        public virtual bool IsSuccessful { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        /// <summary>
        /// NotMapped keeps the change state in memory only, so it is not stored with the record.
        /// </summary>
        [NotMapped]
        public ChangeState ChangeState { get; set; }
    }
}
