/*
 * Mutable record for one colored span between a start and an end measured depth, linked to a
 * ColorUserSetting by its GUID. All members are virtual, so a subclass may override any property.
 */
using System;

namespace DRANEREL.Rest.Model.Charting
{
	public class ColorDynamicSegment
	{
		
		public virtual Guid ColorDynamicSegmentID { get; set; }
		
		public virtual Guid ColorUserSettingID { get; set; }
		
		public virtual int LineColor { get; set; }
		
		public virtual double StartMeasureDepth { get; set; }
		
		public virtual double EndMeasureDepth { get; set; }
		
		public virtual int IndexUsed { get; set; }
		
		public virtual DateTime CreateDate { get; set; }
		
		public virtual DateTime UpdateDate { get; set; }
		
		public virtual bool Deleted { get; set; }
	}
}
