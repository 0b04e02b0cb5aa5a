/*
 * Maps PlanDatum to the PlanData table and gives each row a required plan through PlanID.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class PlanDatumConfiguration : EntityTypeConfiguration<PlanDatum>
    {
        public PlanDatumConfiguration()
        {
            ToTable("PlanData");
            // The key is set explicitly because PlanDataID is neither Id nor PlanDatumID, so the
            // convention would find no key.
            HasKey(pd => pd.PlanDataID);
            HasRequired(pd => pd.Plan).WithMany().HasForeignKey(pd => pd.PlanID);
        }
    }
}
