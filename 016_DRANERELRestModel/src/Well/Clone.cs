/*
 * Records one clone relationship through the optional OriginalID, ClonedID, CloneOfID and
 * ParentClonedID keys, a CloneType string, and audit and soft-delete fields.
 */
using System;
namespace DRANEREL.Rest.Model.Well { 
public class Clone
{
	public virtual Guid CloneID{ get; set;}
	public virtual Guid? OriginalID{ get; set;}
	public virtual Guid? ClonedID{ get; set;}
	public virtual Guid? CloneOfID{ get; set;}
	public virtual Guid? ParentClonedID{ get; set;}
	public virtual string CloneType{ get; set;}
	public virtual DateTime CreateDate{ get; set;}
	public virtual DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
