/*
 * Holds one command record tied to a well: its command type, a parameter string, flags for whether
 * it has been processed and whether that ended in error, a message, create and update timestamps
 * and a deletion flag. Every property is a plain auto-property, so the class enforces no rules of
 * its own.
 */
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Rest.Model.Notification;
using DRANEREL.Well.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Notification.Entity
{
    public class ClientCommand : IEntityState
    {
        public virtual Guid ClientCommandID
        {
            get;
            set;
        }

        public virtual Guid WellID
        {
            get;
            set;
        }

        public virtual DRANEREL.Well.Entity.Well Well
        {
            get;
            set;
        }

        public virtual ClientCommandType CommandType
        {
            get;
            set;
        }

        public virtual string Parameters
        {
            get;
            set;
        }

        public virtual bool IsProcessed
        {
            get;
            set;
        }

        public virtual bool HasError
        {
            get;
            set;
        }

        public virtual string Message
        {
            get;
            set;
        }

        public virtual DateTime CreateDate
        {
            get;
            set;
        }

        public virtual DateTime UpdateDate
        {
            get;
            set;
        }

        public virtual bool Deleted
        {
            get;
            set;
        }

        /// <summary>
        /// NotMapped keeps ChangeState out of the database mapping, so its value lives only on the
        /// object in memory.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState
        {
            get;
            set;
        }
    }
}
