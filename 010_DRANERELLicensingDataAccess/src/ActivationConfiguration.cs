/*
 * Maps the Activation entity to the Activation table; LicensingContext registers this mapping when
 * it builds its model.
 */
using System.Data.Entity.ModelConfiguration;
using DRANEREL.Licensing.Entity;

namespace DRANEREL.Licensing.DataAccess {
    public class ActivationConfiguration : EntityTypeConfiguration<Activation> {
        public ActivationConfiguration() {
            this.ToTable("Activation");
        }
    }
}
