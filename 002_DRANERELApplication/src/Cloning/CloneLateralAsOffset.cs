/*
 * Copies a lateral into a new offset that has no well: it loads the source lateral, has the well
 * location cloned, then saves a new Offset, an optional Clone record, a copy of the lateral, an
 * empty Gamma_Org curve, the correlation readings re-indexed by TVD, and shifted formation
 * penetrations. Execute runs these steps in a fixed order because later steps look up ids that
 * earlier ones register in the shared CloneContext. CalculateCurveData leaves the TVD rows in a
 * field that CalculateFormPens then reads.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;
using DRANEREL.Well.Repository;
namespace DRANEREL.Application.Cloning
{
    public class CloneLateralAsOffset
    {
        private readonly IEntityFactory<Lateral> _lateralFactory = new DranerelFactory<Lateral>();
        private readonly IEntityFactory<Offset> _offsetFactory = new DranerelFactory<Offset>();
        private readonly IEntityFactory<Curve> _curveFactory = new DranerelFactory<Curve>();
        private readonly IEntityFactory<CurveDatum> _curveDataFactory = new DranerelFactory<CurveDatum>();
        private readonly IEntityFactory<FormationPenetration> _formPenFactory = new DranerelFactory<FormationPenetration>();
        private readonly IEntityFactory<Clone> _cloneFactory = new DranerelFactory<Clone>();
        private readonly IEntityRepository<Offset> _offsetRepository;
        private readonly IEntityRepository<Lateral> _lateralRepository;
        private readonly IEntityRepository<Curve> _curveRepository;
        private readonly ICurveDataRepository _curveDataRepository;
        private readonly IEntityRepository<FormationPenetration> _formPenRepository;
        private readonly IEntityRepository<Clone> _cloneRepository;
        private readonly CloneContext _context; 
        private readonly Guid _lateralId;
        private readonly CurveType _curveTypeCorrelation;
        private readonly bool _downSection;
        /// <summary>
        /// Loaded by GetLateral; every later step reads it.
        /// </summary>
        private Lateral _lateral;
        /// <summary>
        /// Set by CreateOffset and returned by Execute; CreateClone and CreateLateral read it, so
        /// they must run after CreateOffset.
        /// </summary>
        private Guid _newOffsetId;
        private static readonly DoubleUtility DoubleUtility = new DoubleUtility();
        /// <summary>
        /// Rows of the chosen TVD curve inside the depth window, written by CalculateCurveData; it
        /// stays null if that method returns early, and then CalculateFormPens does nothing.
        /// </summary>
        private IList<CurveDatum> _tvdData; 

        public CloneLateralAsOffset(CloneContext context,
                                    Guid lateralId,
                                    CurveType curveTypeCorrelation,
                                    bool downSection)
        {
            _context = context;
            _lateralId = lateralId;
            _curveTypeCorrelation = curveTypeCorrelation;
            _downSection = downSection;
            // Every repository is given the context's transaction, so all work here happens inside
            // that one transaction.
            _offsetRepository = new DranerelRepository<Offset>() { DbContextTransaction = _context.DbContextTransaction };
            _lateralRepository = new DranerelRepository<Lateral>() { DbContextTransaction = _context.DbContextTransaction };
            _curveRepository = new DranerelRepository<Curve>() { DbContextTransaction = _context.DbContextTransaction };
            _curveDataRepository = CurveDataRepositoryHelper.Get(_context.DbContextTransaction);
            _cloneRepository = new DranerelRepository<Clone> {DbContextTransaction = _context.DbContextTransaction};
            _formPenRepository = new DranerelRepository<FormationPenetration> { DbContextTransaction = _context.DbContextTransaction };
        }

        /// <summary>
        /// Executes the specified cloning of a Lateral into an Offset.
        /// The Well Location of the Lateral's well is cloned, a new Offset is created and
        /// a new Lateral is added to it, holding the correlation curve data re-indexed by TVD
        /// and the formation penetrations.
        /// </summary>
        /// <returns>The OffsetId for the new Offset</returns>
        public Guid Execute()
        {
            GetLateral();
            // Runs before CreateOffset, which asks the context for the well location's id.
            var wellLocationHelper = new CloneWellLocation(_context, null, _lateral.Well.WellID);
            wellLocationHelper.Execute();
            CreateOffset();
            CreateClone();
            // CreateLateral registers the new lateral id, which the curve, curve data and
            // penetration steps look up, and CalculateCurveData also needs the curve id registered
            // by CreateGammaOrgCurve, so this order must be kept.
            CreateLateral();
            CreateGammaOrgCurve();
            CalculateCurveData();
            CalculateFormPens();
            return _newOffsetId;
        }

        /// <summary>
        /// Copies the primary offset's formation penetrations onto the new lateral, starting from
        /// the formation of the source lateral's first penetration below the shallowest TVD row.
        /// The running depth starts at that penetration's TVD reading and adds the absolute change
        /// in DistanceFromStratigraphicDatum; for example, a start of 5000 and distances 10, 40,
        /// 55, where the first listed penetration has the matching formation, give 5000, 5030 and
        /// 5045. Any missing piece ends it with nothing saved.
        /// </summary>
        private void CalculateFormPens()
        {
            // Find minimum depth of the tvd data.
            if (_tvdData == null || !_tvdData.Any()) return;
            // Strictly greater, so a penetration exactly at the shallowest TVD row's depth is left
            // out.
            var minMd = _tvdData.Min(cd => cd.Depth);
            var cloneFormPens =
                _formPenRepository.FindAllByPredicate(
                    fp => fp.LateralID == _lateralId && fp.MeasureDepth > minMd).OrderBy(fp => fp.MeasureDepth);
            var firstPen = cloneFormPens.FirstOrDefault();
            if (firstPen == null) return;
            // Matched by DoubleUtility.AreEqual rather than ==.
            var tvdCd = _tvdData.FirstOrDefault(cd => DoubleUtility.AreEqual(cd.Depth, firstPen.MeasureDepth));
            if (tvdCd == null || tvdCd.Value == null) return;
            var md = tvdCd.Value.Value;
            var offset = _lateral.Well.PrimaryOffset;
            if (offset == null) return;
            var correlationFormPens = _formPenRepository.FindAllByPredicate(fp => fp.Lateral.OffsetID == offset.OffsetID &&
                                                                      fp.DistanceFromStratigraphicDatum != null)
                .OrderBy(fp => fp.MeasureDepth).ToList();
            if (!correlationFormPens.Any()) return;
            var newLateralId = _context.GetNewIdOrOriginalId(_lateralId);
            double prevTvd = correlationFormPens.First().DistanceFromStratigraphicDatum ?? 0;
            var isIncluded = false;
            foreach (var fp in correlationFormPens)
            {
                // Once the matching formation is met this stays true, so every later penetration
                // in measure-depth order is copied too.
                isIncluded = isIncluded || fp.FormationID == firstPen.FormationID;
                if (!isIncluded) continue;
                var currentTvd = fp.DistanceFromStratigraphicDatum ?? 0;
                // The absolute value keeps the depth growing whether the stratigraphic distance
                // rises or falls.
                md = md + (Math.Abs(currentTvd - prevTvd));
                var newFormPen = (FormationPenetration)fp.Clone();
                newFormPen.Formation = null;
                newFormPen.Lateral = null;
                newFormPen.LateralID = newLateralId;
                newFormPen.MeasureDepth = md;
                newFormPen.DistanceFromStratigraphicDatum = currentTvd;
                newFormPen = _formPenFactory.Create(newFormPen);
                _formPenRepository.Save(newFormPen);
                prevTvd = currentTvd;
            }
        }

        /// <summary>
        /// Only runs when the context asks for clone records; the new CloneID is stored in the
        /// context under the source lateral id.
        /// </summary>
        private void CreateClone()
        {
            if (!_context.CreateCloneRecords) return;
            var clone = _cloneFactory.Create();
            clone.OriginalID = _lateralId;
            clone.ClonedID = _newOffsetId;
            clone.CloneType = CloneType.LatAsOffset;
            _cloneRepository.Save(clone);
            _context.AddCloneId(_lateralId, clone.CloneID);
        }
        /// <summary>
        /// Pairs source correlation readings with TVD readings at the same depth inside the
        /// context's depth window, re-indexes them by TVD, keeps only rows moving in the section's
        /// direction, adds gap markers, and bulk inserts them under the new lateral.
        /// </summary>
        private void CalculateCurveData()
        {
            var curveTypes = new[] { _curveTypeCorrelation, CurveType.TVD_Original, CurveType.WB_TVD_Gamma        };
            var lateralCurves = _curveRepository
                .FindAllByPredicate(c => (c.LateralID == _lateralId) && curveTypes.Contains(c.CurveType)).ToList();
            // With a correlation curve present but fewer than two matching curves, no TVD curve
            // can be present, so that case throws too.
            if (lateralCurves.All(c => c.CurveType != _curveTypeCorrelation))
                throw new Exception("Correlation curve not found.");
            if (lateralCurves.Count < 2)
                throw new Exception("TVD curve not found.");

            // Null values are dropped here, so the Tvd and Correlation values paired below are
            // never null.
            var curveData = _curveDataRepository.QueryAll(lateralCurves.Select(c => c.CurveID))
                .Where(
                    cd =>
                    cd.Depth >= _context.StartDepth && cd.Depth <= _context.EndDepth && cd.Value != null)
                .ToList();
            if (!curveData.Any()) return;
            var tvdCurve = lateralCurves.FirstOrDefault(c => c.CurveType == CurveType.TVD_Original) ??
                           lateralCurves.First(c => c.CurveType == CurveType.WB_TVD_Gamma);
            var correlationCurve = lateralCurves.First(c => c.CurveType == _curveTypeCorrelation);
            var tvdCurveData = curveData.Where(cd=>cd.CurveID == tvdCurve.CurveID).ToList();
            _tvdData = tvdCurveData;
            var correlationCurveData = curveData.Where(cd => cd.CurveID == correlationCurve.CurveID);

            // Inner join on exact depth equality: a depth present in only one of the two curves
            // gives no row.
            var dataValues = tvdCurveData.Join(correlationCurveData,
                                               tcd => tcd.Depth,
                                               intCd => intCd.Depth,
                                               (tcd, icd) => new {Depth = tcd.Depth, Tvd = tcd.Value, Correlation = icd.Value}).OrderBy(cd=>cd.Depth).ToList();
            if (!dataValues.Any()) return;
            double? prevTvd = dataValues.First().Tvd;
            var newCurveId = _context.GetNewIdOrOriginalId(correlationCurve.CurveID);
            var isFirst = true;
            var newCurveData = new List<CurveDatum>();
            foreach (var cd in dataValues)
            {
                if (!isFirst)
                {
                    // The first row is always kept, and prevTvd advances only on kept rows, so
                    // kept TVDs strictly increase going down and strictly decrease going up. For
                    // example, going down, TVDs 100, 101, 100.5, 102 keep 100, 101 and 102.
                    if (_downSection && cd.Tvd <= prevTvd && cd.Tvd != null && prevTvd != null) continue;
                    if (!_downSection && cd.Tvd >= prevTvd && cd.Tvd != null && prevTvd != null) continue;
                }
                var newCd = _curveDataFactory.CreateForBulkInsert(cd1=> { cd1.CurveDataID = Guid.NewGuid(); });
                // The new curve is indexed by the TVD reading instead of the source depth.
                newCd.Depth = cd.Tvd.Value;
                newCd.Value = cd.Correlation;
                newCd.CurveID = newCurveId;
                newCurveData.Add(newCd);
                prevTvd = cd.Tvd;
                isFirst = false;
            };
            if (!newCurveData.Any()) return;
            // Mark gaps of 3 or more in tvd with a null value marker
            var orderCurveData = newCurveData.OrderBy(cd => cd.Depth).ToList();
            var prevDepth = orderCurveData.First().Depth;
            foreach (var cd in orderCurveData.Skip(1))
            {
                // A jump of 3 or more in TVD between neighbouring kept rows counts as a gap. For
                // example, depths 200 and 204 get a -999.25 marker at 201.
                if ((cd.Depth - prevDepth) >= (3))
                {
                    // Markers are added to newCurveData, not to the list being walked, so they do
                    // not affect later gap checks.
                    var markerCd = _curveDataFactory.CreateForBulkInsert(cd1 => { cd1.CurveDataID = Guid.NewGuid(); });
                    markerCd.Depth = prevDepth + 1;
                    markerCd.Value = -999.25;
                    markerCd.CurveID = newCurveId;
                    newCurveData.Add(markerCd);
                }
                prevDepth = cd.Depth;
            }
            _curveDataRepository.BulkInsert(_context.GetNewIdOrOriginalId(_lateralId), newCurveData);
        }

        /// <summary>
        /// Creates the Gamma_Org curve for the new offset lateral.  This curve is a copy
        /// of the correlation curve of the original lateral, without its curve data.
        /// </summary>
        private void CreateGammaOrgCurve()
        {
            var correlationCurve =
                _curveRepository.FindByPredicate(c => c.LateralID == _lateralId && c.CurveType == _curveTypeCorrelation);
            var newCurve = (Curve)correlationCurve.Clone();
            // The copy carries no readings; CalculateCurveData supplies them.
            newCurve.CurveData?.Clear();
            newCurve.LateralID = _context.GetNewIdOrOriginalId(_lateralId);
            newCurve.CurveType = CurveType.Gamma_Org;
            newCurve.Name = "Gamma_Org";
            newCurve = _curveFactory.Create(newCurve);
            _curveRepository.Save(newCurve);
            // CalculateCurveData uses this mapping to send its rows to the new curve.
            _context.AddNewId(correlationCurve.CurveID, newCurve.CurveID);
        }

        /// <summary>
        /// Creates the new lateral entity.  This is the offset record we will be adding.  Since this is
        /// a lateral, we must copy most of the values from original lateral.  Notice
        /// that thd WellID is not set in this entity.  This is a clone as offset, thus the
        /// WellID is null, but the OffsetID is set.
        /// </summary>
        private void CreateLateral()
        {
            var newLateral = (Lateral)_lateral.Clone();
            newLateral.OffsetID = _newOffsetId;
            newLateral.Offset = null;
            newLateral.WellID = null;
            newLateral.Well = null;
            // Child collections are cleared so the copy saves without the source lateral's
            // children; later steps add its own curves and penetrations.
            newLateral.Curves?.Clear();
            newLateral.FormationPenetrations?.Clear();
            newLateral.Faults?.Clear();
            newLateral.LateralNotes?.Clear();
            newLateral.Plans?.Clear();
            newLateral.SurveyData?.Clear();
            newLateral.Variances?.Clear();
            newLateral.SurveyTemplateID = null;
            newLateral.LASTemplateID = null;
            newLateral.Name = $"Clone = {_lateral.Name}";
            newLateral = _lateralFactory.Create(newLateral);
            _lateralRepository.Save(newLateral);
            _context.AddNewId(_lateralId, newLateral.LateralID);
        }


        private void GetLateral()
        {
            // Plain instances, not proxies: the lateral is cloned with MemberwiseClone below.
            using (var session = _lateralRepository.CreateEntitySession(enableProxies: false))
            {
                // The includes load the well's name, number, location, operator and offsets that
                // later steps read. First throws if no lateral has this id.
                _lateral = _lateralRepository.QueryAll(session)
                    .Include(l => l.Well.WellOffsets.Select(wo => wo.Offset))
                    .Include(l => l.Curves)
                    .Include(l => l.Well.OperatorContact.Operator)
                    .First(l => l.LateralID == _lateralId);
            }
        }

        /// <summary>
        /// Creates the new Offset entity.  This offset is the record of the Lateral.
        /// Notice that this entity is not linked to a well.
        /// </summary>
        private void CreateOffset()
        {
            // Example: well W-7, going down, start depth 1234.5 gives "W-7 Down Section @1234.50",
            // 25 characters.
            var offsetName = GetNewOffsetName(_lateral.Well.Name, _downSection, _context.StartDepth);
            // Checked before the offset is built; the message gives how many characters to cut.
            if(offsetName.Length > 50){
                throw new Exception(
                    $"New offset name is too long.  Please shorten well name by {offsetName.Length - 50} characters");
            }

            var newOffset = new Offset
            {
                OffsetType = "V",
                DataPresentFlag = "1",
                WellLocationID = _context.GetNewIdOrOriginalId(_lateral.Well.WellLocationID),
                WellLocation = null,// We skip the entity in order to make the save work.
                OperatorName = _lateral.Well.OperatorContact.Operator.Name,
                Name = offsetName,
                Number = _lateral.Well.Number
            };
            newOffset.WellOffsets?.Clear();
            newOffset = _offsetFactory.Create(newOffset);
            _newOffsetId = newOffset.OffsetID; 
            _offsetRepository.Save(newOffset);
        }

        private string GetNewOffsetName(string wellName, bool downSection, double? startDepth)
        {
            var sectionDirection = downSection ? "Down" : "Up";
            // A null start depth leaves nothing after @, since string.Format writes null as an
            // empty string.
            return string.Format("{0} {1} Section @{2:0.00}", wellName, sectionDirection, startDepth);
        }
    }
}
