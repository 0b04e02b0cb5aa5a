/*
 * Holds a curve id, a name, a numeric order and extra text.
 */
using System;

namespace ValvaVik.Server.Services
{
	public class NameAndOrder
	{
		public Guid CurveId { get; set; }
		public string Name { get; set; }
		public double Order { get; set; }
		public string Extra { get; set; }
	}
}
