/*
 * One free-text note on a lateral, held in LatNoteTxt, with audit and soft-delete fields.
 */
using System;
namespace DRANEREL.Rest.Model.Well { 
public class LateralNote
{
	public virtual Guid LateralNoteID{ get; set;}
	public virtual Guid LateralID{ get; set;}
	public virtual string LatNoteTxt{ get; set;}
	public virtual System.DateTime CreateDate{ get; set;}
	public virtual System.DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
