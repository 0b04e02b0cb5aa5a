/*
 * Holds the choices a report-creation wizard collects: report-level settings, the ordered track
 * list, and the graph list chosen for each track. CopyFrom fills all three from an existing report
 * so the wizard starts from a copy of it.
 */
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Application.Reports;
using DRANEREL.Charting.Entity;

namespace LatNavNet.ReportCreateWizard
{
	public class ReportCreateContext
	{
		private readonly ReportEditService _reportEditService = new ReportEditService();

		public ReportOption ReportOption { get; } = new ReportOption();
		public List<TrackOption> TrackOptions = new List<TrackOption>();
		public IDictionary<TrackOption, List<GraphOption>> Graphs = new Dictionary<TrackOption, List<GraphOption>>();

		/// <summary>
		/// An existing track's list is cleared and refilled in place, so any code holding that list
		/// sees the new graphs.
		/// </summary>
		public void AddGraphOptions(TrackOption to, IEnumerable<GraphOption> graphOptions)
		{
			if (!Graphs.ContainsKey(to))
				Graphs.Add(to, graphOptions.ToList());
			else
			{
				Graphs[to].Clear();
				Graphs[to].AddRange(graphOptions);
			}
		}

		/// <summary>
		/// Clears earlier tracks and graphs first, so calling this again replaces the copy instead
		/// of adding to it.
		/// </summary>
		public void CopyFrom(Report report)
		{
			TrackOptions.Clear();
			Graphs.Clear();

			ReportOption.ReportName = $"{report.Name} - Copy";
			ReportOption.XAxisID = report.XAxisID;
			ReportOption.VerticalYAxisID = report.VerticalYAxisID;
			ReportOption.IsVerticalLeft = report.IsVerticalLeft;
			ReportOption.HorizontalProportion = report.HorizontalProportion;

			foreach (var reportTarck in report.Tracks.OrderBy(t => t.PositionOnReport))
			{
				// The cast to int drops the fraction of SpaceProportion, e.g. 33.7 becomes 33.
				TrackOption to = new TrackOption
				{
					IsVertical = reportTarck.IsVertical,
					Name = RptSupport.TranslateAxisTitle(reportTarck.Name),
					Percent = (int) reportTarck.SpaceProportion,
					TrackDefinition = reportTarck.TrackDefinition
				};
				TrackOptions.Add(to);
				Graphs.Add(to, new List<GraphOption>());

				var availableOptions =
					_reportEditService.GetAllAvailableOptions(report.LateralID,
						reportTarck.EffectiveXAxisID,
						reportTarck.EffectiveYAxisID).ToList();

				// Graphs that have coordinates are skipped and only the others are matched against
				// the options.
				foreach (var graph in reportTarck.Graphs.Where(g => !g.GetGraphCoordinates().Any()))
				{
					// A match needs the same graph definition ID and ExKeyName, with null treated
					// as empty, so null and "" are equal.
					GraphOption go = availableOptions
						.FirstOrDefault(x => x.GraphDefinition.GraphDefinitionID == graph.GraphDefinitionID &&
						                     (x.ExKeyName ?? "") == (graph.ExKeyName ?? ""));

					// A graph with no matching option is dropped from the copy.
					if (go != null)
						Graphs[to].Add(go);
				}
			}
		}
	}
}
