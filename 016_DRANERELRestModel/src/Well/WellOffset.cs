/*
 * Links a well to an offset with an IsPrimary flag, plus audit and soft-delete fields.
 */
using System;
namespace DRANEREL.Rest.Model.Well { 
public class WellOffset
{
	public virtual Guid WellOffsetID{ get; set;}
	public virtual Guid WellID{ get; set;}
	public virtual Guid OffsetID{ get; set;}
	public virtual bool IsPrimary{ get; set;}
	public virtual System.DateTime CreateDate{ get; set;}
	public virtual System.DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
