using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// One point of a plan. It has the same reading fields as SurveyDatum through ISurveyReading,
    /// so the same calculations can run on either.
    /// </summary>
    public class PlanDatum : IEntityState, ISurveyReading, ICloneable
    {
        /// <summary>
        /// Primary Key: unique reading ID
        /// </summary>
        public virtual Guid PlanDataID { get; set; }

        /// <summary>
        /// Foreign key: well plan
        /// </summary>
        public virtual Guid PlanID { get; set; }

        /// <summary>
        /// Navigation: well plan
        /// </summary>
        public virtual Plan Plan { get; set; }

        /// <summary>
        /// Foreign key: file import event that resulted in this reading being created
        /// </summary>
        public virtual Guid? FileProcessorID { get; set; }

        /// <summary>
        /// Measured depth
        /// </summary>
        public virtual double MeasureDepth { get; set; }

        /// <summary>
        /// Inclination
        /// </summary>
        public virtual double Inclination { get; set; }

        /// <summary>
        /// Azimuth
        /// </summary>
        public virtual double Azimuth { get; set; }

        /// <summary>
        /// True vertical depth
        /// </summary>
        public virtual double? TrueVerticalDepth { get; set; }

        /// <summary>
        /// North-South
        /// </summary>
        public virtual double? NorthSouth { get; set; }

        /// <summary>
        /// East-West
        /// </summary>
        public virtual double? EastWest { get; set; }

        /// <summary>
        /// Vertical section
        /// </summary>
        public virtual double? VerticalSection { get; set; }
            
        /// <summary>
        /// Dog leg severity
        /// </summary>
        public virtual double? DogLegSeverity { get; set; }

        /// <summary>
        /// Buildup rate
        /// </summary>
        public virtual double? BuildupRate { get; set; }

        /// <summary>
        /// Closure distance
        /// </summary>
        public virtual double? ClosureDistance { get; set; }

        /// <summary>
        /// Closure direction
        /// </summary>
        public virtual double? ClosureDirection { get; set; }
            
        /// <summary>
        /// Inclination in Radians - Azimuth Data Type
        /// </summary>
        public virtual double? InclinationRadians { get; set; }

        /// <summary>
        /// Azimuth in Radians - Azimuth Data Type
        /// </summary>
        public virtual double? AzimuthRadians { get; set; }

        /// <summary>
        /// Buildup Rate in Radians
        /// </summary>
        public virtual double? BuildupRateRadians { get; set; }

        /// <summary>
        /// Value used for plotting the survey data.
        /// </summary>
        public virtual double? PlotAzimuth { get; set; }

        /// <summary>
        /// Record created date.
        /// </summary>
        public virtual DateTime CreateDate { get; set; }

        /// <summary>
        /// Record update date.
        /// </summary>
        public virtual DateTime UpdateDate { get; set; }

        /// <summary>
        /// Deleted
        /// </summary>
        public virtual bool Deleted { get; set; }


        #region Property Not Mapped - Not in Database

        /// <summary>
        /// The change state of the entity. Can be Added, Edited, Deleted, or Unchanged.
        /// </summary>
        [NotMapped]
        public virtual ChangeState ChangeState { get; set; }

        #endregion

        #region ICloneable Methods

        /// <summary>
        /// Clone the PlanDatum entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same key and shares the Plan reference.
            return MemberwiseClone();
        }

        #endregion
    }
}
