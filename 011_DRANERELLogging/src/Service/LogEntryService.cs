/*
 * Writes audit entries: a factory creates the LogEntry, a message is built from the user, the
 * action and sorted ID lines, and the repository saves it.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Logging.Entity;
using System;
using System.Linq;
using System.Text;

namespace DRANEREL.Logging.Service
{
    public class LogEntryService
    {
        private readonly IEntityFactory<LogEntry> _logEntryFactory;
        private readonly IEntityRepository<LogEntry> _logEntryRepository;

        public LogEntryService(IEntityRepository<LogEntry> logEntryRepository, IEntityFactory<LogEntry> logEntryFactory)
        {
            _logEntryFactory = logEntryFactory;
            _logEntryRepository = logEntryRepository;
        }

        public void AuditLog(string userName, string action, params AuditLogID[] ids)
        {
            Log(LogEntryType.Audit, userName, action, ids);
        }

        /// <summary>
        /// Unlike AuditLog, the ids parameter is not params, so callers pass an array or null
        /// explicitly.
        /// </summary>
        public void ClientAuditLog(string userName, string action, AuditLogID[] ids)
        {
            Log(LogEntryType.ClientAudit, userName, action, ids);
        }

        private void Log(LogEntryType type, string userName, string action, params AuditLogID[] ids)
        {
            var auditLog = _logEntryFactory.Create();
            var message = new StringBuilder();
            message.AppendLine($"User: {userName} Action: {action}");

            if (ids != null)
            {
                // Lines are sorted by Name and read "Name: Description ID"; a null Description
                // becomes empty and a null ID prints nothing, e.g. "Well:  " for a name with
                // neither.
                var idsString = string.Join("\n", ids.OrderBy((id) => id.Name).Select((id) => $"{id.Name}: {id.Description ?? ""} {id.ID}"));
                message.AppendLine(idsString);
            }

            // Caps the message at 500 characters: a 620-character message keeps its first 500, and
            // a shorter one is kept whole.
            auditLog.Message = message.ToString().Substring(0, Math.Min(message.Length, 500));
            auditLog.LogEntryType = type;
            _logEntryRepository.Save(auditLog);
        }
    }
}
