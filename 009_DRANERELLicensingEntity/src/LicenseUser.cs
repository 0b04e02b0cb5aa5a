/*
 * Joins a License to a User, each by a Guid key and a navigation property. It also stores that
 * user's own license XML, a machine profile hash, an optional usage time and an IsCurrentUser
 * flag.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.Entity
{
    public class LicenseUser : IEntityState
    {
        public virtual Guid LicenseUserID { get; set; }
        public virtual Guid LicenseID { get; set; }
        public virtual License License { get; set; }
        public virtual Guid UserID { get; set; }
        public virtual User User { get; set; }
        public virtual String LicenseXml { get; set; }
        public virtual String MachineProfileHash { get; set; }
        /// <summary>
        /// Nullable, so a link can exist with no usage time recorded.
        /// </summary>
        public virtual DateTime? TimeUsage { get; set; }
        public virtual Boolean IsCurrentUser { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
