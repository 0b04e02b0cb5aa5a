/*
 * Reads formation penetrations of a well's offsets and curve data, and measures how far a lateral
 * travels through each zone. The two repository fields are shared by every method, while Lateral
 * and WellOffset repositories are made locally, and each method opens its own session.
 * GetFormPenZones loads the primary penetrations for a lateral and then takes either a
 * measured-depth range or a starting penetration. Both public GetZoneDistances overloads turn
 * their bounds into predicates for the private overload, which walks the lateral's Zone_Id curve
 * data in depth order. CorrectFormationNamesForOffsetsToMatchPrimary points offset penetrations at
 * the primary offset's formation records when the simple names match, then saves them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DRANEREL.Well.Entity;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.DataAccess.Base;
using log4net;
using System.Data.Entity;
using AutoMapper;
using System.Linq.Expressions;

namespace DRANEREL.Application.Well.Service
{
    public class FormPenService
    {
        private readonly IEntityRepository<FormationPenetration> _formPenRepository = new DranerelRepository<FormationPenetration>();
        private readonly IEntityRepository<Curve> _curveRepository = new DranerelRepository<Curve>();

        /// <summary>
        /// Keeps penetrations whose lateral's offset is linked as primary to the well. Formation is
        /// included and the list is built with ToList while the session is still open, so formation
        /// names can be read after it is disposed.
        /// </summary>
        public IEnumerable<FormationPenetration> GetPrimaryFormPens(Guid wellID)
        {
            using (var session = _formPenRepository.CreateEntitySession())
            {
                return _formPenRepository.QueryAll(session)
                    .Where(fp => fp.Lateral.Offset.WellOffsets.Any(wo => wo.IsPrimary && wo.WellID == wellID))
                    .Include(fp => fp.Formation)
                    .ToList();
            }
        }

        /// <summary>
        /// Same filter as GetPrimaryFormPens, but the well is found through one of its laterals,
        /// and a caller's transaction can be passed in for the session.
        /// </summary>
        public IEnumerable<FormationPenetration> GetPrimaryFormPensByLateral(Guid lateralID, DbContextTransaction txn = null)
        {
            using (var session = _formPenRepository.CreateEntitySession(false, true, txn))
            {
                return _formPenRepository.QueryAll(session)
                    .Where(fp => fp.Lateral.Offset.WellOffsets.Any(wo => wo.IsPrimary && wo.Well.Laterals.Any(l => l.LateralID == lateralID)))
                    .Include(fp => fp.Formation)
                    .ToList();
            }
        }

        /// <summary>
        /// Returns curve values at exactly the penetration's measured depth, because the same depth
        /// is passed as both the start and end of the query.
        /// </summary>
        public double[] GetVSAndTVD(FormationPenetration formPen)
        {
            var curveDataRepository = DataAccess.Well.CurveDataRepositoryHelper.Get();
            var curveTypes = new[] { CurveType.WB_VS_Gamma, CurveType.WB_TVD_Gamma, CurveType.C_Inclination, CurveType.C_Azimuth };
            // Collects the IDs of the lateral's curves of the four listed types. A curve of any
            // other type is ignored.
            var curveIDs = _curveRepository.FindAllByPredicate(c => c.LateralID == formPen.LateralID && curveTypes.Contains(c.CurveType)).Select(c => c.CurveID);
            var curData = curveDataRepository.QueryAll(curveIDs, formPen.MeasureDepth, formPen.MeasureDepth) as IQueryable<CurveDatum>;
            if (curData == null)
            {
                // Returns four zeros when the curve data isn't an IQueryable. The order is always
                // vertical section, TVD, inclination, azimuth, as its callers read it. A curve with
                // no value at this depth also reads as 0.
                return new double[4];
            }
            // Only the curve type and value are fetched. If a type has more than one datum at this
            // depth, the first one is used.
            var data = curData.Select(cd => new { cd.Curve.CurveType, cd.Value }).ToList();
            var vs = data.FirstOrDefault(cd => cd.CurveType == CurveType.WB_VS_Gamma)?.Value ?? 0;
            var tvd = data.FirstOrDefault(cd => cd.CurveType == CurveType.WB_TVD_Gamma)?.Value ?? 0;
            var inclination = data.FirstOrDefault(cd => cd.CurveType == CurveType.C_Inclination)?.Value ?? 0;
            var azimuth = data.FirstOrDefault(cd => cd.CurveType == CurveType.C_Azimuth)?.Value ?? 0;
            return new double[] { vs, tvd, inclination, azimuth };
        }

        /// <summary>
        /// Finds the stratigraphic datum formation of the well's lateral, then the offset lateral's
        /// penetration into that formation. Both queries share one session, and the result is null
        /// when no penetration matches.
        /// </summary>
        public double? GetTargetTopDepthForOffset(Guid wellLateralID, Guid offsetLateralID)
        {
            var repo = new DranerelRepository<Lateral>();
            using (var session = repo.CreateEntitySession())
            {
                var strat = repo.QueryAll(session).FirstOrDefault(l => l.LateralID == wellLateralID)
                    ?.StratigraphicDatumID;

                return _formPenRepository.QueryAll(session)
                    .FirstOrDefault(fp => fp.FormationID == strat && fp.LateralID == offsetLateralID)?.MeasureDepth;
            }
        }

        /// <summary>
        /// Like GetTargetTopDepthForOffset, but it only accepts the penetration that sits at the
        /// datum itself, where DistanceFromStratigraphicDatum is 0.
        /// </summary>
        private double? GetTSP0ForOffset(Guid wellLateralID, Guid offsetLateralID)
        {
            var repo = new DranerelRepository<Lateral>();
            using (var session = repo.CreateEntitySession())
            {
                var strat = repo.QueryAll(session).FirstOrDefault(l => l.LateralID == wellLateralID)?.StratigraphicDatumID;

                return _formPenRepository.QueryAll(session).FirstOrDefault(fp => fp.FormationID == strat && fp.DistanceFromStratigraphicDatum == 0 && fp.LateralID == offsetLateralID)?.MeasureDepth;
            }
        }
        /// <summary>
        /// Resolves the first lateral of the well's primary offset, then delegates.
        /// GetTSP0ForOffset opens a second session while this one is still open.
        /// </summary>
        public double? GetTSP0ForLateral(Guid wellLateralID)
        {
            var repo = new DranerelRepository<Lateral>();
            using (var session = repo.CreateEntitySession())
            {
                Guid primaryOffsetLateralID = repo.QueryAll(session)
                    .Where(l => l.LateralID == wellLateralID)
                    .Select(l => l.Well.WellOffsets.FirstOrDefault(wo => wo.IsPrimary).Offset.Laterals.FirstOrDefault().LateralID).FirstOrDefault();
                return GetTSP0ForOffset(wellLateralID, primaryOffsetLateralID);             
            }
        }

        /// <summary>
        /// Looks at the offsets of every well, primary or not, and picks the penetration with the
        /// largest measured depth. First throws InvalidOperationException when there is none.
        /// </summary>
        public FormationPenetration GetDeepestFormationPenetration(Guid wellID)
        {
            using (var session = _formPenRepository.CreateEntitySession())
            {
                return _formPenRepository.QueryAll(session)
                    .Where(fp => fp.Lateral.Offset.WellOffsets.Any(wo => wo.WellID == wellID))
                    .OrderByDescending(fp => fp.MeasureDepth)
                    .First();
            }
        }

        /// <summary>
        /// One output row per zone. Distance accumulates the measured-depth travel credited to the
        /// zone, and DistanceFromStratigraphicDatum is the lower bound of zone-id values that
        /// belong to it.
        /// </summary>
        public class FormPenZoneDistance
        {
            public string FormationName { get; set; }
            public double MeasureDepth { get; set; }
            public double Distance { get; set; }
            public double DistanceFromStratigraphicDatum { get; set; }
        }

        /// <summary>
        /// Returns the distance travelled through each zone of the lateral, counted from the
        /// starting Formation Penetration onwards
        /// </summary>
        /// <param name="lateralID">The lateral to search formation penetrations for</param>
        /// <param name="formPenetrations">The formation penetrations that define the zones</param>
        /// <param name="startingFormPenID">The formation penetration where counting starts</param>
        public IEnumerable<FormPenZoneDistance> GetZoneDistances(Guid lateralID, IEnumerable<FormationPenetration> formPenetrations, Guid startingFormPenID)
        {
            // First throws if the ID is not in the list. Counting starts at the first datum whose
            // zone value reaches the starting penetration's datum distance, and no end limit
            // applies.
            var startingFormPen = formPenetrations.First(fp => fp.FormationPenetrationID == startingFormPenID);
            return GetZoneDistances(lateralID, formPenetrations, cd => cd.Value >= startingFormPen.DistanceFromStratigraphicDatum, cd => true);
        }

        public IEnumerable<FormPenZoneDistance> GetZoneDistances(Guid lateralID, IEnumerable<FormationPenetration> formPenetrations, double startingMD, double endingMD)
        {
            // Both depth bounds are inclusive.
            return GetZoneDistances(lateralID, formPenetrations, cd => cd.Depth >= startingMD, cd => cd.Depth <= endingMD);
        }

        /// <summary>
        /// Generates a list of the FormPenZoneDistance for each zone through the lateral.
        /// For offset wells, we compare with the specified Lateral LateralID.
        /// </summary>
        /// <param name="lateralID">The lateral to retrieve the information for</param>
        /// <param name="shouldStart">Function to determine if zone distance counting should start with this CurveDatum</param>
        /// <param name="shouldContinue">A function called with every subsequent CurveDatum encountered until 
        /// this function returns false.  The last CurveDatum for which the function returned true "ends" the zone of 
        /// interest.</param>
        private IEnumerable<FormPenZoneDistance> GetZoneDistances(Guid lateralID,
                                                                  IEnumerable<FormationPenetration> formPenetrations,
                                                                  Func<CurveDatum, bool> shouldStart,
                                                                  Func<CurveDatum, bool> shouldContinue)
    {
        // First create the list by zones, then fill in the distances.

        var zoneDistances = formPenetrations
            .Where(fp => fp.DistanceFromStratigraphicDatum != null)
            .OrderBy(fp => fp.DistanceFromStratigraphicDatum)
            .Select(fp => new FormPenZoneDistance
            {
                FormationName = fp.Formation.Name,
                MeasureDepth = fp.MeasureDepth,
                DistanceFromStratigraphicDatum = fp.DistanceFromStratigraphicDatum.Value
            })
            .ToList();

        // Zone_Id datums with no value are dropped and the rest are sorted by depth. The loop
        // below depends on this order.
        IEnumerable<Guid> formationPenetrationTypeCurveIDs = _curveRepository.FindAllByPredicate(c => c.LateralID == lateralID && c.CurveType == CurveType.Zone_Id).Select(c => c.CurveID);
        var formPenData = DataAccess.Well.CurveDataRepositoryHelper.Get()
            .QueryAll(formationPenetrationTypeCurveIDs)
            .Where(cd => cd.Value != null).OrderBy(cd => cd.Depth).ToList();
        // With no data or no zones, the zones are returned with all distances at 0. This differs
        // from the empty list returned at the end.
        if (!formPenData.Any() || !zoneDistances.Any())
            {
                return zoneDistances;
            }

            FormPenZoneDistance firstFormPen = zoneDistances.First();

            bool startingFound = false, endingFound = false;
            double zoneStart = 0;
            // The first datum by depth is skipped, so it can never start counting.
            foreach (CurveDatum cd in formPenData.Skip(1))
            {
                // Because the data is sorted by depth, the MD-range overload stops at the first
                // datum deeper than endingMD.
                if (!shouldContinue(cd))
                    break;

                // The first datum that passes shouldStart only sets zoneStart. Each later datum
                // credits the gap since the previous datum to the zone its own value falls in. For
                // example, with zones at 0 and 10, datums at 5000 and 5010 where the second has
                // value 12 add 10 to the zone at 10.
                if (startingFound || shouldStart(cd))
                {
                    if (!startingFound)
                    {
                        startingFound = true;
                        zoneStart = cd.Depth;
                    }
                    else
                    {
                        // The list is ascending, so LastOrDefault finds the zone with the greatest
                        // lower bound that does not exceed the datum's value.
                        var current = zoneDistances.LastOrDefault(fp => fp.DistanceFromStratigraphicDatum <= cd.Value);
                        // The value lies below every zone. The inserted "Above" row uses
                        // int.MinValue, so later lookups for such values find this row instead of
                        // inserting another one.
                        if (current == null)
                        {
                            current = new FormPenZoneDistance
                            {
                                Distance = 0,
                                FormationName = $"Above {firstFormPen.FormationName}",
                                DistanceFromStratigraphicDatum = int.MinValue,
                                MeasureDepth = 0
                            };
                            zoneDistances.Insert(0, current);
                        }
                        current.Distance += cd.Depth - zoneStart;
                        endingFound = true;
                        zoneStart = cd.Depth;
                    }
                }
            }

            // endingFound is set only once a second datum has been counted after the start.
            // Otherwise nothing was measured and an empty list is returned.
            if (endingFound)
            {
                return zoneDistances;
            }

            // If we never got to the ending depth, this was all for naught...
            return new List<FormPenZoneDistance>();
    }

        /// <summary>
        /// Loads every offset of the well with its laterals, penetrations and formations. Only each
        /// offset's first lateral is used, and a primary offset is required, because First throws
        /// InvalidOperationException otherwise.
        /// </summary>
        public void CorrectFormationNamesForOffsetsToMatchPrimary(Guid wellID)
        {
            using (var session = _formPenRepository.CreateEntitySession(writable: false))
            {
                var wellOffsets = new DranerelRepository<WellOffset>().QueryAll(session).Include(wo => wo.Offset.Laterals.Select(l => l.FormationPenetrations.Select(fp => fp.Formation))).Where(wo => wo.WellID == wellID).ToList();
                // A count of one means the well has only a single offset, so no other offset can
                // differ from it.
                if (wellOffsets.Count == 1)
                {
                    return; // Don't waste time when there aren't offsets.
                }
                var formPensToUpdate = new List<FormationPenetration>();
                var primaryFormPens = wellOffsets.First(wo => wo.IsPrimary).Offset.Laterals.First().FormationPenetrations;
                foreach (var offset in wellOffsets.Where(wo => !wo.IsPrimary))
                {
                    var lat = offset.Offset.Laterals.First();
                    foreach (var formpenPrimary in primaryFormPens)
                    {
                        // For each primary penetration, this takes at most one offset penetration
                        // whose formation has the same SimpleName but is a different formation
                        // record.
                        FormationPenetration formpenOffset = lat.FormationPenetrations.FirstOrDefault(fpo => fpo.Formation.SimpleName == formpenPrimary.Formation.SimpleName && fpo.FormationID != formpenPrimary.FormationID);
                        if (formpenOffset != null)
                        {
                            // Both formation collections, the foreign key and the navigation
                            // property are changed together, so the loaded graph stays consistent.
                            // Marking the penetration Modified flags it for SaveAll.
                            formpenOffset.Formation.FormationPenetrations.Remove(formpenOffset);
                            formpenPrimary.Formation.FormationPenetrations.Add(formpenOffset);
                            formpenOffset.FormationID = formpenPrimary.FormationID;
                            formpenOffset.Formation = formpenPrimary.Formation;
                            formpenOffset.ChangeState = ChangeState.Modified;
                            formPensToUpdate.Add(formpenOffset);
                        }
                    }
                }
                
                if (formPensToUpdate.Any())
                {
                    _formPenRepository.SaveAll(formPensToUpdate);
                }
            }
        }

        /// <summary>
        /// The depth range is used when start is given or no formPenID is given, so start wins over
        /// formPenID. For example, (id, fp) counts from fp's zone, while (id, fp, 8000) counts from
        /// 8000 and ignores fp. The defaults of 0 and double.MaxValue cover the whole lateral.
        /// </summary>
        public IEnumerable<FormPenZoneDistance> GetFormPenZones(Guid lateralID, Guid? formPenID = null, double? start = null, double? end = null)
        {
            var useDepthRange = start != null || formPenID == null;
            var pens = GetPrimaryFormPensByLateral(lateralID);
            return
                (useDepthRange ?
                GetZoneDistances(lateralID, pens, start ?? 0, end ?? double.MaxValue) :
                GetZoneDistances(lateralID, pens, formPenID.Value))
                .OrderBy(z => z.MeasureDepth);
        }
    }
}
