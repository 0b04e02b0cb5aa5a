using System;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Well.Entity
{
    /// <summary>
    /// Reading fields shared by SurveyDatum and PlanDatum, so code can work with either kind of
    /// reading.
    /// </summary>
    public interface ISurveyReading
    {
        /// <summary>
        /// Measured Depth
        /// </summary>
        double MeasureDepth { get; set; }

        /// <summary>
        /// Inclination - Azimuth Data Type
        /// </summary>
        double Inclination { get; set; }

        /// <summary>
        /// Azimuth - Azimuth Data Type
        /// </summary>
        double Azimuth { get; set; }

        /// <summary>
        /// Azimuth in Radians - Azimuth Data Type
        /// </summary>
        double? AzimuthRadians { get; set; }

        /// <summary>
        /// Inclination in Radians - Azimuth Data Type
        /// </summary>
        double? InclinationRadians { get; set; }

        /// <summary>
        /// True Vertical Depth
        /// </summary>
        double? TrueVerticalDepth { get; set; }

        /// <summary>
        /// North South
        /// </summary>
        double? NorthSouth { get; set; }

        /// <summary>
        /// East West
        /// </summary>
        double? EastWest { get; set; }

        /// <summary>
        /// Vertical Section
        /// </summary>
        double? VerticalSection { get; set; }

        /// <summary>
        /// Dog Leg Severity
        /// </summary>
        double? DogLegSeverity { get; set; }

        /// <summary>
        /// Build Up Rate
        /// </summary>
        double? BuildupRate { get; set; }

        /// <summary>
        /// Closure Distance
        /// </summary>
        double? ClosureDistance { get; set; }

        /// <summary>
        /// Closure Direction
        /// </summary>
        double? ClosureDirection { get; set; }

        /// <summary>
        /// Buildup Rate in Radians
        /// </summary>
        double? BuildupRateRadians { get; set; }

    }
}
