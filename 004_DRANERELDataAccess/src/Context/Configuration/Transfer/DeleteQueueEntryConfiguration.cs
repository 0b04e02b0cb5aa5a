/*
 * Maps DeleteQueueEntry to the DeleteQueue table and keeps its DeleteQueueEntryID key, which the
 * key convention finds by name, in the DeleteQueueID column.
 */
using DRANEREL.Transfer.Entity;
using System.Data.Entity.ModelConfiguration;


namespace DRANEREL.DataAccess.Context.Configuration.Transfer
{
    public class DeleteQueueEntryConfiguration : EntityTypeConfiguration<DeleteQueueEntry>
    {
        public DeleteQueueEntryConfiguration()
        {
            ToTable("DeleteQueue");
            Property(dqe => dqe.DeleteQueueEntryID).HasColumnName("DeleteQueueID");
        }
    }
}
