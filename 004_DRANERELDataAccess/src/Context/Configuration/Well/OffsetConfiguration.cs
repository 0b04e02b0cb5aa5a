/*
 * Maps Offset so that each offset requires a well location, two properties map to underscore-named
 * columns, and it links optionally to laterals and as required to well offsets.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class OffsetConfiguration : EntityTypeConfiguration<Offset>
    {
        public OffsetConfiguration()
        {
            HasRequired(o => o.WellLocation).WithMany().HasForeignKey(o => o.WellLocationID);
            Property(o => o.OffsetType).HasColumnName("Offset_Type");
            Property(o => o.DataPresentFlag).HasColumnName("Data_Present_Flag");
            // WithOptional matches the optional Offset link on Lateral, so a lateral can exist
            // without an offset.
            HasMany(o => o.Laterals).WithOptional(l => l.Offset);
            HasMany(o => o.WellOffsets).WithRequired(wo => wo.Offset);
        }
    }
}
