/*
 * A well with keys for its company, its two contacts and its location, and an embedded
 * WellLocation. It also holds a name, number and version, a closed flag, optional estimated start
 * and end dates, and a report scheme.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace DRANEREL.Rest.Model.Well { 
public class Well
{
	public virtual Guid WellID{ get; set;}
	public virtual Guid CompanyID{ get; set;}
	public virtual Guid OperatorContactID{ get; set;}
	public virtual Guid DirectionalDrillerContactID{ get; set;}
	public virtual Guid WellLocationID{ get; set;}
	public virtual WellLocation WellLocation { get; set;}
	public virtual string Name{ get; set;}
	public virtual string Number{ get; set;}
	public virtual string Version{ get; set;}
	public virtual bool Closed{ get; set;}
	/// <summary>
	/// These dates have no UTCDateTimeConverter, so they use the serializer's default date
	/// handling.
	/// </summary>
	public virtual DateTime? EstimatedStartDate{ get; set;}
	public virtual DateTime? EstimatedEndDate{ get; set;}
	public virtual string ReportScheme{ get; set;}
	public virtual System.DateTime CreateDate{ get; set;}
	public virtual System.DateTime UpdateDate{ get; set;}
	public virtual bool Deleted{ get; set;}
}
}
