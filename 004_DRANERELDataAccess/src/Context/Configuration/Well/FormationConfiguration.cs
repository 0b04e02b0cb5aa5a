/*
 * Maps Formation so that each formation needs one offset through OffsetID and owns formation
 * penetrations, each of which must point back to it.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class FormationConfiguration : EntityTypeConfiguration<Formation>
    {
        public FormationConfiguration()
        {
            HasRequired(f => f.Offset).WithMany().HasForeignKey(f => f.OffsetID);
            HasMany(f => f.FormationPenetrations).WithRequired(fp => fp.Formation);
        }
    }
}
