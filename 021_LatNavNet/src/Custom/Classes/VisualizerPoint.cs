/*
 * Holds one position in pixel and data coordinates, its chart, plot and legend flags, and a
 * nearest-point record.
 */
using System.Drawing;

namespace LatNavNet.Custom.Classes
{
    public class VisualizerPoint
    {
        public bool IsOnChart { get; set; }

        public bool IsOnPlot { get; set; }

        public bool IsOnLegend { get; set; }

        public Point XYCoord { get; set; }

        public PointD DataCoord { get; set; }

        public VisualizerNearestPoint NearestPoint { get; set; }

    }
}
