/*
 * An offset well with an operator name, name, number, type, note and optional north and east
 * distances. Its location is given both as WellLocationID and as an embedded WellLocation object.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well { 
public class Offset
{
	public virtual Guid OffsetID{ get; set;}
	public virtual Guid? WellLocationID{ get; set;}
	/// <summary>
	/// Carried alongside WellLocationID. Nothing in this type keeps the two in agreement.
	/// </summary>
	public virtual WellLocation WellLocation { get; set;}
	public virtual string OperatorName{ get; set;}
	public virtual string Name{ get; set;}
	public virtual string Number{ get; set;}
	public virtual double? NorthDistance{ get; set;}
	public virtual double? EastDistance{ get; set;}
	public virtual string OffsetType{ get; set;}
	public virtual string DataPresentFlag{ get; set;}
	public virtual string Note{ get; set;}
	public virtual System.DateTime CreateDate{ get; set;}
	public virtual System.DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
