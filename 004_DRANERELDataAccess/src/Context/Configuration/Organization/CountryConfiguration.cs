/*
 * Maps Country so that its CreateDate property uses the CreatedDate column, whose name differs
 * from the property name.
 */
using DRANEREL.Organization.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Organization
{
    public class CountryConfiguration : EntityTypeConfiguration<Country>
    {
        public CountryConfiguration()
        {
            Property(c=>c.CreateDate).HasColumnName("CreatedDate");
        }
    }
}
