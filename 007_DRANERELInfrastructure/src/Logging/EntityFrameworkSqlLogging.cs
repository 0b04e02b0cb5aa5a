/*
 * Entity Framework command interceptor that logs SQL traffic at Debug level. Each Executing hook
 * logs a start marker, the command text and, when any exist, the parameters. Each Executed hook
 * logs only an end marker. Results and interception contexts are never changed or read.
 */
using System.Collections;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq;
using log4net;

namespace DRANEREL.Infrastructure.Logging
{
	public class EntityFrameworkSqlLogging : IDbCommandInterceptor
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(EntityFrameworkSqlLogging));

		public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
		{
			Logger.Debug("NonQuery starting...");
			Logger.Debug(command.CommandText);
			if(command.Parameters.Count > 0)
				Logger.Debug(GetParameters(command.Parameters));
		}

		private static string GetParameters(IEnumerable parameters)
		{
			return string.Join(", ", parameters.Cast<DbParameter>().Select(p => $"{p.ParameterName} = {p.Value}"));
		}

		/// <summary>
		/// Logs only an end marker, so a start line without a matching end line points to a command
		/// that failed or never returned.
		/// </summary>
		public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
		{
			Logger.Debug("NonQuery ended.");
		}

		public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
		{
			Logger.Debug("Reader starting...");
			Logger.Debug(command.CommandText);
			if(command.Parameters.Count > 0)
				Logger.Debug(GetParameters(command.Parameters));
		}

		public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext)
		{
			Logger.Debug("Reader ended.");
		}

		public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
		{
			Logger.Debug("Scalar starting...");
			Logger.Debug(command.CommandText);
			if(command.Parameters.Count > 0)
				Logger.Debug(GetParameters(command.Parameters));
		}

		public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
		{
			Logger.Debug("Scalar ended.");
		}
	}
}
