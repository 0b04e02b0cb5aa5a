/*
 * Maps Plan so that each plan must belong to one lateral and owns plan data rows, each of which
 * requires a plan.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class PlanConfiguration : EntityTypeConfiguration<Plan>
    {
        public PlanConfiguration()
        {
            HasRequired(p => p.Lateral).WithMany().HasForeignKey(p => p.LateralID);
            HasMany(p => p.PlanData).WithRequired(pd => pd.Plan);
        }
    }
}
