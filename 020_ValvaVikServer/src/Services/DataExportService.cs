/*
 * Builds text exports of a lateral's log curves and its survey data. Each public curve export
 * loads the lateral and the requested curves together with their depth-filtered data. It then
 * picks the curve with the most data points as the depth index, writes a CWLS LAS 2.0 style header
 * unless CSV is asked for, and hands off to the private ExportCurveData, which writes the curve
 * section and one row per depth. ExportCurveData(Guid, ...) also builds derived curves in memory
 * from the loaded ones before writing. ExportSurveyData writes tab-separated survey rows on its
 * own.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DRANEREL.Application.Well.Service;
using DRANEREL.DataAccess.Base;
using DRANEREL.DataAccess.Context;
using DRANEREL.DataAccess.Well;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Well.Entity;

namespace ValvaVik.Server.Services
{
	/// <summary>
	/// Stateless helpers: every method opens its own repository and session, so calls can be made
	/// in any order.
	/// </summary>
	public static class DataExportService
	{
		/// <summary>
		/// Header values come from the lateral's Offset well. With no start inclination, sample or
		/// start depth, the data filter keeps every datum at or after the lateral's first
		/// curve-data depth. No derived curves are built here. Curves loaded only because Easting
		/// or Northing was named are printed only if their own IDs are also in curvesToExport,
		/// since the writer matches curves by ID. With no data at all, it still writes a header
		/// with start and stop depth 0.
		/// </summary>
		public static string ExportOffsetCurveData(Guid lateralID, IList<NameAndOrder> curvesToExport, bool isCsv = false)
		{
			Lateral lateral = GetLateral(lateralID);
			var curves = GetCurvesAndDataForExport(lateralID, curvesToExport.ToList()).ToList();
			// Only this curve's depths become rows, so depths held only by other curves are not
			// printed. On a tie, the first curve in load order wins, because OrderByDescending
			// keeps ties in their original order.
			Curve d = curves.OrderByDescending(c => c.CurveData.Count).FirstOrDefault();
			var fileBuffer = new StringBuilder();
			string wellName = lateral.Offset.Name + " " + lateral.Offset.Number;
			string lengthUnit = lateral.Offset.WellLocation.UsesFeet ? "ft" : "m";
			// Sorted ascending, so that First and Last give the start and stop depths and the
			// writer's gap filling moves forward.
			var curveDatum = d?.CurveData.ToList().OrderBy(cd => cd.Depth).ToList() ?? new List<CurveDatum>();

			if (!isCsv)
			{
				double startDepth = curveDatum.FirstOrDefault()?.Depth ?? 0;
				double stopDepth = curveDatum.LastOrDefault()?.Depth ?? 0;

				fileBuffer.AppendLine("# " + lateral.Offset.Name);
				fileBuffer.AppendLine("# Exported from LatNav online: " + DateTime.Now);
				fileBuffer.AppendLine();
				fileBuffer.AppendLine("~Version Information");
				fileBuffer.AppendLine(" VERS.      2.0         :CWLS LOG ASCII STANDARD -VERSION 2.0");
				fileBuffer.AppendLine(" WRAP.      No          :SINGLE LINE PER DEPTH STEP");
				fileBuffer.AppendLine();
				fileBuffer.AppendLine("~Well Information");
				// Layout of each header line: the mnemonic is right-aligned in 6 characters, so
				// "STRT." becomes " STRT.". The unit is padded to 9 characters and the value to
				// 25, followed by the colon and the description.
				fileBuffer.AppendLine("STRT.".PadLeft(6) + lengthUnit.PadRight(9) +
				                      startDepth.ToString(CultureInfo.InvariantCulture).PadRight(25) + ":START DEPTH");
				fileBuffer.AppendLine("STOP.".PadLeft(6) + lengthUnit.PadRight(9) +
				                      stopDepth.ToString(CultureInfo.InvariantCulture).PadRight(25) + ":STOP DEPTH");
				// Nullable ToString yields an empty value when the lateral has no step.
				fileBuffer.AppendLine(
					"STEP.".PadLeft(6) + lengthUnit.PadRight(9) + (lateral.Step?.ToString() ?? "").PadRight(25) +
					":STEP");
				fileBuffer.AppendLine("NULL.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.NullValue?.ToString() ?? "").PadRight(25) + ":NULL VALUE");
				fileBuffer.AppendLine("COMP.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Offset.OperatorName ?? "").PadRight(25) + ":OPERATOR");
				fileBuffer.AppendLine("WELL.".PadLeft(6) + string.Empty.PadRight(9) + wellName.PadRight(25) +
				                      ":WELL NAME");
				fileBuffer.AppendLine("CNTY.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Offset.WellLocation.County ?? "").PadRight(25) + ":County");
				fileBuffer.AppendLine("STAT.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Offset.WellLocation.State ?? "").PadRight(25) + ":State");
				fileBuffer.AppendLine("CTRY.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Offset.WellLocation.Country ?? "").PadRight(25) + ":Country");
				fileBuffer.AppendLine();
			}

			ExportCurveData(curvesToExport, fileBuffer, curves, curveDatum, lateral, isCsv);
			return fileBuffer.ToString();
		}

		/// <summary>
		/// Include eager-loads the navigation paths the headers read, so they are available after
		/// the session is disposed. First throws if no lateral has this ID.
		/// </summary>
		private static Lateral GetLateral(Guid lateralID)
		{
			var lateralRepository = new DranerelRepository<Lateral>();
			using (var session = lateralRepository.CreateEntitySession())
			{
				return lateralRepository.QueryAll(session)
				              .Include(l => l.Offset.WellLocation)
				              .Include(l => l.Well.WellLocation)
				              .Include(l => l.Well.OperatorContact.Operator)
				              .Include(l => l.Well.DirectionalDrillerContact.DirectionalDriller)
				              .First(l => l.LateralID == lateralID);
			}
		}

		/// <summary>
		/// The start depth is chosen in this order. If startAtMd is given, it is used. Otherwise,
		/// if startAtInclination is above 0, the measured depth of the first survey steeper than
		/// that inclination is used. Otherwise the lateral's minimum curve-data depth is used.
		/// Either lookup gives 0 when nothing is found. For example, with startAtMd null,
		/// startAtInclination 90, and surveys at 9000 (85°) and 9500 (91°), the start is 9500.
		/// </summary>
		private static IEnumerable<Curve> GetCurvesAndDataForExport(
			Guid lateralID, List<NameAndOrder> curvesToExport, double? startAtInclination = null, 
			double? sample = null, double? startAtMd = null)
		{
			
			var curveRepo = new DranerelRepository<Curve>();
			var curveDataRepo = CurveDataRepositoryHelper.Get();

			using (var session = curveRepo.CreateEntitySession())
			{
				((DranerelContext)session).Configuration.ProxyCreationEnabled = false;
				// Entries with an empty CurveId name curves that are only derived, not stored, so
				// they take no part in the ID match.
				var curveIds = curvesToExport.Where(id => id.CurveId != Guid.Empty).Select(cte => cte.CurveId).ToList();
				var curveTypes = new List<CurveType>();

				// Easting and Northing are derived from the stored E_W and N_S curves
				// respectively, so those source curves are also loaded by type.
				if (curvesToExport.Any(c => c.Name == CurveType.Easting.ToString()))
				{
					curveTypes.Add(CurveType.E_W);
				}

				if (curvesToExport.Any(c => c.Name == CurveType.Northing.ToString()))
				{
					curveTypes.Add(CurveType.N_S);
				}
				
				// A curve is loaded when it belongs to the lateral and either its ID was requested
				// or its type is one of the source types.
				var curves = curveRepo.QueryAll(session)
				                      .Where(c => c.LateralID == lateralID && (curveIds.Contains(c.CurveID) || 
				                                                               curveTypes.Contains(c.CurveType))).ToList();
				double startDepth = startAtMd ?? ((startAtInclination != null && startAtInclination.Value > 0) ? GetMeasureDepthForFirstInclination(session, lateralID, startAtInclination.Value) : GetFirstCurveDataDepth(lateralID));
				// With a sample set, a datum is kept only when its distance from startDepth, in
				// hundredths rounded to int, divides evenly by the sample in hundredths; e.g.
				// start 1000, sample 0.5: depth 1001.5 gives 150 % 50 = 0 and is kept, 1001.25
				// gives 125 % 50 = 25 and is dropped. A sample at or below 0.005 rounds to a divisor
				// of zero and throws.
				Func<CurveDatum, bool> f = cd => 
							cd.Depth >= startDepth && (
								!sample.HasValue || 
						   		(int)Math.Round((cd.Depth - startDepth) * 100) % (int)Math.Round(sample.Value * 100) == 0);
				// Data are fetched for every loaded curve, including curves pulled in by curve
				// type alone as sources for derived curves.
				var data = curveDataRepo.QueryAll(curves.Select(c => c.CurveID).ToList()).Where(f).ToList();
				
				// Data are split back out per curve; a curve with no surviving datum gets an empty
				// list.
				foreach (Curve c in curves)
				{
					c.CurveData = data.Where(cd => cd.CurveID == c.CurveID).ToList();
				}

				return curves;
			}
		}

		/// <summary>
		/// Minimum depth across all curve data of the lateral, taken as a nullable value so that an
		/// empty set gives null rather than throwing.
		/// </summary>
		private static double GetFirstCurveDataDepth(Guid lateralId)
		{
			// Zero is returned if the lateral has no curve data at all.
			return CurveDataRepositoryHelper.Get().QueryAll(lateralId).Select(cd => (double?)cd.Depth).Min() ?? 0;
		}
		
		/// <summary>
		/// Returns the smallest measured depth among surveys whose inclination is strictly greater
		/// than the threshold. A survey exactly at the threshold does not count.
		/// </summary>
		private static double GetMeasureDepthForFirstInclination(IEntitySession session, Guid lateralId, double startAtInclination)
		{
			var result = new SurveyDataRepository().QueryAll(session)
										  .Where(sd => sd.LateralID == lateralId && sd.Inclination > startAtInclination)
									      .OrderBy(sd => sd.MeasureDepth)
									      .Select(sd => (double?)sd.MeasureDepth)
									      .FirstOrDefault();
			return result == null ? 0 : result.Value;
		}

		/// <summary>
		/// This method mutates the caller's curvesToExport: a Horizons or Subsea_Horizons entry is
		/// replaced by one entry per formation. Derived curves are built in a fixed order, top
		/// target first, then horizons, subsea horizons, easting and northing. Top target and
		/// horizons need the WB_TVD_Gamma and WB_Variance_From_TSP_0 curves to be among the loaded
		/// curves, which happens only if their IDs were requested. The method returns an empty
		/// string when no data survive.
		/// </summary>
		public static string ExportCurveData(Guid lateralID, List<NameAndOrder> curvesToExport, bool isCsv = false,
											 double? startAtInclination = null, double? sample = null, 
											 double? startMeasureDepth = null)
		{
			Lateral lateral = GetLateral(lateralID);
			var curves = GetCurvesAndDataForExport(lateralID, curvesToExport, startAtInclination, sample, startMeasureDepth).ToList();
			
			NameAndOrder topTarget = curvesToExport.FirstOrDefault(n => n.Name == CurveType.Top_Target_Structure.ToString());
			
			if (topTarget != null)
			{
				AddTopTargetStructureCurveForExport(topTarget, curves);
			}
			
			NameAndOrder horizons = curvesToExport.FirstOrDefault(n => n.Name == CurveType.Horizons.ToString());
			
			if (horizons != null)
			{
				var newCurves = AddHorizonsCurvesForExport(lateral, horizons, curves, CurveType.Horizons, "Horizon", "");
				// The new entries take orders just after the horizons entry, so they are written
				// in its place once it is removed.
				curvesToExport.AddRange(newCurves);
				curvesToExport.Remove(horizons);
			}

			NameAndOrder horizonSS = curvesToExport.FirstOrDefault(n => n.Name == CurveType.Subsea_Horizons.ToString());
			
			if (horizonSS != null)
			{
				// Extra is parsed with the current culture; a missing or non-numeric value counts
				// as 0. It is passed as the subtracted datum, with a multiplier of -1, so subsea
				// values come out negated.
				if (!double.TryParse(horizonSS.Extra, out double ss))
					ss = 0;
				var newCurves = AddHorizonsCurvesForExport(lateral, horizonSS, curves, CurveType.Subsea_Horizons,
														   "Subsea horizon", "_ss", ss, -1);
				curvesToExport.AddRange(newCurves);
				curvesToExport.Remove(horizonSS);
			}

			NameAndOrder offsetEw = curvesToExport.FirstOrDefault(n => n.Name == CurveType.Easting.ToString());
			
			if (offsetEw != null)
			{
				// The parsed extra is added to every source value, for example an E_W value of
				// 120.5 with extra 1000 gives 1120.5.
				if (!double.TryParse(offsetEw.Extra, out double extra))
					extra = 0;
				AddStateCurve(offsetEw, CurveType.E_W, curves, CurveType.Easting, extra);
			}

			NameAndOrder offsetNs = curvesToExport.FirstOrDefault(n => n.Name == CurveType.Northing.ToString());

			if (offsetNs != null)
			{
				if (!double.TryParse(offsetNs.Extra, out double extra))
					extra = 0;
				AddStateCurve(offsetNs, CurveType.N_S, curves, CurveType.Northing, extra);
			}

			// The index curve is chosen after the derived curves are appended, so a derived curve
			// can also drive the rows.
			Curve d = curves.OrderByDescending(c => c.CurveData.Count).FirstOrDefault();

			string wellName = lateral.Well.Name + " " + lateral.Well.Number;
			string lengthUnit = lateral.Well.WellLocation.UsesFeet ? "ft" : "m";
			var fileBuffer = new StringBuilder();
			var curveDatum = d?.CurveData?.OrderBy(cd => cd.Depth).ToList() ?? new List<CurveDatum>();

			if (!curveDatum.Any())
				return string.Empty;
			
			if (!isCsv)
			{
				fileBuffer.AppendLine("# " + lateral.QualifiedName);
				fileBuffer.AppendLine("# Exported from LatNav online: " + DateTime.Now);
				fileBuffer.AppendLine();
				fileBuffer.AppendLine("~Version Information");
				fileBuffer.AppendLine(" VERS.      2.0         :CWLS LOG ASCII STANDARD -VERSION 2.0");
				fileBuffer.AppendLine(" WRAP.      No          :SINGLE LINE PER DEPTH STEP");
				fileBuffer.AppendLine();

				// When a sample is given, the STEP header shows the sample rather than the
				// lateral's own step.
				double? step = sample ?? lateral.Step;

				fileBuffer.AppendLine("~Well Information");
				// First and Last cannot throw here, because an empty curveDatum has already
				// returned.
				fileBuffer.AppendLine("STRT.".PadLeft(6) + lengthUnit.PadRight(9) +
				                      curveDatum.First().Depth.ToString(CultureInfo.InvariantCulture).PadRight(25) +
				                      ":START DEPTH");
				fileBuffer.AppendLine("STOP.".PadLeft(6) + lengthUnit.PadRight(9) +
				                      curveDatum.Last().Depth.ToString(CultureInfo.InvariantCulture).PadRight(25) +
				                      ":STOP DEPTH");
				fileBuffer.AppendLine("STEP.".PadLeft(6) + lengthUnit.PadRight(9) + step.ToString().PadRight(25) +
				                      ":STEP");
				fileBuffer.AppendLine("NULL.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.NullValue?.ToString() ?? "").PadRight(25) + ":NULL VALUE");
				fileBuffer.AppendLine("COMP.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Well.OperatorContact.Operator.Name ?? "").PadRight(25) + ":OPERATOR");
				fileBuffer.AppendLine("WELL.".PadLeft(6) + string.Empty.PadRight(9) + wellName.PadRight(25) +
				                      ":WELL NAME");
				fileBuffer.AppendLine(
					"SRVC.".PadLeft(6) + string.Empty.PadRight(9) +
					(lateral.Well.DirectionalDrillerContact.DirectionalDriller.Name ?? "").PadRight(25) +
					":DIRECTIONAL DRILLER");
				fileBuffer.AppendLine("API.".PadLeft(6) + string.Empty.PadRight(9) + (lateral.APICode ?? "").PadRight(25) +
				                      ":API Number");
				fileBuffer.AppendLine("CNTY.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Well.WellLocation.County ?? "").PadRight(25) + ":County");
				fileBuffer.AppendLine("STAT.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Well.WellLocation.State ?? "").PadRight(25) + ":State");
				fileBuffer.AppendLine("CTRY.".PadLeft(6) + string.Empty.PadRight(9) +
				                      (lateral.Well.WellLocation.Country ?? "").PadRight(25) + ":Country");
				fileBuffer.AppendLine();
			}

			// A copy is passed, so the writer reads the entry list as it stands after the horizon
			// replacements.
			ExportCurveData(curvesToExport.ToList(), fileBuffer, curves, curveDatum, lateral, isCsv, sample);
			return fileBuffer.ToString();
		}

		/// <summary>
		/// Adds nothing when a curve of the target type is already present or when no source curve
		/// is loaded. The new curve takes the requested entry's CurveId, so the writer's ID join
		/// picks it up. Null source values stay null, because nullable addition propagates null.
		/// </summary>
		private static void AddStateCurve(NameAndOrder no, CurveType sourceCt, List<Curve> curves, CurveType stateCt, double extra)
		{
			if (curves.Any(c => c.CurveType == stateCt))
				return;

			if (curves.All(c => c.CurveType != sourceCt))
				return;

			var newCurveData = curves.First(c => c.CurveType == sourceCt).CurveData.Select(cd => new CurveDatum
																					      {
																						      CurveDataID = Guid.NewGuid(),
																						      CurveID = no.CurveId,
																						      Depth = cd.Depth,
																						      Value = cd.Value + extra,
																						      CreateDate = cd.CreateDate
																					      }).ToList();

			Curve curve = new Curve
				          {
					          CurveID = no.CurveId,
					          Name = stateCt.ToString(),
					          CurveType = stateCt,
					          Description = stateCt.ToString(),
					          CurveData = newCurveData
				          };
			
			curves.Add(curve);
		}

		/// <summary>
		/// Pairs the TVD and variance curves by exact depth equality in an inner join, so depths
		/// found in only one of them are dropped. Each value is TVD minus variance, for example
		/// 8500 − 12 = 8488. It is null if either input is null, and no curve is added when no
		/// depths match.
		/// </summary>
		private static void AddTopTargetStructureCurveForExport(NameAndOrder topTarget, ICollection<Curve> curves)
		{
			if (curves.Any(c => c.CurveType == CurveType.Top_Target_Structure))
			{
				return;
			}

			ICollection<CurveDatum> tvl = curves.FirstOrDefault(c => c.CurveType == CurveType.WB_TVD_Gamma)?.CurveData;
			ICollection<CurveDatum> dctsp = curves.FirstOrDefault(c => c.CurveType == CurveType.WB_Variance_From_TSP_0)?.CurveData;
			
			if (tvl == null || dctsp == null)
			{
				return;
			}

			var curveData = (from cdtvd in tvl
							 join cdtsp in dctsp on cdtvd.Depth equals cdtsp.Depth
							 select new CurveDatum
									{
										CurveDataID = Guid.NewGuid(),
										CurveID = topTarget.CurveId,
										Depth = cdtvd.Depth,
										Value = (cdtvd.Value == null || cdtsp.Value == null) ? null : cdtvd.Value - cdtsp.Value,
										CreateDate = cdtvd.CreateDate
									}).ToList();

			if (!curveData.Any())
				return;

			Curve curve = new Curve
				          {
					          CurveID = topTarget.CurveId,
					          Name = CurveType.Top_Target_Structure.ToString(),
					          CurveType = CurveType.Top_Target_Structure,
					          Description = "Top Target Structure",
					          CurveData = curveData
				          };

			topTarget.CurveId = curve.CurveID;
			curves.Add(curve);
		}

		/// <summary>
		/// Returns nothing unless the lateral has primary formation penetrations, one of them is
		/// its stratigraphic datum, and both source curves are loaded. A base curve (TVD − variance
		/// − kb) is built but never added. Each formation then gets a copy shifted by the
		/// difference in measured depth between the datum and the formation, then multiplied. For
		/// example, with datum MD 9000, formation MD 8800 and base value 8488, the value is 8288.
		/// With kb 2000 and a multiplier of −1, it becomes −6288.
		/// </summary>
		private static IEnumerable<NameAndOrder> AddHorizonsCurvesForExport(Lateral lateral, NameAndOrder horizon, ICollection<Curve> curves,
		                                                                    CurveType hct, string descPrefix, string nameSuffix, 
		                                                                    double? kb = null, double multiplier = 1)
		{
			List<NameAndOrder> result = new List<NameAndOrder>();
			
			if (curves.Any(c => c.CurveType == hct))
				return result;

			var formationPenetrations = new FormPenService().GetPrimaryFormPensByLateral(lateral.LateralID).OrderBy(fp => fp.MeasureDepth).ToList();
			
			if (!formationPenetrations.Any())
				return result;
			
			FormationPenetration targetLayerFp = formationPenetrations.FirstOrDefault(t => t.FormationID == lateral.StratigraphicDatumID);

			if (targetLayerFp == null)
				return result;

			ICollection<CurveDatum> tvl = curves.FirstOrDefault(c => c.CurveType == CurveType.WB_TVD_Gamma)?.CurveData;
			ICollection<CurveDatum> dctsp = curves.FirstOrDefault(c => c.CurveType == CurveType.WB_Variance_From_TSP_0)?.CurveData;
			
			if (tvl == null || dctsp == null)
			{
				return result;
			}

			var curveData = (from cdtvd in tvl
							 join cdtsp in dctsp on cdtvd.Depth equals cdtsp.Depth
							 select new CurveDatum
									{
										CurveDataID = Guid.NewGuid(),
										CurveID = Guid.Empty,
										Depth = cdtvd.Depth,
										Value = ((cdtvd.Value == null || cdtsp.Value == null) ? (double?)null : cdtvd.Value - cdtsp.Value) - (kb ?? 0),
										CreateDate = cdtvd.CreateDate
									}).ToList();

			if (!curveData.Any())
				return result;

			double mergedMd = targetLayerFp.MeasureDepth;
			int count = 0;
			
			foreach (var target in formationPenetrations)
			{
				double diff = mergedMd - target.MeasureDepth;

				var newCurveId = Guid.NewGuid();
				var newCurveData = curveData.Select(j => new CurveDatum
				                                         {
					                                         CurveDataID = Guid.NewGuid(),
					                                         CurveID = newCurveId,
					                                         Depth = j.Depth,
					                                         Value = (j.Value - diff) * multiplier,
					                                         CreateDate = j.CreateDate
				                                         }).ToList();

				// Spaces, dots and colons become underscores before the suffix is added; for
				// example "Top: Sand 1.2" with "_ss" gives "Top__Sand_1_2_ss". The name is then
				// cut to 25 characters.
				var wellTargetName = target.Formation.Name.Replace(' ', '_').Replace(".", "_").Replace(":", "_") + nameSuffix;
				Curve curve = new Curve
				              {
					              CurveID = newCurveId,
					              LateralID = lateral.LateralID,
					              Name = wellTargetName.Substring(0, Math.Min(wellTargetName.Length, 25)),
					              CurveType = hct,
					              Description = string.Format("{0} for {1}", descPrefix, target.Formation.Name),
					              CurveData = newCurveData.ToList()
				              };

				// The post-increment numbers the formations in ascending MD order; with a horizons
				// order of 3 they get 3.000, 3.001, 3.002, and so on.
				result.Add(new NameAndOrder
						   {
							   CurveId = curve.CurveID,
							   Name = curve.Name,
							   Order = horizon.Order + count++ / 1000.0
						   });
				
				curves.Add(curve);
			}

			return result;
		}

		/// <summary>
		/// Curves are matched to entries by ID. A curve with no entry, or an entry with no curve,
		/// yields no column, and a curve listed twice yields two. Columns follow the entries'
		/// Order. Each column's data is sorted by depth so that BinarySearch can be used on it.
		/// </summary>
		private static void ExportCurveData(IEnumerable<NameAndOrder> curvesToExport, StringBuilder buffer,
		                                    IEnumerable<Curve> curves, IEnumerable<CurveDatum> curveData, Lateral lateral, bool isCsv = false, double? sample = null)
		{
			var usedCurves = curves.Join(curvesToExport, c => c.CurveID, cte => cte.CurveId,
			                             (c, cte) => new
			                                         {
				                                         c.ApiCode,
				                                         c.Unit,
				                                         c.CurveType,
				                                         c.Description,
				                                         c.Name,
				                                         CurveData = c.CurveData.OrderBy(cd => cd.Depth).ToList(),
				                                         cte.Order
			                                         }).OrderBy(c => c.Order).ToList();

			if (!isCsv)
			{
				buffer.AppendLine("~Curve Information Section");

				// The depth column's attributes come from a stored DEPTH curve when one exists.
				// Otherwise defaults are used, with the unit taken from the Well location first,
				// then the Offset location.
				Curve depthCurve = GetDepthCurve(lateral.LateralID);
				
				string depthCurveApi = depthCurve?.ApiCode ?? string.Empty;
				string depthCurveUnit = depthCurve?.Unit ?? ((lateral.Well?.WellLocation?.UsesFeet ?? lateral.Offset?.WellLocation?.UsesFeet ?? false) ? "ft" : "m");
				string depthName = depthCurve?.Name ?? "Depth";
				CurveType depthCurveType = depthCurve?.CurveType ?? CurveType.DEPTH;
				string depthDescription = depthCurve?.Description ?? "Depth";

				// Curve line layout: the name is right-aligned in 25 characters, then a dot, the
				// unit padded to 8, the API code padded to 14, a colon and the description padded
				// to 15.
				buffer.AppendLine(depthName.PadLeft(25) + "." + depthCurveUnit.PadRight(8) + depthCurveApi.PadRight(14) +
				                  ":" + GetCalculatedCurveDescrption(depthCurveType, depthDescription).PadRight(15));
				
				foreach (var curveToExport in usedCurves)
				{
					string curveApi = curveToExport.ApiCode ?? string.Empty;
					string curveUnit = string.IsNullOrEmpty(curveToExport.Unit) ? "" : curveToExport.Unit;

					buffer.AppendLine(curveToExport.Name.PadLeft(25) + "." + curveUnit.PadRight(8) + curveApi.PadRight(14) +
					                  ":" + GetCalculatedCurveDescrption(curveToExport.CurveType, curveToExport.Description).PadRight(15));
				}

				buffer.AppendLine();
				buffer.AppendLine("~ASCII Data Table");
			}
			else
			{
				// The CSV header names the index column MD, followed by the column names in the
				// same order as the rows.
				buffer.Append("MD, ");
				buffer.AppendLine(string.Join(", ", usedCurves.Select(c => c.Name)));
			}

			// BinarySearch relies on the ascending depth order set in the projection above. Depths
			// are compared through the given DoubleComparer rather than by plain equality.
			var comparer = new ProjectionComparer<CurveDatum, double>(cd => cd.Depth, new DoubleComparer(4));
			// The gap step falls back from the sample to the lateral's step and then to 1.
			double depthIncrement = sample ?? lateral.Step ?? 1;
			// Gap rows print the lateral's null value or -999.25 with two decimals, while missing
			// values in real rows print the lateral's null value unformatted, or the same default
			// when none is set.
			string nullValue = (lateral.NullValue ?? -999.25).ToString("F");
			// Starting at 0 means no gap rows precede the first row; gaps are also skipped
			// whenever the previous depth is 0 or below.
			double lastOutputDepth = 0;

			foreach (var cd in curveData)
			{
				double depth = cd.Depth;

				// Fill gaps between depths with rows of null values
				while (lastOutputDepth > 0 && lastOutputDepth + depthIncrement < depth)
				{
					double gapDepth = lastOutputDepth + depthIncrement;
					var gapValues = new List<string>(usedCurves.Count + 1) {gapDepth.ToString("#0.0")};
					gapValues.AddRange(Enumerable.Repeat(nullValue, usedCurves.Count));
					OutputValues(buffer, isCsv, gapValues);
					lastOutputDepth = gapDepth;
				}


				// Depths print with one decimal in the current culture, so 1000.125 appears as
				// 1000.1.
				string first = depth.ToString("#0.0");
				var values = new List<string>(usedCurves.Count + 1) {first};

				foreach (var curveToExport in usedCurves)
				{
					CurveDatum val = null;
					// A negative index means this column has no datum at the row's depth, and a
					// null value is printed instead.
					int idx = curveToExport.CurveData.BinarySearch(new CurveDatum {Depth = cd.Depth}, comparer);
					if (idx >= 0)
					{
						val = curveToExport.CurveData.ElementAt(idx);
					}

					first = val?.Value?.ToString("F") ?? lateral.NullValue?.ToString() ?? nullValue;
					values.Add(first);
				}

				OutputValues(buffer, isCsv, values);
				lastOutputDepth = depth;
			}
		}

		/// <summary>
		/// CSV values are joined by a comma and a space. LAS values are each right-aligned in 9
		/// characters and separated by one space; longer values are not cut.
		/// </summary>
		private static void OutputValues(StringBuilder buffer, bool isCsv, List<string> values)
		{
			string data = isCsv ? String.Join(", ", values) : String.Join(" ", values.Select(v => v.PadLeft(9)));
			buffer.AppendLine(data);
		}
		
		/// <summary>
		/// Returns the lateral's first DEPTH-type curve, or null when it has none, which makes the
		/// caller use its defaults.
		/// </summary>
		private static Curve GetDepthCurve(Guid lateralID)
		{
			var repo = new DranerelRepository<Curve>();
			using (IEntitySession session = repo.CreateEntitySession())
			{
				return repo.QueryAll(session).FirstOrDefault(c => c.LateralID == lateralID && c.CurveType == CurveType.DEPTH);
			}
		}

		/// <summary>
		/// Rows are tab-separated, one per survey in ascending measured depth, with two decimals in
		/// the current culture. Missing TVD, north-south or east-west values print as -99.99. With
		/// no surveys, only the header line is returned.
		/// </summary>
		public static string ExportSurveyData(Guid lateralID)
		{
			var csv = new StringBuilder();
			var data = new DranerelRepository<SurveyDatum>().FindAllByPredicate(sd => sd.LateralID == lateralID).OrderBy(sd => sd.MeasureDepth);

			// Create the header line
			csv.AppendLine("MD\tINC\tAZI\tTVD\tNS\tEW");

			// Create a data row for each survey datum
			foreach (var csd in data)
			{
				csv.Append(csd.MeasureDepth.ToString("#0.00") + "\t");
				csv.Append(csd.Inclination.ToString("#0.00") + "\t");
				csv.Append(csd.Azimuth.ToString("#0.00") + "\t");
				csv.Append((csd.TrueVerticalDepth != null ? csd.TrueVerticalDepth.Value.ToString("#0.00") : "-99.99") + "\t");
				csv.Append((csd.NorthSouth != null ? csd.NorthSouth.Value.ToString("#0.00") : "-99.99") + "\t");
				csv.Append((csd.EastWest?.ToString("#0.00") ?? "-99.99"));
				csv.Append(Environment.NewLine);
			}

			return csv.ToString();
		}

		/// <summary>
		/// The listed types get a fixed description whatever is passed in. A null type or any other
		/// type returns the given description, or an empty string when that description is null or
		/// empty.
		/// </summary>
		public static string GetCalculatedCurveDescrption(CurveType? c, string description)
		{
			switch (c)
			{
				case CurveType.Density:
					return "Density Correlation";
				case CurveType.Dip:
					return "Interpreted Formation Dip";
				case CurveType.Down_Log:
					return "Primary Correlation, Down Log";
				case CurveType.Gamma_Org:
					return "Offset Primary Correlation, original data";
				case CurveType.Gamma_Plot:
					return "Offset Plotted Primary Correlation data";
				case CurveType.Resistivity:
					return "Resistivity Correlation";
				case CurveType.Up_Log:
					return "Primary Correlation, Up Log";
				case CurveType.User_Data_1:
					return "User Data";
				case CurveType.User_Data_2:
					return "User Data";
				case CurveType.WB_Adj_Gamma_Ray:
					return "Wellbore Adjusted Primary Correlation";
				case CurveType.WB_Dip_Fault_TSP:
					return "Wellbore Dip Fault TSP";
				case CurveType.WB_Dip_TSP:
					return "Wellbore Dip TSP";
				case CurveType.WB_Gamma_Ray:
					return "Wellbore Primary Correlation";
				case CurveType.WB_TVD_Gamma:
					return "Wellbore True Vertical Depth";
				case CurveType.WB_Variance_From_TSP_0:
					return "Wellbore Distance from Stratigraphic Datum";
				case CurveType.WB_VS_Gamma:
					return "Wellbore Vertical Section";
				case CurveType.E_W:
					return "North/South";
				case CurveType.N_S:
					return "East/West";
				default:
					return string.IsNullOrEmpty(description) ? "" : description;
			}
		}
	}
}
