/*
 * Holds one point's optional depth, section, TSP, gamma and dip values; any of them may be null.
 */
namespace LatNavNet.Custom.Classes
{
    public class PointData
    {
        public double? MeasureDepth { get; set; }
        public double? TrueVerticalDepth { get; set; }
        public double? VerticalSection { get; set; }
        public double? TSP { get; set; }
        public double? Gamma { get; set; }
        public double? Dip { get; set; }
    }
}
