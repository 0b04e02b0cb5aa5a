/*
 * Records one attachment of a message by file name and mail-side id, with an optional file
 * processor and a processed flag.
 */
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;



namespace DRANEREL.Messaging.Entity
{
    public class MessageAttachment : IEntityState
    {

        public virtual Guid MessageAttachmentID { get; set; }
        /// <summary>
        /// Non-nullable, so every attachment must belong to a message.
        /// </summary>
        public virtual Guid MessageID { get; set; }
        public virtual Message Message { get; set; }
        public virtual String ExchangeAttachmentID { get; set; }
        public virtual String FileName { get; set; }
        /// <summary>
        /// Nullable, so an attachment may have no processor assigned; Processed is tracked
        /// separately from it.
        /// </summary>
        public virtual Guid? FileProcessorID { get; set; }
        public virtual FileProcessor FileProcessor { get; set; }
        public virtual Boolean Processed { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
