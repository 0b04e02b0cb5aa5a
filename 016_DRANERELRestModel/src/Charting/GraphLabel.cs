/*
 * Describes one text label on a track, optionally bound to a graph, with its position, border,
 * font and rotation kept as plain values.
 */
using System;

namespace DRANEREL.Rest.Model.Charting
{
	public class GraphLabel
	{
		
		public Guid GraphLabelID { get; set; }
		
		public Guid TrackID { get; set; }
		
		/// <summary>
		/// TrackID is non-nullable, while GraphID may be null.
		/// </summary>
		public Guid? GraphID { get; set; }
		
		public bool IsXY { get; set; }
		
		/// <summary>
		/// XValue and YValue are doubles, unlike the short-typed layout fields that follow.
		/// </summary>
		public double XValue { get; set; }
		
		public double YValue { get; set; }
		
		public string LabelText { get; set; }
		
		public short BorderType { get; set; }
		
		public bool IsConnected { get; set; }
		
		public short Offset { get; set; }
		
		public short Orientation { get; set; }
		
		public string FontName { get; set; }
		
		public short FontSize { get; set; }
		
		public bool FontBold { get; set; }
		
		public bool FontItalic { get; set; }
		
		public short Rotate { get; set; }
		
		public short HorizontalAlignment { get; set; }
		
		public DateTime CreateDate { get; set; }
		
		public DateTime UpdateDate { get; set; }
		
		public bool Deleted { get; set; }
	}
}
