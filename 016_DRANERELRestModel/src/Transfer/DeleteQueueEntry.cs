/*
 * Queues a deletion by naming a table, its key column and the key value, along with an optional
 * blob path, a LateralID, and audit and soft-delete fields.
 */
using System;

namespace DRANEREL.Rest.Model.Transfer
{
    public class DeleteQueueEntry
    {
        public virtual Guid DeleteQueueEntryID { get; set; }
        public virtual string Table { get; set; }
        public virtual string PKName { get; set; }
        public virtual Guid DeletePK { get; set; }
        public virtual string BlobPath { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        public virtual Guid LateralID { get; set; }

    }
}
