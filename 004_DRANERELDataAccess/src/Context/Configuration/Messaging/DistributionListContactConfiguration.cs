/*
 * Binds DistributionListContact to the DistributionListsContacts table explicitly, overriding the
 * table name Entity Framework would derive from the class name.
 */
using DRANEREL.Messaging.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Messaging
{
    public class DistributionListContactConfiguration : EntityTypeConfiguration<DistributionListContact>
    {
        public DistributionListContactConfiguration()
        {
            ToTable("DistributionListsContacts");
        }
    }
}
