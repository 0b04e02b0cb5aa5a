/*
 * One sample of a curve: a depth, an optional value and an optional FileProcessorID, with audit
 * and soft-delete fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well { 
public class CurveDatum
{
	public virtual Guid CurveDataID{ get; set;}
	public virtual Guid CurveID{ get; set;}
	public virtual Guid? FileProcessorID{ get; set;}
	public virtual double Depth{ get; set;}
	/// <summary>
	/// Nullable, so a depth can be stored with no reading.
	/// </summary>
	public virtual double? Value{ get; set;}
	public virtual System.DateTime CreateDate{ get; set;}
	public virtual System.DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
