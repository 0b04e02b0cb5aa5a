/*
 * Contract for a chart series: X and Y arrays with their bounds, flags for fitting, segment
 * colors, shading, scaling and offset, plus methods to clear the data, report errors as a string
 * and map a depth to an X index.
 */
using C1.Win.C1Chart;

namespace LatNavNet.Custom.Classes
{
    public interface IGraphData
    {
        double[] XData { get; }
        double[] YData { get; }
        bool IsStandard { get; }
        bool CanHaveSegmentColors { get; }
        FitTypeEnum FitType { get; }
        bool SupportsShading { get; }
        bool IsUsedToSetDefaultScale { get; }
        bool IsFormation { get; }
        bool IsOffset { get; }
        double MinY { get; }
        double MaxY { get; }
        double MinX { get; }
        double MaxX { get; }
        bool HasData { get; }
        bool IsDependentOnAxisToPopulate { get; }
        void ResetData();
        string CheckForErrors();
        int GetXIndexForMeasureDepth(double colorStartDepth);
    }
}
