/*
 * Maps LateralNote so that the LateralNoteID key uses the LatNoteID column and each note must
 * belong to one lateral.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;


namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class LateralNoteConfiguration : EntityTypeConfiguration<LateralNote>
    {
        public LateralNoteConfiguration()
        {
            Property(l => l.LateralNoteID).HasColumnName("LatNoteID");
            HasRequired(ln => ln.Lateral).WithMany().HasForeignKey(ln => ln.LateralID);
        }
    }
}
