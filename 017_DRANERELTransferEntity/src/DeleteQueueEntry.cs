/*
 * Entity for a queued delete, naming a table, its key column and the key value, with a blob path,
 * timestamps, a deleted marker and the owning lateral.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Transfer.Entity
{
    public class DeleteQueueEntry : IEntityState
    {
        public virtual Guid DeleteQueueEntryID { get; set; }
        public virtual string Table { get; set; }
        public virtual string PKName { get; set; }
        public virtual Guid DeletePK { get; set; }
        public virtual string BlobPath { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        /// <summary>
        /// NotMapped keeps ChangeState in memory only, so it is not persisted with the row.
        /// </summary>
        [NotMapped]
        public ChangeState ChangeState { get; set; }
        public virtual bool Deleted { get; set; }
        public virtual Guid LateralID { get; set; }
    }
}
