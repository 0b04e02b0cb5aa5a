using System;
using System.ComponentModel.DataAnnotations.Schema;

using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.Entity
{
    /// <summary>
    /// Activation record for a license, tied to it by LicenseID with License as the navigation.
    /// Timestamps and the Deleted flag are persisted while ChangeState is not.
    /// </summary>
    public class Activation : IEntityState
    {
        /// <summary>
        /// Unique ID for each activation
        /// </summary>
        public virtual Guid ActivationID { get; set; }
        /// <summary>
        /// ID of the license being activation
        /// </summary>
        public virtual Guid LicenseID { get; set; }
        /// <summary>
        /// Navigation to license being activation
        /// </summary>
        public virtual License License { get; set; }
        /// <summary>
        /// License File Serial Number
        /// </summary>
        public virtual string SerialNumber { get; set; }

        /// <summary>
        /// Hash for the Machine doing the activating
        /// </summary>
        public virtual string MachineMacAddress { get; set; }

        /// <summary>
        /// Used to track activations
        /// </summary>
        public virtual int ReferenceId { get; set; }

        /// <summary>
        /// Layer 3 Machine Profile hash from the client
        /// </summary>
        public virtual String ProfileHash { get; set; }

        /// <summary>
        /// date of activation
        /// </summary>
        public virtual DateTime DateActivated { get; set; }

        /// <summary>
        /// Plain persisted flag; nothing in this class reads it or acts on it.
        /// </summary>
        public virtual bool AllowNewMachine { get; set; }

        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        /// <summary>
        /// NotMapped keeps ChangeState out of the table, so it holds only in-memory state and is
        /// lost once the record is reloaded.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
