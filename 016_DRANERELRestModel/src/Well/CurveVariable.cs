using System;

namespace DRANEREL.Rest.Model.Well
{
    /// <summary>
    /// Variable of a calculated curve's expression, standing for the curve it depends on.
    /// </summary>
    public class CurveVariable
    {
        public virtual Guid CurveVariableID { get; set; }
        public virtual string Name { get; set; }
        public virtual Guid CurveID { get; set; }
        public virtual Guid DependentCurveID { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
    }
}
