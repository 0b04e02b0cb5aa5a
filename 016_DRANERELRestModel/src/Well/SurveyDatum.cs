/*
 * One survey station on a lateral. MeasureDepth, Inclination and Azimuth always hold values, while
 * the vertical depth, coordinates, vertical section, dogleg, buildup, closure and radian values
 * are nullable. Its fields match PlanDatum's, with LateralID in place of PlanID.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well { 
public class SurveyDatum
{
	public virtual Guid SurveyDataID{ get; set;}
	public virtual Guid LateralID{ get; set;}
	/// <summary>
	/// Nullable, so a station need not name a file processor.
	/// </summary>
	public virtual Guid? FileProcessorID{ get; set;}
	public virtual double MeasureDepth{ get; set;}
	public virtual double Inclination{ get; set;}
	public virtual double Azimuth{ get; set;}
	public virtual double? TrueVerticalDepth{ get; set;}
	public virtual double? NorthSouth{ get; set;}
	public virtual double? EastWest{ get; set;}
	public virtual double? VerticalSection{ get; set;}
	public virtual double? DogLegSeverity{ get; set;}
	public virtual double? BuildupRate{ get; set;}
	public virtual double? ClosureDistance{ get; set;}
	public virtual double? ClosureDirection{ get; set;}
	public virtual double? InclinationRadians{ get; set;}
	public virtual double? AzimuthRadians{ get; set;}
	public virtual double? BuildupRateRadians{ get; set;}
	public virtual double? PlotAzimuth{ get; set;}
	public virtual System.DateTime CreateDate{ get; set;}
	public virtual System.DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
