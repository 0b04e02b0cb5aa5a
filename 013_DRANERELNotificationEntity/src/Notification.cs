/*
 * Holds one notification record: a type name, subject and text as strings, create and update
 * timestamps and a deletion flag. All properties are plain auto-properties with no checks, so null
 * or empty strings are accepted.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Notification.Entity
{
    public class Notification : IEntityState
    {
        public virtual Guid NotificationID
        {
            get;
            set;
        }

        public virtual string NotificationType
        {
            get;
            set;
        }

        public virtual string NotificationText
        {
            get;
            set;
        }

        public virtual string NotificationSubject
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
        /// NotMapped excludes ChangeState from database mapping, so it is kept only in memory.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState
        {
            get;
            set;
        }
    }
}
