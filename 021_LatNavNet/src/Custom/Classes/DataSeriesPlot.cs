/*
 * Keeps private copies of a chart series' X and Y values together with the ChartDataSeries they
 * belong to. The values can then be read as points or as ranges, and UpdateSeriesData pushes them
 * back into the chart.
 */
using C1.Win.C1Chart;
using System.Drawing;
using System.Linq;

namespace LatNavNet.Custom.Classes
{
    public class DataSeriesPlot
    {
        private readonly ChartDataSeries _chartDataSeries;

        public double[] XData { get; }
        public double[] YData { get; }

        public PointF[] PointData
        {
            get
            {
                // Builds a new array on every read, sized by XData; YData must be at least as
                // long, or the indexing throws.
                PointF[] pointData = new PointF[XData.Length];
                for (int i = 0; i < XData.Length; i++)
                {
                    pointData[i] = new PointF((float)XData[i], (float)YData[i]);
                }
                return pointData;
            }
        }

        public DataSeriesPlot(ChartDataSeries cds, double[] x, double[] y, int start)
        {
            StartIndex = start;
            XData = new double[x.Length];
            YData = new double[y.Length];
            // Because the values are copied, later changes to the caller's arrays do not reach
            // XData or YData.
            x.CopyTo(XData, 0);
            y.CopyTo(YData, 0);
            _chartDataSeries = cds;
        }

        public void UpdateSeriesData()
        {
            _chartDataSeries.X.CopyDataIn(XData);
            _chartDataSeries.Y.CopyDataIn(YData);
        }

        public ChartDataSeries ChartDataSeries
        {
            get { return _chartDataSeries; }
        }

        public double MinX
        {
            // Enumerable.Min and Max throw on an empty array, so these four properties need at
            // least one value.
            get { return XData.Min(); }
        }

        public double MaxX
        {
            get { return XData.Max(); }
        }

        public double MinY
        {
            get { return YData.Min(); }
        }

        public double MaxY
        {
            get { return YData.Max(); }
        }

        public int StartIndex { get; }
    }
}
