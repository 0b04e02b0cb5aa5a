/*
 * Links one project to one offset through ID and navigation pairs, with timestamps, a deleted flag
 * and an unmapped change state.
 */
using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Well.Entity;

namespace DRANEREL.Project.Entity
{
    public class ProjectOffset : IEntityState
    {
        /// <summary>
        /// Unlike the other link entities' keys, this one is a nullable Guid and may hold no value.
        /// </summary>
        public virtual Guid? ProjectOffsetID { get; set; }
        public virtual Guid ProjectID { get; set; }
        public virtual Project Project { get; set; }
        public virtual Guid OffsetID { get; set; }
        public virtual Offset Offset { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
