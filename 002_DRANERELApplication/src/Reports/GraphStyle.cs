/*
 * Settings bag for a graph line's color, line style, weight and whether dots are drawn.
 */
namespace DRANEREL.Application.Reports
{
    public class GraphStyle
    {
        public int Color { get; set; }
        public short LineStyle { get; set; }
        public short LineWeight { get; set; }
        public bool UseDots { get; set; }
    }
}
