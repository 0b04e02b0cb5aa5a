/*
 * Links one project to one well, with timestamps, a deleted flag and an unmapped change state.
 */
using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Well.Entity;

namespace DRANEREL.Project.Entity
{
    public class ProjectWell : IEntityState
    {
        public virtual Guid ProjectWellID { get; set; }
        public virtual Guid ProjectID { get; set; }
        public virtual Project Project { get; set; }
        public virtual Guid WellID { get; set; }
        /// <summary>
        /// Qualified as Well.Entity.Well because inside the DRANEREL namespace the bare name Well
        /// resolves to the DRANEREL.Well namespace, not the type.
        /// </summary>
        public virtual Well.Entity.Well Well { get; set; }        
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
