using System;

namespace DRANEREL.Rest.Model.Charting
{
	/// <summary>
	/// One chart report for a lateral of a well, holding its tracks and axis settings.
	/// </summary>
	public class Report
	{
		
		public Guid ReportID { get; set; }
		
		public Guid LateralID { get; set; }
		
		public Guid WellID { get; set; }
		
		public string Name { get; set; }
		
		public string Header { get; set; }
		
		public string Trailer { get; set; }
		
		public string ReportFrequency { get; set; }
		
		/// <summary>
		/// Axis ids are optional and may be null.
		/// </summary>
		public Guid? XAxisID { get; set; }
		
		public Guid? VerticalYAxisID { get; set; }
		
		public bool IsVerticalLeft { get; set; }
		
		/// <summary>
		/// Proportion value kept as a short; its scale is not checked here.
		/// </summary>
		public short HorizontalProportion { get; set; }
		
		/// <summary>
		/// Is the plotting of this report to be used in default open window
		/// </summary>
		public virtual bool IsDefaultOpen { get; set; }
		
		/// <summary>
		/// Report x sequencing (order)
		/// </summary>
		public virtual short ReportOrder { get; set; }
		
		/// <summary>
		/// String of scheme settings that override the lateral scheme
		/// </summary>
		public string SchemeOverride { get; set; }
		
		public DateTime CreateDate { get; set; }
		
		public DateTime UpdateDate { get; set; }
		
		public bool Deleted { get; set; }
	}
}
