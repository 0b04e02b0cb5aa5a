/*
 * Supplies a formation's TVD profile to a chart. Y comes from the in-memory TVD series for the
 * formation, and X comes from its measured-depth or vertical-section series, depending on the
 * track's effective X axis. The formation ID and the axis are fixed at construction, and BuildData
 * fills Y before X. Each fill catches its own errors, logs them and empties only its own array, so
 * after a failure X and Y can differ in length.
 */
using System;
using System.Linq;
using DRANEREL.Charting.Entity;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet.Custom.Classes
{
	public class GraphDataFormationTVD : GraphDataBase
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(GraphDataFormationTVD));
		private readonly Guid _xAxisID;
		private readonly Guid _formationID;
		private readonly bool _isVertical;

		public GraphDataFormationTVD(Graph graph)
			: base(graph, null)
		{
			_formationID = new Guid(graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeyFormationID).Value);
			_xAxisID = Graph.Track.EffectiveXAxisID;
			_isVertical = Graph.Track.Report.VerticalYAxisID.HasValue;
		}

		public override bool SupportsShading
		{
			get { return true; }
		}

		public override string CheckForErrors()
		{
			return GetFormation() != null ? null : string.Format("Formation is not found for {0}", Graph.ExKeyName);
		}

		private FormationPenetration GetFormation()
		{
			return modMain.MemoryManager.OffsetsManager.Primary.FormationTops.FirstOrDefault(x => x.FormationID == _formationID);
		}


		protected override void BuildData()
		{
			FillYFormTVD();
			FillXFormTVD();
		}

		private void FillXFormTVD()
		{
			try
			{
				if (_xAxisID == XAxis.XAxisMeasureDepthID)
				{
					// A null series becomes an empty array, and the values are copied into a new X
					// array of the same length.
					var measureDepths = modMain.MemoryManager.FormTVD.MDv(_formationID) ?? new double[0];
					X = new double[measureDepths.Length];
					measureDepths.CopyTo(X, 0);
				}
				else if (_xAxisID == XAxis.XAxisVerticalSectionID)
				{
					var verticalSection = modMain.MemoryManager.FormTVD.VSv(_formationID) ?? new double[0];
					X = new double[verticalSection.Length];
					verticalSection.CopyTo(X, 0);
				}
				else
				{
					// Any other X axis gets no points.
					X = new double[0];
				}
			}
			catch (Exception exc)
			{
				X = new double[0];
				Logger.Error(exc);
			}
		}

		private void FillYFormTVD()
		{
			try
			{
				var trueVerticalDepth = modMain.MemoryManager.FormTVD.TVDv(_formationID) ?? new double[0];
				Y = new double[trueVerticalDepth.Length];
				trueVerticalDepth.CopyTo(Y, 0);
			}
			catch (Exception exc)
			{
				Y = new double[0];
				Logger.Error(exc);
			}
		}
	}
}
