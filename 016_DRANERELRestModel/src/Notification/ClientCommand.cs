/*
 * A command for a client against a well, with a command type, a parameter string, flags for
 * processed, error and soft-delete, and a message. Every property is virtual, so subclasses can
 * override them.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRANEREL.Rest.Model.Notification
{
    public class ClientCommand
    {
        public virtual Guid ClientCommandID { get; set; }
        public virtual Guid WellID { get; set; }
        public virtual ClientCommandType CommandType { get; set; }
        public virtual string Parameters { get; set; }
        public virtual bool IsProcessed { get; set; }
        public virtual bool HasError { get; set; }
        public virtual string Message { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
    }
}
