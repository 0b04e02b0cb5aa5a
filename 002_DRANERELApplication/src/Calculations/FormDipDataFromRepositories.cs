/*
 * Loads everything the dip calculation needs for one lateral inside a given transaction: its Step,
 * curves and all curve data. Data rows are grouped by exact Depth into CurveDatumAccessor objects
 * ordered by depth. The accessors share this object's curve list and report each written datum
 * back through AddSaved. Save then sends the collected rows to the repository in one bulk update.
 * Variance, faults and TSP 0 are looked up on request through the primary offset, and only TSP 0
 * is cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Repository;
using DRANEREL.Well.Entity;
using System.Linq.Expressions;

namespace DRANEREL.Application.Calculations
{
    public class FormDipDataFromRepositories : IFormationDipData
    {
        private readonly List<CurveDatumAccessor> _curveData;
        private readonly ICurveDataRepository _cdRepository;
        private readonly Guid _lateralID;
        private readonly double? _step;
        private readonly List<Curve> _curves;
        private readonly DbContextTransaction _txn;
        /// <summary>
        /// A HashSet, so a datum written several times is queued once under CurveDatum's equality.
        /// </summary>
        private readonly HashSet<CurveDatum> _savedValues = new HashSet<CurveDatum>();
        private Double? _tsp0;

        public FormDipDataFromRepositories(Guid lateralID, DbContextTransaction txn)
        {
            _lateralID = lateralID;
            _txn = txn;
            Lateral lateral = new DataAccess.Base.DranerelRepository<Lateral> { DbContextTransaction = txn }.FindById(lateralID);
            _cdRepository = CurveDataRepositoryHelper.Get(txn);
            _curves = new DataAccess.Base.DranerelRepository<Curve> { DbContextTransaction = txn }.FindAllByPredicate(c => c.LateralID == lateralID).ToList();
            // A lateral without a Step falls back to 1 in the Step property.
            _step = lateral.Step;

            var data = _cdRepository.QueryAll(lateralID).ToList();

            // Each row gets its Curve object attached, which the accessors need for their
            // curve-type lookups. First throws InvalidOperationException if a CurveID has no
            // matching curve.
            data.ForEach(cd => cd.Curve = _curves.First(c => c.CurveID == cd.CurveID));

            // Grouping uses exact double equality on Depth, so depths differing only slightly
            // become separate points.
            _curveData =
                data
                .GroupBy(cd => cd.Depth)
                .OrderBy(g => g.Key)
                .Select(cd => new CurveDatumAccessor(_curves, cd.Key, cd.ToList(), this, _lateralID, txn))
                .ToList();
        }

        public double Step
        {
            get
            {
                return _step ?? 1;
            }
        }

        public int Count
        {
            get
            {
                return _curveData.Count;
            }
        }

        public void AddSaved(CurveDatum cd)
        {
            _savedValues.Add(cd);
        }

        public void Save()
        {
            _cdRepository.BulkUpdate(_lateralID, _savedValues);
        }

        public IEnumerable<ICurveDatum> GetAll()
        {
            return _curveData;
        }

        public ICurveDatum this[int index]
        {
            get
            {
                return _curveData[index];
            }
        }

        public double GetVariance()
        {
            Guid primOffsetId = GetPrimaryOffsetID();
            Variance variance = new DataAccess.Base.DranerelRepository<Variance> { DbContextTransaction = _txn }.
                FindByPredicate(v => v.LateralID == _lateralID && v.OffsetID == primOffsetId);
            // Without a Variance row for the lateral and primary offset, the variance is 0.
            return variance == null ? 0 : variance.OffsetShift;
        }

        /**
         * Get the offset ID for the offset that should be used for calculations. In our case this 
         * is always the "primary" of the offsets that are currently associated with this lateral.
         */
        private Guid GetPrimaryOffsetID()
        {
            WellOffset wellOffset = new DataAccess.Base.DranerelRepository<WellOffset> { DbContextTransaction = _txn }.
                FindByPredicate(wo => wo.IsPrimary && wo.Well.Laterals.Any(l => l.LateralID == _lateralID));
            // With no primary offset, a fresh Guid is returned that matches no row, so lookups
            // built on it fall back to their defaults.
            return wellOffset == null ? Guid.NewGuid() : wellOffset.OffsetID;
        }

        /**
         * Get the lateral ID for the lateral on the primary side.
         */
        private Guid GetPrimaryOffsetLateralID()
        {
            Guid primOffsetId = GetPrimaryOffsetID();
            Lateral lat = new DataAccess.Base.DranerelRepository<Lateral> { DbContextTransaction = _txn }.
                FindByPredicate(l => l.OffsetID == primOffsetId);
            // A fresh Guid again matches nothing, so GetTsp0 then resolves to 0.
            return lat == null ? Guid.NewGuid() : lat.LateralID;
        }

        public IEnumerable<Fault> GetFaults()
        {
            // Queried again on each call, not cached.
            return new DataAccess.Base.DranerelRepository<Fault> { DbContextTransaction = _txn }.
                FindAllByPredicate(f => f.LateralID == _lateralID);
        }

        public double GetTsp0()
        {
            // A cached 0 is also reused, so a missing penetration is looked up only once.
            if (_tsp0 != null)
            {
                return (double)_tsp0;
            }
            var primOffsetLateralId = GetPrimaryOffsetLateralID();
            _tsp0 =
                new DataAccess.Base.DranerelRepository<FormationPenetration> { DbContextTransaction = _txn }.
                FindByPredicate(fp => fp.LateralID == primOffsetLateralId && fp.DistanceFromStratigraphicDatum == (double)0)?.MeasureDepth ?? 0;
            return (double)_tsp0;
        }

        public IEnumerable<CurveType> GetCurveTypes()
        {
            return _curves.Select(c => c.CurveType);
        }
    }

}
