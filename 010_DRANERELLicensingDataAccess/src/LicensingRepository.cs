/*
 * Gives the generic base repository its LicensingContext, either standalone or joined to an
 * existing transaction. A caller shares a transaction by setting DbTransaction, setting the
 * inherited DbContextTransaction, or passing dbContextTransaction on the call. The returned
 * context then gets its proxy, timeout and isolation settings.
 */
using System;
using System.Data.Common;
using System.Data.Entity;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.DataAccess {
    public class LicensingRepository<TEntity> : BaseRepository<TEntity> where TEntity : class, IEntityState {

        public DbTransaction DbTransaction { get; set; }

        public override DbContext GetDbContext(bool enableProxies = true, bool readUncommitted = false, DbContextTransaction dbContextTransaction = null, int? timeout = null) {
            LicensingContext dbContext;

            // With no transaction from any of the three sources, the new context opens its own
            // connection and owns it.
            if (DbContextTransaction == null && DbTransaction == null && dbContextTransaction == null) {
                dbContext = new LicensingContext();
            } else {
                // The argument takes precedence. Otherwise the connection comes from
                // DbContextTransaction when that is set, while UseTransaction enlists
                // DbTransaction when that is set and falls back to DbContextTransaction's
                // underlying transaction.
                if (dbContextTransaction == null) {
                    dbContext = DbContextTransaction != null
                        ? new LicensingContext(DbContextTransaction.UnderlyingTransaction.Connection, false)
                        : new LicensingContext(DbTransaction.Connection, false);
                    dbContext.Database.UseTransaction(
                        DbTransaction ?? DbContextTransaction.UnderlyingTransaction);
                } else {
                    // Passing false means disposing this context leaves open the connection the
                    // transaction still needs.
                    dbContext = new LicensingContext(dbContextTransaction.UnderlyingTransaction.Connection, false);
                    dbContext.Database.UseTransaction(dbContextTransaction.UnderlyingTransaction);
                }
                
            }
            dbContext.Configuration.ProxyCreationEnabled = enableProxies;
            if (timeout != null) {
                dbContext.Database.CommandTimeout = timeout;
            }
            // The SET statement runs on this context's connection, so it applies to later commands
            // in that session.
            if (readUncommitted) {
                dbContext.Database.ExecuteSqlCommand("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;");
            }
            return dbContext;
        }

        protected override IBulkTask<TEntity> GetBulkInsert() {
            throw new NotImplementedException();
        }
        protected override IBulkTask<TEntity> GetBulkUpdate() {
            throw new NotImplementedException();
        }
    }
}
