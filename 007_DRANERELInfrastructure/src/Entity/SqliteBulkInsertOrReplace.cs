using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using DRANEREL.Infrastructure.DataTable;
using log4net;

namespace DRANEREL.Infrastructure.Entity
{
	/// <summary>
	/// Inserts a list of enities for a SQLite database
	/// </summary>
	public class SqliteBulkInsertOrReplace<TEntity> : IBulkTask<TEntity>
		where TEntity : class, IEntityState
	{
		/// <summary>
		/// Logs only the failing SQL text; the exception itself is rethrown unchanged to the
		/// caller.
		/// </summary>
		private static readonly ILog Logger = LogManager.GetLogger(typeof(SqliteBulkInsertOrReplace<TEntity>));
		private readonly BaseRepository<TEntity> _repository;
		private readonly ISqlBulkOperation _helper;

		public SqliteBulkInsertOrReplace(BaseRepository<TEntity> repository, ISqlBulkOperation helper)
		{
			_repository = repository;
			_helper = helper;
		}

		public void Execute(IEnumerable<TEntity> entities)
		{
			// Stays null when the repository already holds a transaction, so the caller keeps
			// ownership and nothing is committed or disposed here.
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
				Execute(entities, dbtxn);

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
		/// Runs every row on the connection of the given transaction; committing is left to whoever
		/// owns it.
		/// </summary>
		public void Execute(IEnumerable<TEntity> entities, DbContextTransaction dbtxn)
		{
			// convert to dataset
			var data = entities.ToList().ToDataRowArray();
			// cache the database table name and column mappings
			var originalProperties = typeof(TEntity).GetDataTableProperties().ToList();

			// The column order here fixes the order of both the column list and each VALUES tuple,
			// so both come from this one list.
			var columnMappings = originalProperties.Select(_helper.GetSqlColumnMapping).ToList();

			// insert into SQLite
			// example:
			// INSERT OR REPLACE INTO tablename (`ID`, `Col1`, `Col2`, `Col3`)
			// VALUES ((SELECT `ID` from tablename where `ID` = x), @Col1, @Col2, @Col3)
			// reasons we insert by row: it is easier to quote the values of each row

			var insertColumns = $"([{string.Join("], [", columnMappings.Select(m => m.DestinationColumn))}])";
			var tableName = _repository.GetTableName();
			// Assumes the transaction sits on a SQLiteConnection; any other provider fails this
			// cast.
			using (var cmd = new SQLiteCommand((SQLiteConnection) dbtxn.UnderlyingTransaction.Connection))
			{
				var rowValues = data.Select(row =>
					$"({string.Join(", ", columnMappings.Select(m => GetValueAsInsertString(row, m.SourceColumn)))})");
				foreach (var values in rowValues)
				{
					// One statement per row; a conflicting key replaces the whole existing row,
					// and an empty entity list runs no command.
					cmd.CommandText = $"INSERT OR REPLACE INTO [{tableName}] {insertColumns} VALUES {values}";
					try
					{
						cmd.ExecuteNonQuery();
					}
					catch (Exception)
					{
						Logger.ErrorFormat("Error with command {0}", cmd.CommandText);
						throw;
					}
				}
			}
		}

		/// <summary>
		/// Renders one cell as a SQL literal, for example true gives 1, "O'Neil" gives 'O''Neil',
		/// and a date gives '2020-01-02 03:04:05.5'.
		/// </summary>
		private string GetValueAsInsertString(System.Data.DataRow row, string column)
		{
			var value = row[column];

			// A DataRow cell holding DBNull is not null here; it falls through to the text branch
			// and becomes NULL there because its text is empty.
			if (value == null)
				return "NULL";

			if (value is bool)
			{
				return ((bool) value) ? "1" : "0";
			}

			if (value is DateTime)
			{
				// FFF drops trailing zero fractions, so whole seconds are written with no fraction
				// part.
				return $"'{value:yyyy-MM-dd HH:mm:ss.FFF}'";
			}

			if (value is string || value is Guid)
			{
				// Doubling single quotes keeps the value inside one string literal.
				return $"'{value.ToString().Replace("'", "''")}'";
			}

			// Numbers are formatted with the invariant culture, so the decimal separator is always a
			// point.
			var text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
			if (!string.IsNullOrEmpty(text))
			{
				return text;
			}

			return "NULL";
		}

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
				await ExecuteAsync(entities, dbtxn);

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
		/// Same statement building as the synchronous overload; each row still waits for the
		/// previous one.
		/// </summary>
		public async Task ExecuteAsync(IEnumerable<TEntity> entities, DbContextTransaction dbtxn)
		{
			// convert to dataset
			var data = entities.ToList().ToDataRowArray();
			// cache the database table name and column mappings
			var originalProperties = typeof(TEntity).GetDataTableProperties().ToList();

			var columnMappings = originalProperties.Select(_helper.GetSqlColumnMapping).ToList();

			// insert into SQLite
			// example:
			// INSERT OR REPLACE INTO tablename (`ID`, `Col1`, `Col2`, `Col3`)
			// VALUES ((SELECT `ID` from tablename where `ID` = x), @Col1, @Col2, @Col3)
			// reasons we insert by row: it is easier to quote the values of each row

			var columnNames = $"([{string.Join("], [", columnMappings.Select(m => m.DestinationColumn))}])";
			var tableName = _repository.GetTableName();
			using (var cmd = new SQLiteCommand((SQLiteConnection)dbtxn.UnderlyingTransaction.Connection))
			{
				var rowValues = data.Select(row =>
					$"({string.Join(", ", columnMappings.Select(m => GetValueAsInsertString(row, m.SourceColumn)))})");
				foreach (var values in rowValues)
				{
					cmd.CommandText = $"INSERT OR REPLACE INTO [{tableName}] {columnNames} VALUES {values}";
					try
					{
						await cmd.ExecuteNonQueryAsync();
					}
					catch (Exception)
					{
						Logger.ErrorFormat("Error with command {0}", cmd.CommandText);
						throw;
					}
				}
			}
		}
	}
}
