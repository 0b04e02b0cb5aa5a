/*
 * Works out one chart axis's bounds, tick spacing, origin and direction. The constructor takes the
 * bounds from ScaleOptions for known axes, rounded outward to 50 or 100, and otherwise keeps the
 * min and max it was given. It then derives the rest from those bounds.
 */
using System;

namespace DRANEREL.Application.Charting
{
    public class Scale : ICloneable
    {
        public double Min { get; set; }
        public double Max { get; set; }
        public double Major { get; set; }
        public double Minor { get; set; }
        public double Origin { get; set; }
        public bool Inverted { get; set; }

        public Scale() { }

        public Scale(Guid axisID, ScaleOptions so, bool isX, bool isVertical, double min, double max)
        {
            // Each branch runs only when its option values are non-null. For example, MinTsp 1234
            // becomes 1200 and MaxTsp 1234 becomes 1250, while an exact multiple such as 1250
            // still gets 50 added and becomes 1300.
            if (axisID == DRANEREL.Charting.Entity.XAxis.XAxisTspID && so.MinTsp != null && so.MaxTsp != null)
            {
                //Adjust for round numbers
                min = so.MinTsp.Value - (so.MinTsp.Value % 50);
                max = so.MaxTsp.Value - (so.MaxTsp.Value % 50) + 50;
            }
            else if ((axisID == DRANEREL.Charting.Entity.YAxis.YAxisMeasureDepthID || axisID == DRANEREL.Charting.Entity.XAxis.XAxisMeasureDepthID) 
                && so.MinMeasureDepth != null && so.MaxMeasureDepth != null)
            {
                //Adjust for round numbers
                min = so.MinMeasureDepth.Value - (so.MinMeasureDepth.Value % 50);
                // This keeps the depth range at least 2000 wide. For example, a min of 8030
                // becomes 8000 and a max of 8900 becomes 8950, but min + 2000 = 10000 is larger
                // and wins.
                max = Math.Max(so.MaxMeasureDepth.Value - (so.MaxMeasureDepth.Value % 50) + 50, min + 2000);
            }
            else if (axisID == DRANEREL.Charting.Entity.XAxis.XAxisVerticalSectionID && so.MinVS != null && so.MaxVS != null)
            {
                //Adjust for round numbers
                min = so.MinVS.Value - (so.MinVS.Value % 50);
                max = so.MaxVS.Value - (so.MaxVS.Value % 50) + 50;
            }
            else if (axisID == DRANEREL.Charting.Entity.YAxis.YAxisTrueVerticalDepthID && so.MinTVD != null && so.DeepestFormation != null && so.MaxTVD != null)
            {
                //Adjust for round numbers
                min = so.MinTVD.Value - (so.MinTVD.Value % 100);
                // The deeper of the two values sets the bottom. For example, 7420 against 7510
                // gives 7510, which rounds up to 7600.
                max = Math.Max(so.DeepestFormation.Value, so.MaxTVD.Value);
                max = max - (max % 100) + 100;
            }
            else if (axisID == DRANEREL.Charting.Entity.YAxis.YAxisDipID)
            {
                // The dip axis ignores the options and is fixed at -10 to 10.
                min = -10;
                max = 10;
            }
            else if (axisID == DRANEREL.Charting.Entity.YAxis.YAxisGammaID && so.MinGamma != null && so.MaxGamma != null)
            {
                //Adjust for round numbers
                min = so.MinGamma.Value - (so.MinGamma.Value % 50);
                max = so.MaxGamma.Value - (so.MaxGamma.Value % 50) + 50;
            }

            Min = min;
            Max = max;
            var length = Math.Abs(max - min);
            // The interval is a tenth of the span with a floor of 5. A span of 8000 to 10000 gives
            // 200 before rounding.
            var majorInterval = Math.Max(5.0, length / 10);
            Minor = 0;
            var scaleRounding = new Reports.ScaleRounding();
            Major = scaleRounding.GetRoundedUp(majorInterval, 1);
            // For a non-X axis like dip at -10..10, Min is negative, so the origin is 0.
            Origin = isX ? Max : (Min < 0 ? 0 : Min );

            Inverted = !isX && (isVertical || axisID == DRANEREL.Charting.Entity.YAxis.YAxisTrueVerticalDepthID );
        }

        public object Clone()
        {
            // Every property is a value type, so the copy can change without affecting the source.
            return MemberwiseClone();
        }
    }
}
