/*
 * Maps WellLocation as the required parent of both offsets and wells, so each offset and each well
 * must reference a location.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class WellLocationConfiguration : EntityTypeConfiguration<WellLocation>
    {
        public WellLocationConfiguration()
        {
            HasMany(wl => wl.Offsets).WithRequired(o => o.WellLocation);
            HasMany(wl => wl.Wells).WithRequired(w => w.WellLocation);
        }
    }
}
