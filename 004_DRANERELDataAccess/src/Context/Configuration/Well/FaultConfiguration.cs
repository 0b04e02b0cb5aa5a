/*
 * Maps Fault so that each fault must belong to one lateral, linked through LateralID.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class FaultConfiguration : EntityTypeConfiguration<Fault>
    {
        public FaultConfiguration()
        {
            HasRequired(f => f.Lateral).WithMany().HasForeignKey(f => f.LateralID);
        }
    }
}
