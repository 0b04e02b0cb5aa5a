/*
 * Maps Message by storing three of its properties in ID-suffixed columns and by giving each
 * message an optional link to one distribution list.
 */
using DRANEREL.Messaging.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Messaging
{
    public class MessageConfiguration : EntityTypeConfiguration<Message>
    {
        public MessageConfiguration()
        {
            Property(m => m.MessagePriority).HasColumnName("MessagePriorityID");
            Property(m => m.MessageType).HasColumnName("MessageTypeID");
            Property(m => m.MessageStatus).HasColumnName("MessageStatusID");
            // Optional means a null SendToDistributionListID leaves the message with no list, and
            // WithMany() maps no message collection on the list.
            HasOptional(m => m.SendToDistributionList).WithMany().HasForeignKey(m => m.SendToDistributionListID);
        }
    }
}
