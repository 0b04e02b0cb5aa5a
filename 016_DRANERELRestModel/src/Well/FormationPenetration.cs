/*
 * Records where a lateral meets a formation: the measured depth and an optional distance from the
 * stratigraphic datum, with audit and soft-delete fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well
{
    public class FormationPenetration
    {
        public virtual Guid FormationPenetrationID { get; set; }
        public virtual Guid FormationID { get; set; }
        public virtual Guid LateralID { get; set; }
        public virtual double MeasureDepth { get; set; }
        public virtual double? DistanceFromStratigraphicDatum { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
    }
}
