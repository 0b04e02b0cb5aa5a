using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.Application.Well.Calculations
{
    /// <summary>
    /// Writes the survey curves of a lateral (TVD, vertical section, north-south and east-west) at
    /// every depth of its curve data that lies within its surveys. The TVD curve has the dip
    /// applied: TVD + VS x tan(dip), as the dip calculation does. Runs in a transaction of its own.
    /// </summary>
    public class SurveyCurvesCreator
    {
        private readonly Guid _lateralID;
        private readonly double _dip;
        private readonly IEntityFactory<Curve> _curveFactory = new DranerelFactory<Curve>();
        private readonly IEntityFactory<CurveDatum> _curveDataFactory = new DranerelFactory<CurveDatum>();

        public SurveyCurvesCreator(Guid lateralID, double dip)
        {
            _lateralID = lateralID;
            _dip = dip;
        }

        public void Execute()
        {
            using (var session = (DranerelContext)new DranerelRepository<Lateral>().CreateEntitySession())
            using (var txn = session.BeginTransaction())
            {
                var curveRepository = new DranerelRepository<Curve> { DbContextTransaction = txn };
                var curveDataRepository = CurveDataRepositoryHelper.Get(txn);

                var lateral = new DranerelRepository<Lateral>().QueryAll(session)
                    .Include(l => l.Well.WellLocation)
                    .Include(l => l.Offset.WellLocation)
                    .First(l => l.LateralID == _lateralID);
                var isFeet = (lateral.Well?.WellLocation ?? lateral.Offset?.WellLocation)?.UsesFeet ?? true;

                // Copies are calculated, so the stored survey readings stay as they are.
                var surveys = new SurveyDataRepository { DbContextTransaction = txn }
                    .FindAllByPredicate(sd => sd.LateralID == _lateralID)
                    .OrderBy(sd => sd.MeasureDepth)
                    .Select(sd => (SurveyDatum)sd.Clone())
                    .ToList();

                // Without two readings there is no course, so no curve is written.
                if (surveys.Count < 2)
                {
                    return;
                }

                var calculator = new SurveyDataCalculator(true);
                for (var i = 1; i < surveys.Count; i++)
                {
                    if (surveys[i - 1].MeasureDepth == surveys[i].MeasureDepth)
                    {
                        throw new Exception("Invalid survey data, two readings have the same MD value.");
                    }

                    calculator.CalculateSurveyPoint(surveys[i - 1], surveys[i], lateral.ProposedAzimuth, isFeet);
                }

                var firstDepth = surveys.First().MeasureDepth;
                var lastDepth = surveys.Last().MeasureDepth;
                var depths = curveDataRepository.QueryAll(_lateralID)
                    .Select(cd => cd.Depth)
                    .Where(d => d >= firstDepth && d <= lastDepth)
                    .Distinct()
                    .OrderBy(d => d)
                    .ToList();

                var points = new List<ISurveyReading>();
                var index = 1;
                foreach (var depth in depths)
                {
                    // The first survey at or below the depth, and the one before it, bound the
                    // course the depth lies on; the depth of the first survey starts the first
                    // course. Both lists are sorted, so the search goes on from the last course.
                    while (surveys[index].MeasureDepth < depth)
                    {
                        index++;
                    }
                    points.Add(calculator.CalculateSurveyPointForMeasureDepth(surveys[index - 1], surveys[index], depth, lateral.ProposedAzimuth, isFeet));
                }

                var tanDip = Math.Tan(Calc.DegreesToRadians(_dip));
                WriteCurve(curveRepository, curveDataRepository, CurveType.WB_TVD_Gamma, points,
                    p => p.TrueVerticalDepth.Value + p.VerticalSection.Value * tanDip);
                WriteCurve(curveRepository, curveDataRepository, CurveType.WB_VS_Gamma, points, p => p.VerticalSection.Value);
                WriteCurve(curveRepository, curveDataRepository, CurveType.N_S, points, p => p.NorthSouth.Value);
                WriteCurve(curveRepository, curveDataRepository, CurveType.E_W, points, p => p.EastWest.Value);

                txn.Commit();
            }
        }

        /// <summary>
        /// Replaces the data of the lateral's curve of this type, creating the curve when the lateral
        /// has none.
        /// </summary>
        private void WriteCurve(IEntityRepository<Curve> curveRepository, DRANEREL.Well.Repository.ICurveDataRepository curveDataRepository,
            CurveType curveType, IEnumerable<ISurveyReading> points, Func<ISurveyReading, double> value)
        {
            var curve = curveRepository.FindByPredicate(c => c.LateralID == _lateralID && c.CurveType == curveType);
            if (curve == null)
            {
                curve = _curveFactory.Create();
                curve.LateralID = _lateralID;
                curve.CurveType = curveType;
                curve.Name = curveType.ToString();
                curve.Description = "Calculated Curve";
                curve.IsCalculated = true;
                curveRepository.Save(curve);
            }
            else
            {
                curveDataRepository.Delete(curve.CurveID, double.MinValue, double.MaxValue);
            }

            var curveData = points.Select(p =>
            {
                var datum = _curveDataFactory.CreateForBulkInsert(cd => { cd.CurveDataID = Guid.NewGuid(); });
                datum.CurveID = curve.CurveID;
                datum.Depth = p.MeasureDepth;
                datum.Value = Math.Round(value(p), 4);
                return datum;
            }).ToList();

            curveDataRepository.BulkInsert(_lateralID, curveData);
        }
    }
}
