/*
 * Maps PhoneNumber so that its PhoneNumberType property is stored in the PhoneNumberTypeId column.
 */
using DRANEREL.Organization.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Organization
{
    public class PhoneNumberConfiguration : EntityTypeConfiguration<PhoneNumber>
    {
        public PhoneNumberConfiguration()
        {
            Property(p => p.PhoneNumberType).HasColumnName("PhoneNumberTypeId");
        }
    }
}
