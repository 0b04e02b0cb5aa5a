/*
 * Reads the fault lateral's vertical-section and true-vertical-depth gamma curves at the fault's
 * measured depth and returns them as a two-element array. Any value that can't be found comes back
 * as zero.
 */
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using System;
using System.Linq;

namespace DRANEREL.Application.Well.Service
{
    public class FaultService
    {
        private readonly IEntityRepository<Curve> _curveRepository = new DranerelRepository<Curve>();
        /// <summary>
        /// Returns an array [vs,tvd] of computed vs and tvd from actual gamma data in the DB
        /// </summary>
        /// <param name="fault"></param>
        /// <returns></returns>
        public double[] GetVSAndTVD(Fault fault)
        {
            var curveDataRepo = CurveDataRepositoryHelper.Get();
            var ctypes = new CurveType[] { CurveType.WB_VS_Gamma, CurveType.WB_TVD_Gamma };
            var curveIds = _curveRepository.FindAllByPredicate(c => c.LateralID == fault.LateralID && ctypes.Contains(c.CurveType)).Select(c => c.CurveID);
            // Passing the fault depth as both range bounds limits the query to data points at that
            // one depth.
            var exactMatchCurveDatums = curveDataRepo.QueryAll(curveIds, fault.MeasureDepth, fault.MeasureDepth) as IQueryable<CurveDatum>;

            // The `as` cast gives null if the repository's result is not an `IQueryable`, and the
            // method then returns [0, 0].
            if (exactMatchCurveDatums == null)
            {
                return new double[2];
            }

            var cds = exactMatchCurveDatums.Select(cd => new { CurveType = cd.Curve.CurveType, Value = cd.Value }).ToList();

            var vs = cds.FirstOrDefault(cd => cd.CurveType == CurveType.WB_VS_Gamma);
            // Zero is used both when no datum exists for this curve type and when the datum's
            // `Value` is null.
            double verticalSection = vs != null ? vs.Value ?? 0 : 0;
            var tvd = cds.FirstOrDefault(cd => cd.CurveType == CurveType.WB_TVD_Gamma);
            double trueVerticalDepth = tvd != null ? tvd.Value ?? 0 : 0;

            return new[] { verticalSection, trueVerticalDepth };
        }
    }
}
