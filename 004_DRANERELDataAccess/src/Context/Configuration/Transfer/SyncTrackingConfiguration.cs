/*
 * Binds the SyncTracking entity to the SyncTracking table by name instead of relying on the naming
 * convention.
 */
using DRANEREL.Transfer.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Transfer
{
    public class SyncTrackingConfiguration : EntityTypeConfiguration<SyncTracking>
    {
        public SyncTrackingConfiguration()
        {
            ToTable("SyncTracking");            
        }
    }
}
