/*
 * Bulk insert and bulk update of entity lists into SQL Server through SqlBulkCopy, run inside a
 * database transaction. Each operation either joins the transaction the repository already holds
 * or opens its own context and transaction. It commits only a transaction it opened itself.
 * Columns are mapped by passing each data-table property of TEntity through the helper. The update
 * copies rows into a temporary table, runs a merge script against it and then drops it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using DRANEREL.Infrastructure.DataTable;

namespace DRANEREL.Infrastructure.Entity
{
	/// <summary>
	/// Insert list of entities
	/// </summary>
	public class SqlBulkInsert<TEntity> : IBulkTask<TEntity>
		where TEntity : class, IEntityState
	{
		/// <summary>
		/// Supplies the destination table name and a context, and may hold a transaction that the
		/// caller owns.
		/// </summary>
		private readonly BaseRepository<TEntity> _repository;
		/// <summary>
		/// Turns each data-table property into a bulk-copy column mapping; a null result means that
		/// property is not copied.
		/// </summary>
		private readonly ISqlBulkOperation _helper;
		public SqlBulkInsert(BaseRepository<TEntity> repository, ISqlBulkOperation helper)
		{
			_repository = repository;
			_helper = helper;
		}
		/// <summary>
		/// With an existing repository transaction, the copy joins it and nothing here commits or
		/// disposes it. Otherwise a new context and transaction are opened, committed after the
		/// copy, and disposed in finally, so a failed copy leaves them uncommitted.
		/// </summary>
		public void Execute(IEnumerable<TEntity> entities)
		{
			BaseContext context = null;
			DbContextTransaction dbtxn;
			if (_repository.DbContextTransaction == null)
			{
				context = (BaseContext)_repository.GetDbContext();
				dbtxn = context.BeginTransaction();
			}
			else
			{
				dbtxn = _repository.DbContextTransaction;
			}

			try
			{
				// Using the transaction's own connection and SqlTransaction ties the copied rows
				// to that transaction's commit or rollback. CheckConstraints makes the server
				// enforce check constraints during the load.
				using (SqlBulkCopy bulkCopy = new SqlBulkCopy((SqlConnection)dbtxn.UnderlyingTransaction.Connection, SqlBulkCopyOptions.CheckConstraints, (SqlTransaction)dbtxn.UnderlyingTransaction))
				{
					// The entities are enumerated once into a list and then converted to data rows
					// for WriteToServer.
					var data = entities.ToList().ToDataRowArray();

					var originalProperties = typeof(TEntity).GetDataTableProperties();

					// The projection is lazy, so the helper runs during the foreach below, and
					// null mappings are skipped there.
					var columnMapping = originalProperties.Select(_helper.GetSqlColumnMapping).Where(colMapping => colMapping != null);

					foreach (var bulkCopyColumnMapping in columnMapping)
					{
						bulkCopy.ColumnMappings.Add(bulkCopyColumnMapping);
					}

					// BulkCopyTimeout is in seconds, so 600 allows ten minutes before the copy is
					// aborted.
					bulkCopy.BulkCopyTimeout = 600;
					bulkCopy.DestinationTableName = _repository.GetTableName();
					
					bulkCopy.WriteToServer(data);
				}

				// commit if local context
				context?.Commit();
			}
			finally
			{
				// Always dispose the context
				if (context != null)
				{
					// User controls its own transaction
					dbtxn.Dispose();
					context.Dispose();
				}
			}
		}

		/// <summary>
		/// Mirrors Execute, but awaits the row write; commit and disposal happen only after it
		/// completes.
		/// </summary>
		public async Task ExecuteAsync(IEnumerable<TEntity> entities)
		{
			BaseContext context = null;
			DbContextTransaction dbtxn;
			if (_repository.DbContextTransaction == null)
			{
				context = (BaseContext)_repository.GetDbContext();
				dbtxn = context.BeginTransaction();
			}
			else
			{
				dbtxn = _repository.DbContextTransaction;
			}

			try
			{
				using (SqlBulkCopy bulkCopy = new SqlBulkCopy((SqlConnection)dbtxn.UnderlyingTransaction.Connection, SqlBulkCopyOptions.CheckConstraints, (SqlTransaction)dbtxn.UnderlyingTransaction))
				{
					var data = entities.ToList().ToList().ToDataRowArray();

					var originalProperties = typeof (TEntity).GetDataTableProperties();

					var columnMapping = originalProperties.Select(_helper.GetSqlColumnMapping).Where(colMapping => colMapping != null);
					
					foreach (var bulkCopyColumnMapping in columnMapping)
					{
						bulkCopy.ColumnMappings.Add(bulkCopyColumnMapping);
					}

					bulkCopy.BulkCopyTimeout = 600;
					bulkCopy.DestinationTableName = _repository.GetTableName();
					
					await bulkCopy.WriteToServerAsync(data);
				}

				// commit if local context
				context?.Commit();
			}
			finally
			{
				// Always dispose the context
				if (context != null)
				{
					// User controls its own transaction
					dbtxn.Dispose();
					context.Dispose();
				}
			}
		}
	}

	/// <summary>
	/// Updates existing rows in four steps on one transaction: create a temp table, bulk copy the
	/// entities into it, run a merge, then drop the temp table.
	/// </summary>
	public class SqlBulkUpdate<TEntity> : IBulkTask<TEntity> where TEntity : class, IEntityState
	{
		protected readonly BaseRepository<TEntity> Repository;
		private readonly ISqlBulkOperation _helper;

		/// <summary>
		/// As written, these three hooks throw, so Execute only works in a derived type that
		/// overrides them. The temp table name must match the table the create script makes and the
		/// table the merge reads.
		/// </summary>
		protected virtual string GetMergeForBulkUpdate(IEnumerable<TEntity> entities)
		{
			throw new System.NotImplementedException();
		}

		protected virtual string GetTempTableNameForBulkUpdate()
		{
			throw new System.NotImplementedException();
		}

		protected virtual string GetCreateTempTableForBulkUpdate()
		{
			throw new System.NotImplementedException();
		}

		public SqlBulkUpdate(BaseRepository<TEntity> repository, ISqlBulkOperation helper)
		{
			Repository = repository;
			_helper = helper;
		}

		/// <summary>
		/// An empty input returns before any context is opened. The using block disposes the
		/// context in every case, but the transaction is committed and disposed only when it was
		/// started here.
		/// </summary>
		public void Execute(IEnumerable<TEntity> entities)
		{
			var entityList = entities.ToList();
			if (!entityList.Any())
				return;

			using (var context = (BaseContext) Repository.GetDbContext())
			{
				// A transaction the repository already holds takes precedence over starting a
				// local one.
				var dbtxn = Repository.DbContextTransaction ?? context.BeginTransaction();

				// CommandTimeout is in seconds; 600 covers the create, merge and drop statements.
				context.Database.CommandTimeout = 600;
				// The temp table must exist before the bulk copy targets it.
				context.Database.ExecuteSqlCommand(GetCreateTempTableForBulkUpdate());

				try
				{
					using (SqlBulkCopy bulkCopy = new SqlBulkCopy((SqlConnection) dbtxn.UnderlyingTransaction.Connection, SqlBulkCopyOptions.CheckConstraints, (SqlTransaction) dbtxn.UnderlyingTransaction))
					{
						var data = entityList.ToDataRowArray();

						var originalProperties = typeof(TEntity).GetDataTableProperties();

						var columnMapping = originalProperties.Select(_helper.GetSqlColumnMapping).Where(colMapping => colMapping != null);

						foreach (var bulkCopyColumnMapping in columnMapping)
						{
							bulkCopy.ColumnMappings.Add(bulkCopyColumnMapping);
						}

						bulkCopy.BulkCopyTimeout = 600;
						// Rows land in the temp table, not in the repository's table; only the
						// merge changes the real rows.
						bulkCopy.DestinationTableName = GetTempTableNameForBulkUpdate();
						bulkCopy.WriteToServer(data);
					}

					// The merge receives the materialized list, so it sees the same entities that
					// were copied.
					context.Database.ExecuteSqlCommand(GetMergeForBulkUpdate(entityList));
					// The temp table is dropped only after a successful merge.
					context.Database.ExecuteSqlCommand("DROP TABLE " + GetTempTableNameForBulkUpdate());

					// Don't commit or dispose if external transaction
					if (Repository.DbContextTransaction != null)
						return;

					// Reached only when the transaction was started locally.
					context.Commit();
				}
				finally
				{
					// Don't commit or dispose if external transaction
					if (Repository.DbContextTransaction == null)
						dbtxn.Dispose();
				}
			}
		}

		/// <summary>
		/// Async mirror of Execute with the same order: create, copy, merge, drop, then commit.
		/// </summary>
		public async Task ExecuteAsync(IEnumerable<TEntity> entities)
		{
			var entityList = entities.ToList();
			if (!entityList.Any())
				return;

			using (var context = (BaseContext)Repository.GetDbContext())
			{
				var dbtxn = Repository.DbContextTransaction ?? context.BeginTransaction();

				context.Database.CommandTimeout = 600;
				await context.Database.ExecuteSqlCommandAsync(GetCreateTempTableForBulkUpdate());

				try
				{
					using (SqlBulkCopy bulkCopy = new SqlBulkCopy((SqlConnection) dbtxn.UnderlyingTransaction.Connection, SqlBulkCopyOptions.CheckConstraints, (SqlTransaction) dbtxn.UnderlyingTransaction))
					{
						var data = entityList.ToDataRowArray();

						var originalProperties = typeof(TEntity).GetDataTableProperties();

						var columnMapping = originalProperties.Select(_helper.GetSqlColumnMapping).Where(colMapping => colMapping != null);

						foreach (var bulkCopyColumnMapping in columnMapping)
						{
							bulkCopy.ColumnMappings.Add(bulkCopyColumnMapping);
						}

						bulkCopy.BulkCopyTimeout = 600;
						bulkCopy.DestinationTableName = GetTempTableNameForBulkUpdate();
						await bulkCopy.WriteToServerAsync(data);
					}

					// Awaiting each step keeps the merge after the copy and the drop after the
					// merge.
					await context.Database.ExecuteSqlCommandAsync(GetMergeForBulkUpdate(entityList));
					await context.Database.ExecuteSqlCommandAsync("DROP TABLE " + GetTempTableNameForBulkUpdate());

					// Don't commit or dispose if external transaction
					if (Repository.DbContextTransaction != null)
						return;

					context.Commit();
				}
				finally
				{
					// Don't commit or dispose if external transaction
					if (Repository.DbContextTransaction == null)
						dbtxn.Dispose();
				}
			}
		}
	}
}
