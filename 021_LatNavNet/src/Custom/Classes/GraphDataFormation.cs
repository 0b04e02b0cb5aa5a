/*
 * Supplies a formation-top marker to a chart as a two-point vertical line. The formation is looked
 * up by ID among the primary offset's formation tops, and BuildData places both points at its
 * distance from the stratigraphic datum, with Y running from zero to the visualizer axis maximum.
 * The ID is read from the graph's keys once at construction, and CheckForErrors and BuildData each
 * repeat the lookup.
 */
using System;
using System.Linq;
using DRANEREL.Charting.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet.Custom.Classes
{
	public class GraphDataFormation : GraphDataBase
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(GraphDataFormation));
		private readonly Guid _formationID;

		public override double MinY => 0;

		public override double MaxY => 0;

		/// <summary>
		/// True only with a visualizer graph, since BuildData then takes the line's top from that
		/// graph's axis.
		/// </summary>
		public override bool IsDependentOnAxisToPopulate => VisualizerGraph != null;

		public override bool IsFormation => true;

		public override string CheckForErrors()
		{
			return GetFormation() != null ? null : string.Format("Formation is not found for {0}", Graph.ExKeyName);
		}

		private FormationPenetration GetFormation()
		{
			return modMain.MemoryManager.OffsetsManager.Primary.FormationTops.FirstOrDefault(x => x.FormationID == _formationID);
		}

		public GraphDataFormation(Graph graph, VisualizerGraph vgraph) : base(graph, vgraph)
		{
			_formationID = new Guid(graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeyFormationID).Value);
		}

		protected override void BuildData()
		{
			try
			{
				Y = new double[2];
				X = new double[2];
				Y[0] = 0;
				X[0] = 0;
				Y[1] = 0;
				X[1] = 0;

				FormationPenetration formation = GetFormation();

				if (formation == null)
				{
					return;
				}

				Y[0] = 0;
				Y[1] = VisualizerGraph?.VTrack.GetAxisUnique().Max ?? 2000;

				if (!formation.DistanceFromStratigraphicDatum.HasValue)
				{
					return;
				}

				X[0] = formation.DistanceFromStratigraphicDatum.Value;
				X[1] = formation.DistanceFromStratigraphicDatum.Value;
			}
			catch (Exception exc)
			{
				Logger.Error(exc);
			}
		}
	}
}
