/*
 * Describes a stored inbox or sent message addressed by plain strings or by a distribution list.
 * It may be tied to a user and a well, and it holds its attachments.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Organization.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;



namespace DRANEREL.Messaging.Entity
{
    public class Message : IEntityState
    {
        public virtual Guid? MessageID { get; set; }
        public virtual String ReceivedFrom { get; set; }
        public virtual String SentTo { get; set; }
        /// <summary>
        /// Nullable, so a message need not reference a list; SentTo keeps addresses as plain text.
        /// </summary>
        public virtual Guid? SendToDistributionListID { get; set;}
        public virtual DistributionList SendToDistributionList { get; set; }
        public virtual String Subject { get; set; }
        public virtual String Text { get; set; }
        public virtual Guid? UserID { get; set; }
        public virtual User User { get; set; }
        public virtual String ExchangeMessageID { get; set; }
        public virtual MessageType MessageType { get; set; }
        public virtual MessageStatus MessageStatus { get; set; }
        /// <summary>
        /// Nullable, so an unset priority is null rather than 0, a value no MessagePriority member
        /// names.
        /// </summary>
        public virtual MessagePriority? MessagePriority { get; set; }
        public virtual Guid? WellID { get; set; }
        /// <summary>
        /// Fully qualified because a bare Well, searched outward from this namespace, would resolve
        /// to the DRANEREL.Well namespace.
        /// </summary>
        public virtual DRANEREL.Well.Entity.Well Well { get; set; }
        public virtual ICollection<MessageAttachment> Attachments { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
