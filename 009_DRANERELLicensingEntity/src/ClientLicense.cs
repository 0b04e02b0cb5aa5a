/*
 * Holds a license record tied to one user. The license, license type and user are stored only as
 * Guid IDs with no navigation properties, so related records must be loaded separately by those
 * IDs.
 */
using System;
using DRANEREL.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRANEREL.Licensing.Entity
{
    public class ClientLicense : IEntityState
    {
        public virtual Guid ClientLicenseID { get; set; }
        public virtual string SerialNumber { get; set; }
        public virtual Guid LicenseID { get; set; }
        public virtual Guid LicenseTypeID { get; set; }
        public virtual Guid UserID { get; set; }

        public virtual string LicenseXML { get; set; }
        public virtual string LicenseCheckValue { get; set; }
        public virtual bool IsCheckedOut { get; set; }
        /// <summary>
        /// Nullable, so a record can carry no expiration date at all.
        /// </summary>
        public virtual DateTime? ClientLicenseExpirationDate { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual bool Deleted { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }

        [NotMapped]
        public ChangeState ChangeState { get; set; }
    }
}
