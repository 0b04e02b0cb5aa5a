/*
 * A named Fault entry on a lateral at a measured depth. ThrowValue and Direction are stored as
 * float, while the depth is a double. Audit and soft-delete fields are included.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well
{
    public class Fault
    {
        public virtual Guid FaultID { get; set; }
        public virtual Guid LateralID { get; set; }
        public virtual string Name { get; set; }
        public virtual double MeasureDepth { get; set; }
        public virtual float ThrowValue { get; set; }
        public virtual float Direction { get; set; }
        public virtual System.DateTime CreateDate { get; set; }
        public virtual System.DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
    }
}
