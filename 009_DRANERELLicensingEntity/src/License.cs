/*
 * Holds a sold license and links it to its application, its holder and its limit type. Each link
 * is a Guid key paired with a navigation property, and the license's users are held as a
 * collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.Entity
{
    public class License : IEntityState
    {
        public virtual Guid LicenseID { get; set; }
        /// <summary>
        /// ApplicationID and Application describe the same related record, so code that changes one
        /// must keep the other in step; the same holds for the holder and limit-type pairs below.
        /// </summary>
        public virtual Guid ApplicationID { get; set; }
        public virtual Application Application { get; set; }

        public virtual Guid LicenseHolderID { get; set; }
        public virtual LicenseHolder LicenseHolder { get; set; }

        public virtual Guid LicenseLimitTypeID { get; set; }
        public virtual LicenseLimitType LicenseLimitType { get; set; }

        public virtual ICollection<LicenseUser> LicenseUsers { get; set; }

        public virtual DateTime PurchaseDate { get; set; }
        public virtual String SerialNumber { get; set; }
        public virtual Boolean IsValid { get; set; }
        public virtual String BaseLicenseXml { get; set; }
        public virtual String LicenseCheckValue { get; set; }
        public virtual Boolean IsInUse { get; set; }
        public virtual Boolean IsCheckedOut { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual Boolean Deleted { get; set; }
        /// <summary>
        /// NotMapped keeps ChangeState out of storage, so it lives only on the loaded object.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
