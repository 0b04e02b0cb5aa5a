/*
 * Maps Company with an optional primary contact held in PrimaryContactID, so a null key means no
 * contact and the contact type gets no company collection.
 */
using DRANEREL.Organization.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Organization
{
    public class CompanyConfiguration : EntityTypeConfiguration<Company>
    {
        public CompanyConfiguration()
        {
            HasOptional(c=>c.PrimaryContact).WithMany().HasForeignKey(c=>c.PrimaryContactID);
        }
    }
}
