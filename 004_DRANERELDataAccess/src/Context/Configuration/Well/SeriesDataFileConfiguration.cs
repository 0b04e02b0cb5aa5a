/*
 * Maps SeriesDataFile so that its SeriesDataType property uses the SeriesDataTypeID column.
 */
using DRANEREL.Well.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class SeriesDataFileConfiguration : EntityTypeConfiguration<SeriesDataFile>
    {
        public SeriesDataFileConfiguration()
        {
            Property(sdf => sdf.SeriesDataType).HasColumnName("SeriesDataTypeID");
        }       
    }
}
