/*
 * Supplies the base factory with a new LicensingContext for each call and an ID property name
 * built as the type name plus "ID", so License gives LicenseID.
 */
using System.Data.Entity;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.DataAccess {
    public class LicensingFactory<TEntity> : BaseFactory<TEntity> where TEntity : class, IEntityState, new() {
        protected override DbContext GetDbContext() {
            return new LicensingContext();
        }

        protected override string GetIdPropertyName() {
            return typeof(TEntity).Name + "ID";
        }

    }
}
