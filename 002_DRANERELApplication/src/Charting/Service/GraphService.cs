/*
 * Applies one display style to every graph on a lateral that references a given extension. It
 * loads the matching graphs, overwrites their color, line style and weight, and saves them
 * together.
 */
using System.Linq;
using DRANEREL.Charting.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;

namespace DRANEREL.Application.Charting.Service
{
    public class GraphService
    {
        /// <summary>
        /// Search any graph reference the extension id pass and update the prop to display
        /// </summary>
        public void UpdateGraphsAcrossReports(int color, short lineStyle, short lineWeight, System.Guid extensionID, System.Guid lateralID)
        {
            var graphRepo = new DranerelRepository<Graph>();

            // Matching uses the extension id's string form and is limited to the given lateral.
            var graphs = graphRepo.FindAllByPredicate(g => g.Extensions.Contains(extensionID.ToString()) && g.LateralID == lateralID).ToList();

            graphs.ForEach(g =>
            {
                g.Color = color;
                g.LineStyle = lineStyle;
                g.LineWeight = lineWeight;
                g.ChangeState = ChangeState.Modified;
            });

            // When nothing matches, SaveAll receives an empty list.
            graphRepo.SaveAll(graphs);
        }
    }
}
