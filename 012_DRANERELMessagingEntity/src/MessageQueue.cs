/*
 * Holds one outgoing text queued for a single contact, with its delivery status, attempt count,
 * error text and a mail item id.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;



namespace DRANEREL.Messaging.Entity
{
    public class MessageQueue : IEntityState
    {
        public virtual Guid? MessageQueueID { get; set; }
        public virtual Guid ContactID { get; set; }
        public virtual Contact Contact { get; set; }
        /// <summary>
        /// Plain message text, not a reference to the Message entity.
        /// </summary>
        public virtual String Message { get; set; }
        public virtual QueueStatus QueueStatus { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no attempt count yet.
        /// </summary>
        public virtual Int32? SendAttempts { get; set; }
        public virtual String ErrorText { get; set; }
        public virtual Int32? MailItemID { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
