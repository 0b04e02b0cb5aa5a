/*
 * Turns chart report entities into template objects: each report becomes a ReportTemplate, and
 * each of its tracks becomes a TrackTemplate. Each track's graphs are sorted into formation
 * graphs, offset graphs and the rest. Formation graphs become FormationTemplates that are gathered
 * across a report's tracks. Offset graphs are reduced to two colours, one for the graph of the
 * well's primary offset and one for the others. The remaining graphs become GraphTemplates. Each
 * track queries a well offset repository to find that primary offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.Application.Templates.Report
{
    /// <summary>
    /// Builds serializable templates from report entities. Formation templates collected from all
    /// tracks are kept in a field and cleared per report, so one instance must not run two
    /// CreateTemplates calls at once.
    /// </summary>
    public class TemplateCreator
    {
        private readonly List<FormationTemplate> _formationTemplates = new List<FormationTemplate>();

        /// <summary>
        /// Create the templates from an entitites source.
        /// </summary>
        /// <param name="reports">The reports entities.</param>
        /// <returns>A list of report templates.</returns>
        public IEnumerable<ReportTemplate> CreateTemplates(IEnumerable<DRANEREL.Charting.Entity.Report> reports)
        {
            var reportTemplates = new List<ReportTemplate>();
            // AddRange enumerates the lazy Select at once, so templates are built here in report
            // order.
            reportTemplates.AddRange(reports.Select(CreateReportTemplate));

            return reportTemplates;
        }

        private ReportTemplate CreateReportTemplate(DRANEREL.Charting.Entity.Report report)
        {
            // The list is cleared per report, so each report gets only its own formations. ToList
            // runs the track projection now, before the list is read below, so this report's
            // formations are included.
            _formationTemplates.Clear();
            var trackTemplates = report.Tracks.Select(CreateTrackTemplate).ToList();

            // DistinctBy keeps the first template for each formation name, so when two tracks show
            // the same formation, the earlier track's id and colour are kept.
            return new ReportTemplate
            {
                ReportName = report.Name,
                XAxisID = report.XAxisID,
                VerticalYAxisID = report.VerticalYAxisID,
                IsVerticalLeft = report.IsVerticalLeft,
                IsDefaultOpen = report.IsDefaultOpen,
                ReportOrder = report.ReportOrder,
                HorizontalProportion = report.HorizontalProportion,
                TrackTemplates = trackTemplates,
                FormationTemplates = _formationTemplates.DistinctBy(f => f.FormationName).ToList()
            };
        }

        /// <summary>
        /// This repository is queried once per track for the report well's primary offset.
        /// </summary>
        private readonly IEntityRepository<WellOffset> _wellOffsetRepository = new DranerelRepository<WellOffset>();

        private TrackTemplate CreateTrackTemplate(Track track)
        {
            // A graph flagged as both formation and offset goes into both lists and sets both
            // include flags.
            var formationGraphs = track.Graphs.Where(g => g.IsFormationGraph).ToList();

            var offsetGraphs = track.Graphs.Where(g => g.IsOffsetGraph).ToList();

            // Formation templates are added to the shared field, so the report collects them from
            // all of its tracks.
            _formationTemplates.AddRange(formationGraphs.Select(CreateFormationTemplate));

            // Except compares with default equality and also returns distinct items, so a graph
            // listed twice yields one template.
            var otherGraphTemplates = track.Graphs
                .Except(formationGraphs)
                .Except(offsetGraphs)
                .Select(CreateGraphTemplate)
                .ToList();

            // A label whose Graph is null counts as a formation label only if it has formation
            // penetrations.
            var formationLabel = track.GraphLabels.FirstOrDefault(gl => (gl.Graph?.IsFormationGraph ?? false) || gl.GraphLabelFormationPenetrations.Any());

            var primaryWellOffset = _wellOffsetRepository.FindByPredicate(wo => wo.WellID == track.Report.WellID && wo.IsPrimary);

            // An offset graph matches when its OffsetID key parses to the primary offset's id.
            // With no primary offset, nothing matches. A key value that is not Guid text makes new
            // Guid throw.
            var primaryOffsetGraph = offsetGraphs.FirstOrDefault(og => primaryWellOffset != null && og.GetGraphKeyCollection().Any(gk => gk.KeyName == GraphKey.KeyOffsetID && new Guid(gk.Value) == primaryWellOffset.OffsetID));

            // Removed primaryOffsetGraph in case it was null, but we still want offset graphs.
            var nonPrimaryOffsetGraphs = offsetGraphs.Where(og => primaryOffsetGraph == null || og.GraphID != primaryOffsetGraph.GraphID).ToList();

            // IncludeOffsets counts the primary graph too. NonPrimaryOffsetColor takes the
            // smallest colour value, so colours 7 and 3 give 3, and it is null when no other
            // offset graph exists because Min throws on an empty list. The formation label fields
            // are null when the track has no such label.
            return new TrackTemplate
            {
                TrackDefID = track.TrackDefinitionID,
                YOrigin = track.YOrigin,
                IsVertical = track.IsVertical,
                IncludeFormations = formationGraphs.Any(),
                IncludeOffsets = offsetGraphs.Any(),
                FormationLabelYValue = formationLabel?.YValue,
                FormationLabelBorder = (int?)formationLabel?.BorderType,
                FormationLabelOrientation = (int?)formationLabel?.Orientation,
                PositionOnReport = track.PositionOnReport,
                SpacePropotion = track.SpaceProportion,
                ShowLegend = track.ShowLegend,
                XOrigin = track.XOrigin,
                GraphTemplates = otherGraphTemplates,
                PrimaryOffsetColor = primaryOffsetGraph?.Color,
                NonPrimaryOffsetColor = nonPrimaryOffsetGraphs.Any() ? nonPrimaryOffsetGraphs.Min(og => og.Color) : (int?)null
            };
        }

        private FormationTemplate CreateFormationTemplate(Graph graph)
        {
            // A formation graph without a FormationID key gives an empty template instead of
            // reaching the Guid parse below.
            if (graph.GetGraphKeyCollection().All(ext => ext.KeyName != GraphKey.KeyFormationID))
                return new FormationTemplate();

            // First cannot fail after the check above, but the key value must be Guid text.
            var key = graph.GetGraphKeyCollection().First(ext => ext.KeyName == GraphKey.KeyFormationID);

            return new FormationTemplate
            {
                FormationId = new Guid(key.Value),
                FormationName = graph.ExKeyName,
                Color = graph.Color
            };
        }

        private GraphTemplate CreateGraphTemplate(Graph graph)
        {
            // A graph without a YCurveName key gets a null YCurveName.
            var yCurveName = graph.GetGraphKeyCollection().FirstOrDefault(ext => ext.KeyName == GraphKey.KeyYCurveName)?.Value;

            // GraphDefinition must be loaded, because its Title is read directly.
            return new GraphTemplate
            {
                GraphDefID = graph.GraphDefinitionID,
                GraphDefTitle = graph.GraphDefinition.Title,
                Name = graph.Name,
                Color = graph.Color,
                LineStyle = graph.LineStyle,
                LineWeight = graph.LineWeight,
                UseDots = graph.UseDots,
                YCurveName = yCurveName,
                ExKeyName = graph.ExKeyName
            };
        }
    }
}
