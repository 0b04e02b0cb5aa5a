/*
 * Color setting keyed by its own GUID and linked to a report and a lateral.
 */
using System;

namespace DRANEREL.Rest.Model.Charting
{
	public class ColorUserSetting
	{
		
		public Guid ColorUserSettingID { get; set; }
		
		public Guid ReportID { get; set; }
		
		public Guid LateralID { get; set; }
		
		/// <summary>
		/// TrackID and GraphID are nullable, so either may be absent, while ReportID and LateralID
		/// always hold a value.
		/// </summary>
		public Guid? TrackID { get; set; }
		
		public Guid? GraphID { get; set; }

		public DateTime CreateDate { get; set; }
		
		public DateTime UpdateDate { get; set; }
		
		public bool Deleted { get; set; }
	}
}
