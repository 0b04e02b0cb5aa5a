using System;
using System.Data;
using System.Linq;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet.Custom.Classes
{
	public class GraphDataOffset : GraphDataBase
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(GraphDataOffset));
		private static readonly DoubleUtility DoubleUtility = new DoubleUtility();
		private readonly Guid _offsetID;

		public override bool IsOffset
		{
			get { return true; }
		}

		public override string CheckForErrors()
		{
			return GetOffset() != null ? null : string.Format("Offset is not found for {0}", Graph.Name);
		}

		public GraphDataOffset(Graph graph)
			: base(graph, null)
		{
			// Throws if the graph has no offset-ID key or if the key's value is not a GUID.
			_offsetID = new Guid(Graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeyOffsetID).Value);
		}

		protected override void BuildData()
		{
			try
			{
				OffsetData offset = GetOffset();
				DataTable dt = offset.DataTable;

				// An empty table sets X and Y to empty arrays and returns.
				if (dt.Rows.Count == 0)
				{
					X = new double[0];
					Y = new double[0];
					return;
				}

				// Each row becomes one point, the plotted distance (MD_Plot) on X and the plotted
				// gamma (Gamma_Plot) on Y, the columns offset shifts move. Each cell is converted
				// using the lateral's NullValue.
				var offsetData = dt.Rows.Cast<DataRow>().Select(
					dr =>
						new
						{
							X = DoubleUtility.GetDoubleOrHoleIfNull(dr[CurveType.MD_Plot.ToString()], offset.Lateral.NullValue),
							Y = DoubleUtility.GetDoubleOrHoleIfNull(dr[CurveType.Gamma_Plot.ToString()], offset.Lateral.NullValue)
						}).ToList();

				X = offsetData.Select(d => d.X).ToArray();
				Y = offsetData.Select(d => d.Y).ToArray();
			}
			catch (Exception exc)
			{
				// On failure both arrays are cleared together, so X and Y keep equal lengths.
				X = new double[0];
				Y = new double[0];
				Logger.Error(exc);
			}
		}

		private OffsetData GetOffset()
		{
			return modMain.MemoryManager.OffsetsManager[_offsetID];
		}
	}
}
