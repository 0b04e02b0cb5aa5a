/*
 * Property bag for one plotted graph that refers to its graph definition, track and lateral by
 * GUID and carries optional styling values.
 */
using System;

namespace DRANEREL.Rest.Model.Charting
{
	public class Graph
	{
		
		public Guid GraphID { get; set; }
		
		public Guid GraphDefinitionID { get; set; }
		
		public Guid TrackID { get; set; }
		
		public Guid LateralID { get; set; }
		
		/// <summary>
		/// The curve types and the line style and weight are nullable shorts, so each may be null
		/// when not set.
		/// </summary>
		public short? XPlotCurveType { get; set; }
		
		public short? YPlotCurveType { get; set; }
		
		public string Name { get; set; }
		
		public int? Color { get; set; }
		
		public short? LineStyle { get; set; }
		
		public short? LineWeight { get; set; }
		
		public string ExKeyName { get; set; }
		
		public string Extensions { get; set; }
		
		public int? ZIndex { get; set; }
		
		/// <summary>
		/// UseDots is a plain bool and is false unless it is set.
		/// </summary>
		public bool UseDots { get; set; }
		
		public DateTime CreateDate { get; set; }
		
		public DateTime UpdateDate { get; set; }
		
		public bool Deleted { get; set; }
	}
}
