/*
 * Models a project that belongs to a company and may name one user, and reaches its offsets, wells
 * and users through link-entity collections. Each record carries creation and update times, a
 * deleted flag, and an in-memory change state.
 */
using System;
using System.Collections.Generic;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using DRANEREL.Organization.Entity;

namespace DRANEREL.Project.Entity
{
    [Serializable]
    public class Project : IEntityState
    {
        public virtual Guid ProjectID { get; set; }
        public virtual Guid CompanyID { get; set; }
        public virtual Company Company { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual Guid? UserID { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<ProjectOffset> ProjectOffsets { get; set; }
        public virtual ICollection<ProjectWell> ProjectWells { get; set; }
        public virtual ICollection<ProjectUser> ProjectUsers { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
        /// <summary>
        /// Computed on each read and not mapped: with Company loaded as "West Field" and Name
        /// "Phase 2" it gives "West Field: Phase 2"; with Company null it returns Name alone.
        /// </summary>
        [NotMapped]
        public string NameWithCompany
        {
            get
            {
                return (Company == null) ?
                    Name :
                    String.Format("{0}: {1}", Company.Name, Name);
            }
        }
    }
}
