/*
 * Holds the two end points of a segment as X1, Y1 and X2, Y2.
 */
namespace LatNavNet
{
    internal class Points
    {
        public double Y2 { get; set; }
        public double X2 { get; set; }
        public double Y1 { get; set; }
        public double X1 { get; set; }
    }
}
