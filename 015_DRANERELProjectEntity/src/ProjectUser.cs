/*
 * Links one project to one user, flagging whether it is that user's current project, with
 * timestamps, a deleted flag and an unmapped change state.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Organization.Entity;

namespace DRANEREL.Project.Entity
{
    [Serializable]
    public class ProjectUser : IEntityState
    {
        public virtual Guid ProjectUserID { get; set; }
        public virtual Guid ProjectID { get; set; }
        public virtual Project Project { get; set; }
        public virtual Guid UserID { get; set; }
        public virtual User User { get; set; }
        /// <summary>
        /// Set per link; nothing in this class limits a user to a single true value.
        /// </summary>
        public virtual bool IsCurrentProject { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
