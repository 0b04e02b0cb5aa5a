/*
 * Lists report definition kinds, each with a display label in a Description attribute; numbering
 * starts at 1, so the default 0 names none.
 */
using System.ComponentModel;

namespace DRANEREL.Charting.Entity
{
    internal enum ReportDefType
    {
        [Description("True Stratigraphic Position Log")]
        TrueStratigraphicPositionLog = 1,
        /// <summary>
        /// Implicitly 2, then 3 and 4 follow in order.
        /// </summary>
        [Description("True Stratigraphic Position Log - Full")]
        TrueStratigraphicPositionLogFull,
        [Description("WellborePlot: Vertical Section View")]
        WellborePlotVerticalSectionView,
        [Description("WellborePlot: Measured Depth View")]
        WellborePlotMeasuredDepthView
    }
}
