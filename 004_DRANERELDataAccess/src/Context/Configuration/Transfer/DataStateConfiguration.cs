/*
 * Binds the DataState entity to the DataState table by name instead of relying on the naming
 * convention.
 */
using DRANEREL.Transfer.Entity;
using System.Data.Entity.ModelConfiguration;


namespace DRANEREL.DataAccess.Context.Configuration.Transfer
{
    public class DataStateConfiguration : EntityTypeConfiguration<DataState>
    {
        public DataStateConfiguration()
        {
            ToTable("DataState");
        }
    }
}
