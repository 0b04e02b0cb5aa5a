/*
 * Maps WellOffset as a link row between one well and one offset, so every row must carry both
 * WellID and OffsetID.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class WellOffsetConfiguration : EntityTypeConfiguration<WellOffset>
    {
        public WellOffsetConfiguration()
        {
            HasRequired(wo => wo.Well).WithMany().HasForeignKey(wo => wo.WellID);
            HasRequired(wo => wo.Offset).WithMany().HasForeignKey(wo => wo.OffsetID);
        }
    }
}
