/*
 * Gives a single depth's CurveDatum rows the ICurveDatum view used by the dip calculation. Reads
 * find the first row whose curve has the requested type. Writes create the missing curve and row
 * on demand, then queue the row with the owning FormDipDataFromRepositories so its Save can
 * persist it in bulk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using DRANEREL.DataAccess.Base;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Application.Calculations;

namespace DRANEREL.Application.Calculations
{
    public class CurveDatumAccessor : ICurveDatum
    {
        private readonly List<Curve> _curves;
        private readonly List<CurveDatum> _cd;
        private readonly FormDipDataFromRepositories _dipData;
        private readonly Guid _lateralID;
        private readonly DranerelRepository<Curve> _cRepository;
        private readonly IEntityFactory<CurveDatum> _cdFactory = new DranerelFactory<CurveDatum>();
        private readonly IEntityFactory<Curve> _cFactory = new DranerelFactory<Curve>();

        public CurveDatumAccessor(List<Curve> curves, double depth, List<CurveDatum> cd, FormDipDataFromRepositories dipData, Guid lateralID, DbContextTransaction txn)
        {
            _curves = curves;
            Depth = depth;
            _cd = cd;
            _dipData = dipData;
            _lateralID = lateralID;
            _cRepository = new DranerelRepository<Curve> { DbContextTransaction = txn };
        }

        public void SetValue(CurveType ct, double? value)
        {
            // Only the first row with a matching curve type is read or written; any later
            // duplicates are ignored.
            CurveDatum cd = (_cd.FirstOrDefault(icd => icd.Curve.CurveType == ct));
            if (cd == null)
            {
                // _curves is the list shared by every accessor of the same data set, so a curve
                // created here is reused at all other depths.
                Curve c = _curves.FirstOrDefault(cv => cv.CurveType == ct);
                if (c == null)
                {
                    c = _cFactory.Create();
                    c.Name = ct.ToString();
                    c.CurveType = ct;
                    c.LateralID = _lateralID;
                    // The new Curve is saved at once within the transaction, while the datum row
                    // waits for the owner's bulk Save.
                    _cRepository.Save(c);
                    _curves.Add(c);
                }
                cd = _cdFactory.CreateForBulkInsert(v => v.CurveDataID = System.Guid.NewGuid());
                cd.Depth = Depth;
                cd.CurveID = c.CurveID;
                cd.Curve = c;
                _cd.Add(cd);
            }
            cd.Value = value;
            // Every write is queued, even one that stores the same value again.
            _dipData.AddSaved(cd);
        }

        public double Depth { get; }

        public double? GetValue(CurveType ct)
        {
            // Returns null both when no row exists for the type and when the row's value is null.
            return _cd.FirstOrDefault(cd => cd.Curve.CurveType == ct)?.Value;
        }
    }
}
