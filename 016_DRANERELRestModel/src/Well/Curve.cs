/*
 * Plain data holder for one log curve's descriptive fields, tied to its lateral by Guid, with
 * every property virtual so a subclass can override any of them.
 */
using System;

namespace DRANEREL.Rest.Model.Well
{
    /// <summary>
    /// Log curve of a lateral; its readings travel separately as CurveDatum.
    /// </summary>
    public class Curve
    {
        public virtual Guid CurveID { get; set; }
        /// <summary>
        /// Holds only the lateral's identifier, not a lateral object.
        /// </summary>
        public virtual Guid LateralID { get; set; }
        public virtual Int16 CurveType { get; set; }
        public virtual string Name { get; set; }
        public virtual string Unit { get; set; }
        public virtual string Description { get; set; }
        public virtual string ApiCode { get; set; }
        public virtual int Ordinal { get; set; }
        public virtual bool IsCalculated { get; set; }
        public virtual string Expression { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        /// <summary>
        /// A plain flag; nothing in this class acts on it.
        /// </summary>
        public virtual bool Deleted { get; set; }
    }
}
