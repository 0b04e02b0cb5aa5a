/*
 * Join record pairing one graph label with one formation penetration through their GUIDs, plus
 * timestamps and a deleted flag, all virtual.
 */
using System;

namespace DRANEREL.Rest.Model.Charting
{
	public class GraphLabelFormationPenetration
	{
		
		public virtual Guid GraphLabelFormPenID { get; set; }
		
		public virtual Guid GraphLabelID { get; set; }
		
		public virtual Guid FormationPenetrationID { get; set; }
		
		public virtual DateTime CreateDate { get; set; }
		
		public virtual DateTime UpdateDate { get; set; }
		
		public virtual bool Deleted { get; set; }
	}
}
