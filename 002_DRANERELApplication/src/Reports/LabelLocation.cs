/*
 * Describes where and how a label sits: an optional graph it is attached to, XY mode, coordinates,
 * connection and offset, plus orientation, rotation and alignment as enums. It can be filled from
 * a stored GraphLabel, casting that label's short codes to the enums.
 */
using DRANEREL.Charting.Entity;

namespace DRANEREL.Application.Reports
{
    public class LabelLocation
    {
        public LabelLocation() { }

        public LabelLocation(GraphLabel gl)
        {
            AttachedToGraph = gl.Graph;
            IsXY = gl.IsXY;
            X = gl.XValue;
            Y = gl.YValue;
            IsConnected = gl.IsConnected;
            Offset = gl.Offset;
            // Enum casts do no range checks, so a stored code with no matching member is kept as a
            // bare number.
            Orientation = (LabelOrientation)gl.Orientation;
            Rotation = (LabelRotation)gl.Rotate;
            HorizontalAlignment = (LabelHorizontalAlignment)gl.HorizontalAlignment;
        }

        public Graph AttachedToGraph { get; set; }
        public bool IsXY { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public bool IsConnected { get; set; }
        public short Offset { get; set; }
        public LabelOrientation Orientation { get; set; }
        public LabelRotation Rotation { get; set; }
        public LabelHorizontalAlignment HorizontalAlignment { get; set; }
    }
}
