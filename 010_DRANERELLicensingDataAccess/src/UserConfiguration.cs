/*
 * Maps the User entity onto the aspnet_Users table for the licensing context's model.
 */
using System.Data.Entity.ModelConfiguration;
using DRANEREL.Licensing.Entity;

namespace DRANEREL.Licensing.DataAccess {
    public class UserConfiguration : EntityTypeConfiguration<User> {
        public UserConfiguration() {
            this.ToTable("aspnet_Users");
        }
    }
}
