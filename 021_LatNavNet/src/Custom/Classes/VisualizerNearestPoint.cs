/*
 * Holds a data point with its distance, point index, series index and graph.
 */
namespace LatNavNet.Custom.Classes
{
    public class VisualizerNearestPoint
    {
        public PointD DataPoint { get; set; }
        public int Distance { get; set; }
        public int PointIndex { get; set; }
        public VisualizerGraph Graph { get; set;}
        public int SeriesIndex { get; set; }
    }
}
