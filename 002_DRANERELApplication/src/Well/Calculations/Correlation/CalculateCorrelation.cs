/*
 * Computes a Pearson correlation between a lateral's gamma readings and an offset well's gamma
 * readings. MakeXY sorts the offset readings by TSPAdjustedDepth and pairs each lateral reading
 * with offset gamma linearly interpolated at the same depth. Lateral readings outside the offset
 * depth span are dropped. The bracketing pair found for one lateral reading is reused while it
 * still brackets the next depth, and a binary search runs only when it does not. The private
 * Calculate then turns the points into means, population standard deviations and the coefficient.
 */
namespace DRANEREL.Application.Well.Calculations.Correlation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Infrastructure.Double;
    using log4net;

    public class CalculateCorrelation
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (CalculateCorrelation));

        private readonly DoubleUtility _doubleUtility = new DoubleUtility();

        /// <summary>
        /// Compares readings by TSPAdjustedDepth alone, so BinarySearch can probe with a reading
        /// that carries only a depth.
        /// </summary>
        private static readonly Infrastructure.Entity.ProjectionComparer<GammaReading, double> GammaReadingSearchComparer =
            new Infrastructure.Entity.ProjectionComparer<GammaReading, double>(cd => cd.TSPAdjustedDepth,
                                                                               new Infrastructure.Entity.DoubleComparer(4)
                );

        public class Point
        {
            public double X { get; private set; }
            public double Y { get; private set; }

            public Point(double x, double y)
            {
                X = x;
                Y = y;
            }
        }

        public double Calculate(IEnumerable<GammaReading> lateralReadings, IEnumerable<GammaReading> offsetReadings)
        {
            var xy = MakeXY(lateralReadings, offsetReadings).ToList();

            // Returns 0 when the two depth ranges do not overlap, before any division by a zero
            // count.
            if (!xy.Any())
            {
                return 0;
            }

            return Calculate(xy);
        }

        public IEnumerable<Point> MakeXY(IEnumerable<GammaReading> lateralReadings,
                                         IEnumerable<GammaReading> offsetReadings)
        {
            var gammaReadings = offsetReadings.OrderBy(gr => gr.TSPAdjustedDepth).ToList();

            GammaReading gr1 = null;
            GammaReading gr2 = null;

            foreach (var lateralReading in lateralReadings)
            {
                var lateralDepth = lateralReading.TSPAdjustedDepth;

                // The short-circuit reuses gr1 and gr2 while they still bracket this depth;
                // otherwise FindGammaReadings refills them through ref.
                if ((gr1 != null && gr2 != null
                     && gr1.TSPAdjustedDepth <= lateralDepth && gr2.TSPAdjustedDepth >= lateralDepth)
                    || FindGammaReadings(gammaReadings, lateralDepth, ref gr1, ref gr2))
                {
                    var lateralGamma = lateralReading.Gamma;
                    var offsetGamma = CalculateGammaBetween(gr1, gr2, lateralDepth);

                    yield return new Point(lateralGamma, offsetGamma);
                }
            }
        }

        public double CalculateGammaBetween(GammaReading gr1, GammaReading gr2, double md)
        {
            if (!_doubleUtility.Equals(gr1.TSPAdjustedDepth, gr2.TSPAdjustedDepth))
            {
                // Gr1 at depth 100 with gamma 50 and gr2 at 110 with gamma 70 give 50 + (20/10)*5
                // = 60 at depth 105.
                return gr1.Gamma + ((gr2.Gamma - gr1.Gamma)/(gr2.TSPAdjustedDepth - gr1.TSPAdjustedDepth))*
                       (md - gr1.TSPAdjustedDepth);
            }

            // Equal depths would make the slope divide by zero, so the first gamma is used.
            return gr1.Gamma;
        }

        public bool FindGammaReadings(List<GammaReading> gammaReadings, double md, ref GammaReading gr1,
                                      ref GammaReading gr2)
        {
            // BinarySearch needs the list sorted by the same key as the comparer, which MakeXY
            // does before calling.
            var index = gammaReadings.BinarySearch(new GammaReading {TSPAdjustedDepth = md}, GammaReadingSearchComparer);

            int index2;

            if (index >= 0)
            {
                index2 = index;
            }
            else
            {
                // A negative result is the bitwise complement of the index where the depth would
                // be inserted.
                index2 = ~index;
            }

            // An index of 0 lies before the first reading and Count lies past the last, so no pair
            // brackets md. An exact match on the first reading also returns false here.
            if (index2 == 0 || index2 == gammaReadings.Count)
            {
                return false;
            }

            // An exact match at index i pairs readings i-1 and i, so interpolation returns reading
            // i's gamma.
            gr1 = gammaReadings.ElementAt(index2 - 1);
            gr2 = gammaReadings.ElementAt(index2);

            return true;
        }

        private double Calculate(IEnumerable<Point> xy)
        {
            var xyList = xy.ToList();
            var n = xyList.Count();

            // Grouping on a constant puts every point in one group, so both averages come from a
            // single Select.
            var avg =
                xyList
                    .GroupBy(p => true)
                    .Select(g => new Point(g.Average(p => p.X), g.Average(p => p.Y)))
                    .First();

            // Dividing by n gives population standard deviations.
            var sigma =
                xyList
                    .GroupBy(p => true)
                    .Select(g => new Point(
                                     Math.Sqrt(g.Sum(p => Math.Pow(p.X - avg.X, 2))/n),
                                     Math.Sqrt(g.Sum(p => Math.Pow(p.Y - avg.Y, 2))/n)))
                    .First()
                ;

            // Population covariance divided by the product of the two deviations gives a
            // coefficient between -1 and 1.
            return xyList
                .Sum(p => (p.X - avg.X)*(p.Y - avg.Y))/n
                   /(sigma.X*sigma.Y);
        }
    }

    public class GammaReading
    {
        public double MeasureDepth { get; set; }
        public double TSPAdjustedDepth { get; set; }
        public double Gamma { get; set; }
    }
}
