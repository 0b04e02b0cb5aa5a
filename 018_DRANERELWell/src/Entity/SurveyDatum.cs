using System;
using System.ComponentModel.DataAnnotations.Schema;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// One survey reading on a lateral. The required values are depth, inclination and azimuth; the
    /// derived values are nullable until they are computed.
    /// </summary>
    public class SurveyDatum : IEntityState, ISurveyReading, ICloneable
    {
        /// <summary>
        /// Primary Key: Unique SurveyDataID
        /// </summary>
        public virtual Guid SurveyDataID { get; set; }

        /// <summary>
        /// Foreign Key: LateralID
        /// </summary>
        public virtual Guid LateralID { get; set; }

        /// <summary>
        /// Navigation: Foreign Key: LateralID
        /// </summary>
        public virtual Lateral Lateral { get; set; }

        /// <summary>
        /// Foreign Key: FileProcessorID
        /// </summary>
        public virtual Guid? FileProcessorID { get; set; }

        /// <summary>
        /// Measured Depth
        /// </summary>
        public virtual double MeasureDepth { get; set; }

        /// <summary>
        /// Inclination - Azimuth Data Type
        /// </summary>
        public virtual double Inclination { get; set; }

        /// <summary>
        /// Azimuth - Azimuth Data Type
        /// </summary>
        public virtual double Azimuth { get; set; }

        /// <summary>
        /// True Vertical Depth
        /// </summary>
        public virtual double? TrueVerticalDepth { get; set; }

        /// <summary>
        /// North South
        /// </summary>
        public virtual double? NorthSouth { get; set; }

        /// <summary>
        /// East West
        /// </summary>
        public virtual double? EastWest { get; set; }

        /// <summary>
        /// Vertical Section
        /// </summary>
        public virtual double? VerticalSection { get; set; }

        /// <summary>
        /// Dog Leg Severity
        /// </summary>
        public virtual double? DogLegSeverity { get; set; }

        /// <summary>
        /// Build Up Rate
        /// </summary>
        public virtual double? BuildupRate { get; set; }

        /// <summary>
        /// Closure Distance
        /// </summary>
        public virtual double? ClosureDistance { get; set; }

        /// <summary>
        /// Closure Direction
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
        /// Clone the Survey entity to a new version.
        /// </summary>
        /// <returns>A shallow copy.</returns>
        public object Clone()
        {
            // Shallow copy: the clone keeps the same SurveyDataID and LateralID and shares the
            // Lateral reference.
            return MemberwiseClone();
        }

        #endregion
    }
}
