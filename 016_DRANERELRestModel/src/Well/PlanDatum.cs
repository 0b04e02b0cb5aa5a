/*
 * One station of a plan. MeasureDepth, Inclination and Azimuth always hold values, while the
 * position and curvature values such as TrueVerticalDepth, NorthSouth, EastWest, VerticalSection
 * and DogLegSeverity are nullable and can be absent. Its fields match SurveyDatum's, with PlanID
 * in place of LateralID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DRANEREL.Rest.Model.Well
{
    public class PlanDatum
    {
        public virtual Guid PlanDataID { get; set; }
        public virtual Guid PlanID { get; set; }
        public virtual Guid? FileProcessorID { get; set; }
        public virtual double MeasureDepth { get; set; }
        public virtual double Inclination { get; set; }
        public virtual double Azimuth { get; set; }
        public virtual double? TrueVerticalDepth { get; set; }
        public virtual double? NorthSouth { get; set; }
        public virtual double? EastWest { get; set; }
        public virtual double? VerticalSection { get; set; }
        public virtual double? DogLegSeverity { get; set; }
        public virtual double? BuildupRate { get; set; }
        public virtual double? ClosureDistance { get; set; }
        public virtual double? ClosureDirection { get; set; }
        /// <summary>
        /// The three radian fields are stored apart from Inclination, Azimuth and BuildupRate. This
        /// type does not keep them in step.
        /// </summary>
        public virtual double? InclinationRadians { get; set; }
        public virtual double? AzimuthRadians { get; set; }
        public virtual double? BuildupRateRadians { get; set; }
        public virtual double? PlotAzimuth { get; set; }
        public virtual System.DateTime CreateDate { get; set; }
        public virtual System.DateTime UpdateDate { get; set; }
        public virtual bool Deleted { get; set; }
    }
}
