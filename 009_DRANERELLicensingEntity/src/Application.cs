/*
 * Holds one application record: a name, a description, create and update times, a Deleted flag,
 * and an unmapped ChangeState. Its ID is a nullable Guid, so an instance can exist without one.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.Entity
{
    public class Application : IEntityState
    {
        public virtual Guid? ApplicationID { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
