/*
 * Holds one kind of license limit: a name, a description, a DataType kept as a string, an IsActive
 * flag separate from Deleted, and timestamps.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.Entity
{
    public class LicenseLimitType : IEntityState
    {
        public virtual Guid LicenseLimitTypeID { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// A plain string, so this class does not check that it names a real type.
        /// </summary>
        public virtual string DataType { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }

        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
