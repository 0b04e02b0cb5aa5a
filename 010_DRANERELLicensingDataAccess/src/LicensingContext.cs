/*
 * Defines the Entity Framework context for licensing data, with sets for activations,
 * applications, client licenses, licenses, holders, limit types, license users and users, using
 * DranerelDbConfiguration. Initialize is meant to run once before use: it turns off the database
 * initializer and performs the one-time initialization up front. Both constructors hook
 * materialization so that entities read from the database start as Unchanged. OnModelCreating
 * applies the three table mappings from the sibling configuration classes.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Diagnostics.CodeAnalysis;
using DRANEREL.Infrastructure.Db;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Licensing.Entity;

namespace DRANEREL.Licensing.DataAccess {
    [DbConfigurationType(typeof(DranerelDbConfiguration))]
    public class LicensingContext : BaseContext {

        /// <summary>
        /// With a null initializer, EF neither creates nor checks the schema, so the Initialize
        /// call that follows only does the one-time setup.
        /// </summary>
        public static void Initialize() {
            Database.SetInitializer<LicensingContext>(null);
            InitializeDatabase();
        }

        private static void InitializeDatabase() {
            using (var context = new LicensingContext()) {
                context.Database.Initialize(force: false);
            }
        }
           
        public DbSet<Activation> Activations { get; set; }
        public DbSet<Application> Applications { get; set; }
        public DbSet<ClientLicense> ClientLicenses { get; set; }
        public DbSet<License> Licenses { get; set; }
        public DbSet<LicenseHolder> LicenseHolders { get; set; }
        public DbSet<LicenseLimitType> LicenseLimitTypes { get; set; }
        public DbSet<LicenseUser> LicenseUsers { get; set; }
        public DbSet<User> Users { get; set; }
        
        public LicensingContext() : base(DbConnectionHelper.GetConnection("AuthDB", true), true) {
            ((IObjectContextAdapter) this).ObjectContext.ObjectMaterialized +=
                (sender, args) => {
                    // Any loaded entity that implements IEntityState is marked Unchanged, so its
                    // tracked state starts clean; the other constructor repeats this hook, and the
                    // two must stay in step.
                    if (args.Entity is IEntityState entity)
                        entity.ChangeState = ChangeState.Unchanged;
                };
        }

        /// <summary>
        /// Uses the caller's connection; when contextOwnsConnection is false, disposing the context
        /// does not dispose that connection.
        /// </summary>
        public LicensingContext(DbConnection conn, bool contextOwnsConnection) : base(conn, contextOwnsConnection) {
            ((IObjectContextAdapter) this).ObjectContext.ObjectMaterialized +=
                (sender, args) => {
                    if (args.Entity is IEntityState entity)
                        entity.ChangeState = ChangeState.Unchanged;
                };
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder) {
            modelBuilder.Configurations.Add(new ActivationConfiguration());
            modelBuilder.Configurations.Add(new LicenseUserConfiguration());
            modelBuilder.Configurations.Add(new UserConfiguration());
        }
    }
}
