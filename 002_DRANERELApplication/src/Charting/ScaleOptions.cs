/*
 * Collects minimum and maximum depths and values per curve type for one lateral, plus the well's
 * deepest formation penetration, as input for Scale. The constructor queries curve data of four
 * types and reduces it to one summary per type. Each property is then filled from its type's
 * summary or from a fixed default. With no usable data point it returns early, and every property
 * stays null.
 */
using System;
using System.Linq;
using DRANEREL.Application.Well.Service;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;

namespace DRANEREL.Application.Charting
{
    public class ScaleOptions
    {
        public double? MinTsp { get; }
        public double? MaxTsp { get; }
        public double? MinVS { get; }
        public double? MaxVS { get; }
        public double? MinTVD { get; }
        public double? MaxTVD { get; }
        public double? MinGamma { get; }
        public double? MaxGamma { get; }
        public double? MinMeasureDepth { get; }
        public double? MaxMeasureDepth { get; }
        public double? DeepestFormation { get; }

        private readonly DoubleUtility _doubleUtility = new DoubleUtility();

        public ScaleOptions(IEntityRepository<Curve> curveRepo, ICurveDataRepository curveDataRepo, 
            Guid wellId, Guid lateralId, double nullValue)
        {
            // Each of these types feeds one Min/Max pair below: TSP variance, VS, TVD or gamma.
            var ctypes = new[]
            {
                CurveType.WB_VS_Gamma,
                CurveType.WB_TVD_Gamma,
                CurveType.WB_Variance_From_TSP_0,
                CurveType.GAMMA_RAY
            };

            var curveIds = curveRepo.FindAllByPredicate(c =>
                 c.LateralID == lateralId && ctypes.Contains(c.CurveType)).Select(c => c.CurveID);

            // A point is kept only if it has a non-null value from a listed curve. After ToList,
            // points that DoubleUtility treats as null or hole for nullValue are dropped in
            // memory. Each remaining type then yields its depth and value extremes.
            var minMax = curveDataRepo.QueryAll(lateralId)
                .Where(cd => cd.Value != null && curveIds.Contains(cd.CurveID))
                .ToList()
                .Where(cd => !new DoubleUtility().IsNullOrHoleValue(cd.Value, nullValue))
                .GroupBy(cd => cd.Curve.CurveType)
                .Select(g => new
                {
                    CurveType = g.Key,
                    MinDepth = g.Min(cd => cd.Depth),
                    MaxDepth = g.Max(cd => cd.Depth),
                    MinValue = g.Min(cd => cd.Value),
                    MaxValue = g.Max(cd => cd.Value)
                }).ToList();

            if (!minMax.Any())
            {
                // With every property null, Scale keeps the caller's bounds for every axis except
                // dip.
                return;
            }

            // The depth bounds cover all four types together, not a single curve.
            MinMeasureDepth = minMax.Min(g => g.MinDepth);
            MaxMeasureDepth = minMax.Max(g => g.MaxDepth);

            if (_doubleUtility.IsZero(MaxMeasureDepth.Value))
            {
                // A maximum depth that DoubleUtility reports as zero falls back to 3000, so the
                // depth axis still has a range.
                MaxMeasureDepth = 3000;
            }

            // A type with no points gets a default. For example, no TSP variance data gives -2000
            // to 100.
            MinTsp = minMax.FirstOrDefault(g => g.CurveType == CurveType.WB_Variance_From_TSP_0)?.MinValue ?? -2000;
            MaxTsp = minMax.FirstOrDefault(g => g.CurveType == CurveType.WB_Variance_From_TSP_0)?.MaxValue ?? 100;

            MinVS = minMax.FirstOrDefault(g => g.CurveType == CurveType.WB_VS_Gamma)?.MinValue ?? -100;
            MaxVS = minMax.FirstOrDefault(g => g.CurveType == CurveType.WB_VS_Gamma)?.MaxValue ?? 500;

            MinTVD = minMax.FirstOrDefault(g => g.CurveType == CurveType.WB_TVD_Gamma)?.MinValue ?? 1000;
            MaxTVD = minMax.FirstOrDefault(g => g.CurveType == CurveType.WB_TVD_Gamma)?.MaxValue ?? 5000;

            MinGamma = minMax.FirstOrDefault(g => g.CurveType == CurveType.GAMMA_RAY)?.MinValue ?? 0;
            MaxGamma = minMax.FirstOrDefault(g => g.CurveType == CurveType.GAMMA_RAY)?.MaxValue ?? 200;

            var formPenService = new FormPenService();
            // This is reached only when some curve data exists, because of the early return above.
            DeepestFormation = formPenService.GetDeepestFormationPenetration(wellId).MeasureDepth;
        }
    }
}
