/*
 * Maps the LicenseUser entity to the LicenseUser table; LicensingContext adds this mapping in
 * OnModelCreating.
 */
using System.Data.Entity.ModelConfiguration;
using DRANEREL.Licensing.Entity;

namespace DRANEREL.Licensing.DataAccess {
    public class LicenseUserConfiguration : EntityTypeConfiguration<LicenseUser> {
        public LicenseUserConfiguration() {
            this.ToTable("LicenseUser");
        }

    }
}
