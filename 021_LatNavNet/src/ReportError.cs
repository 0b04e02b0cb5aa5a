/*
 * Pairs an error message with the chart graph it concerns, or with null when no graph applies.
 */
using DRANEREL.Charting.Entity;

namespace LatNavNet
{
    public class ReportError
    {
        public ReportError(Graph graph, string error)
        {
            Graph = graph;
            Error = error;
        }

        public Graph Graph { get; }

        public string Error { get; }
    }
}
