/*
 * Maps FormationPenetration so that every row needs both a formation and a lateral, and its key
 * property is stored in the FormationPentrationID column.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class FormationPenetrationConfiguration : EntityTypeConfiguration<FormationPenetration>
    {
        public FormationPenetrationConfiguration()
        {
            Property(fp => fp.FormationPenetrationID).HasColumnName("FormationPentrationID");
            HasRequired(fp => fp.Formation).WithMany().HasForeignKey(fp => fp.FormationID);
            HasRequired(fp => fp.Lateral).WithMany().HasForeignKey(fp => fp.LateralID);
        }
    }
}
