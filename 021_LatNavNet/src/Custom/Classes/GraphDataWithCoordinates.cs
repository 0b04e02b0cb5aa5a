/*
 * Charts user-defined coordinates stored on the graph as a straight-line series. BuildData sorts
 * them by ordinal and copies each coordinate's X and Y into parallel arrays at the same index.
 * CheckForErrors never reports an error.
 */
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1Chart;
using DRANEREL.Charting.Entity;

namespace LatNavNet.Custom.Classes
{
	public class GraphDataWithCoordinates : GraphDataBase
	{
		private readonly IEnumerable<GraphCoordinate> _graphCoordinates;

		public GraphDataWithCoordinates(Graph graph)
			: base(graph, null)
		{
			_graphCoordinates = graph.GetGraphCoordinates();
		}

		public override string CheckForErrors()
		{
			return null;
		}

		public override FitTypeEnum FitType => FitTypeEnum.Line;

		protected override void BuildData()
		{
			List<GraphCoordinate> graphCoordList = _graphCoordinates.OrderBy(c => c.Ordinal).ToList();
			int coordCount = graphCoordList.Count;
			X = new double[coordCount];
			Y = new double[coordCount];

			foreach (var pair in graphCoordList.Select((c, i) => new { Index = i, X = c.XAxis, Y = c.YAxis }))
			{
				X[pair.Index] = pair.X;
				Y[pair.Index] = pair.Y;
			}
		}
	}
}
