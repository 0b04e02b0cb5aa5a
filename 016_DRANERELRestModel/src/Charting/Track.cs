/*
 * Holds one track's layout on a report: its position, X and Y scales, background color, axis links
 * and legend setting.
 */
using System;

namespace DRANEREL.Rest.Model.Charting
{
	public class Track
	{
		
		public Guid TrackID { get; set; }
		
		public Guid ReportID { get; set; }
		
		public Guid TrackDefinitionID { get; set; }
		
		public Guid LateralID { get; set; }
		
		public string Name { get; set; }
		
		public short PositionOnReport { get; set; }
		
		/// <summary>
		/// The Y scale bounds, origin and minor and major steps are nullable floats, so each may be
		/// left null independently.
		/// </summary>
		public float? YScaleLow { get; set; }
		
		public float? YScaleHigh { get; set; }
		
		public float? YOrigin { get; set; }
		
		public float? YScaleMinor { get; set; }
		
		public float? YScaleMajor { get; set; }
		
		/// <summary>
		/// YInverted and XInverted are plain bools, so they are false unless set.
		/// </summary>
		public bool YInverted { get; set; }
		
		public float? XScaleLow { get; set; }
		
		public float? XScaleHigh { get; set; }
		
		public float? XOrigin { get; set; }
		
		public float? XScaleMinor { get; set; }
		
		public float? XScaleMajor { get; set; }
		
		public bool XInverted { get; set; }
		
		/// <summary>
		/// BackgroundColor is a nullable int, so a track may carry no color at all.
		/// </summary>
		public int? BackgroundColor { get; set; }
		
		public string Header { get; set; }
		
		/// <summary>
		/// YAxisID and VerticalXAxisID are optional links. Report carries the matching XAxisID and
		/// VerticalYAxisID.
		/// </summary>
		public Guid? YAxisID { get; set; }
		
		public Guid? VerticalXAxisID { get; set; }
		
		public short SpaceProportion { get; set; }
		
		public bool ShowLegend { get; set; }
		
		public DateTime CreateDate { get; set; }
		
		public DateTime UpdateDate { get; set; }
		
		public bool Deleted { get; set; }
	}
}
