/*
 * Holds three on/off flags for chart shading, legend and labels.
 */
namespace LatNavNet.Custom.Classes
{
    public class BuildChartOptions
    {
        public bool ShowShading { get; set; }
        public bool ShowLegend { get; set; }
        public bool ShowLabels { get; set; }
    }
}
