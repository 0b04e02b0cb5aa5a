/*
 * An OffsetShift value for one pairing of an offset and a lateral, with audit and soft-delete
 * fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well { 
public class Variance
{
	public virtual Guid VarianceID{ get; set;}
	public virtual Guid OffsetID{ get; set;}
	public virtual Guid LateralID{ get; set;}
	public virtual double OffsetShift{ get; set;}
	public virtual DateTime CreateDate{ get; set;}
	public virtual DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
