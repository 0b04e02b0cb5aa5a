/*
 * Stores one log record: its kind, a text message, an Xml field, create and update times, a
 * Deleted flag and an unmapped change state.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Logging.Entity
{
    public class LogEntry : IEntityState
    {
        public virtual Guid LogEntryID { get; set; }

        public virtual LogEntryType LogEntryType { get; set; }

        public virtual string Message { get; set; }

        public virtual string Xml { get; set; }

        public virtual DateTime CreateDate { get; set; }

        public virtual DateTime UpdateDate { get; set; }

        public virtual bool Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }

    /// <summary>
    /// Stored as a short; numbering starts at 1, so a default value of 0 matches no member.
    /// </summary>
    public enum LogEntryType : short
    {
        General = 1,
        Information = 2,
        Exception = 3,
        Audit = 4,
        ClientAudit = 5
    }
}
