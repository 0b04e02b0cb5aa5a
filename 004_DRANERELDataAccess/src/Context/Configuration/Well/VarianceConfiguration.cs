/*
 * Maps Variance so that each variance needs both an offset and a lateral, linked by OffsetID and
 * LateralID.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class VarianceConfiguration : EntityTypeConfiguration<Variance>
    {
        public VarianceConfiguration()
        {
            HasRequired(v => v.Offset).WithMany().HasForeignKey(v => v.OffsetID);
            HasRequired(v => v.Lateral).WithMany().HasForeignKey(v => v.LateralID);
        }
    }
}
