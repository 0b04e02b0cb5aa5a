/*
 * Supplies a well plan's trajectory to a chart, with TVD on Y and measured depth or vertical
 * section on X, depending on the track's effective X axis. GetPlanData loads the plan rows once
 * and caches them, so both fills and CheckForErrors share one list. Both fills skip the first plan
 * row, so N rows give N-1 points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Well;
using DRANEREL.Well.Entity;
using log4net;

namespace LatNavNet.Custom.Classes
{
	public class GraphDataPlan : GraphDataBase
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(GraphDataPlan));
		private readonly Guid? _xAxisID;
		private readonly string _planName;
		private IList<PlanDatum> _planData;

		public override string CheckForErrors()
		{
			return !GetPlanData().Any() ? string.Format("Plan data is not found for {0}", _planName) : null;
		}

		public GraphDataPlan(Graph graph)
			: base(graph, null)
		{
			_xAxisID = Graph.Track.EffectiveXAxisID;
			_planName = Graph.ExKeyName;
		}

		protected override void BuildData()
		{
			FillYPlan();
			FillXPlan();
		}

		private void FillXPlan()
		{
			IList<PlanDatum> planData = GetPlanData();
			// A row missing its chosen value leaves a zero at that position, and so does any X
			// axis other than MD or VS. For example, three rows where the middle one lacks VS give
			// X = {0, VS of the last row}.
			X = planData.Count > 0 ? new double[planData.Count - 1] : new double[0];

			try
			{
				if (_xAxisID.HasValue)
				{
					if (_xAxisID == XAxis.XAxisMeasureDepthID)
					{
						for (int i = 1; i < planData.Count; i++)
							X[i - 1] = planData[i].MeasureDepth;
					}
					else if (_xAxisID == XAxis.XAxisVerticalSectionID)
					{
						for (int i = 1; i < planData.Count; i++)
						{
							if (planData[i].VerticalSection.HasValue)
							{
								double val = planData[i].VerticalSection.Value;
								X[i - 1] = val;
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				X = new double[0];
				Logger.Error(exc);
			}
		}

		private void FillYPlan()
		{
			try
			{
				IList<PlanDatum> planData = GetPlanData();
				Y = planData.Count > 0 ? new double[planData.Count - 1] : new double[0];

				for (int i = 1; i < planData.Count; i++)
				{
					if (planData[i].TrueVerticalDepth.HasValue)
					{
						double val = planData[i].TrueVerticalDepth.Value;
						Y[i - 1] = val;
					}
				}
			}
			catch (Exception exc)
			{
				Y = new double[0];
				Logger.Error(exc);
			}
		}

		private IList<PlanDatum> GetPlanData()
		{
			if (_planData != null)
			{
				return _planData;
			}

			PlanDataRepository planDataRepository = new PlanDataRepository();

			// An empty name, the literal "Active", or the name of an active plan on the lateral
			// uses the in-memory plan data. Any other name is fetched by lateral number and plan
			// name, ordered by measured depth.
			if (string.IsNullOrEmpty(_planName) ||
				_planName.Equals("Active") ||
				modMain.MemoryManager.Lateral.Plans.Where(p => p.Name.Equals(_planName)).Select(p => p.IsActive).FirstOrDefault())
			{
				return _planData = modMain.MemoryManager.PlanData;
			}

			_planData = planDataRepository.FindAllByPredicate(pd => pd.Plan.LateralID == PublicDef.gLateralNumber && pd.Plan.Name.Equals(_planName), null)
				.OrderBy(pd => pd.MeasureDepth).ToList();

			return _planData;
		}
	}
}
