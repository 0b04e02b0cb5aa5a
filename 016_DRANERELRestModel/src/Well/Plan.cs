/*
 * A named plan on a lateral with an IsActive flag, plus audit and soft-delete fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well
{
    public class Plan
    {
        public virtual Guid PlanID { get; set; }
        public virtual Guid LateralID { get; set; }
        public virtual string Name { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual System.DateTime CreateDate { get; set; }
        public virtual System.DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
    }
}
