/*
 * Links one project to one formation, holding both foreign-key IDs beside their navigation
 * properties, plus creation and update times and a deleted flag.
 */
using DRANEREL.Infrastructure.Entity;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Well.Entity;

namespace DRANEREL.Project.Entity
{
    public class ProjectFormation : IEntityState
    {
        public virtual Guid ProjectFormationID { get; set; }
        public virtual Guid ProjectID { get; set; }
        public virtual Project Project { get; set; }
        public virtual Guid FormationID { get; set; }
        public virtual Formation Formation { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        /// <summary>
        /// Excluded from database mapping, so this change state exists only on the in-memory
        /// object.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
