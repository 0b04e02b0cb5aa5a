/*
 * Holds a license holder with its company ID, name, user count and timestamps. Its Licenses
 * collection is the other side of the LicenseHolder link that License carries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.Entity
{
    public class LicenseHolder : IEntityState
    {
        public virtual Guid LicenseHolderID { get; set; }
        public virtual Guid CompanyID { get; set; }
        public virtual String Name { get; set; }
        /// <summary>
        /// Stored as given; this class does not compare it with Licenses.
        /// </summary>
        public virtual int NumberOfUsers { get; set; }

        public virtual ICollection<License> Licenses { get; set; }

        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
