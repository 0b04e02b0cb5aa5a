/*
 * Holds a user under one application, linked by ApplicationId and the Application navigation.
 * Unlike the other entities here, it has no create, update or Deleted fields.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;


using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Licensing.Entity
{
    public class User : IEntityState
    {
        public virtual Guid UserId { get; set; }
        public virtual Guid ApplicationId { get; set; }
        public virtual Application Application { get; set; }
        public virtual String UserName { get; set; }
        /// <summary>
        /// Kept as its own stored value; this class does not derive it from UserName.
        /// </summary>
        public virtual String LoweredUserName { get; set; }
        public virtual String MobileAlias { get; set; }
        public virtual Boolean IsAnonymous { get; set; }
        public virtual DateTime LastActivityDate { get; set; }
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }
    }
}
