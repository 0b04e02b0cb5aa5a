/*
 * Maps CurveTypeLookup so that its CurveType property uses the CurveTypeID column.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class CurveTypeLookupConfiguration : EntityTypeConfiguration<CurveTypeLookup>
    {
        public CurveTypeLookupConfiguration()
        {
            Property(c => c.CurveType).HasColumnName("CurveTypeID");
        }
    }
}
