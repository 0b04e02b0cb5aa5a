/*
 * Builds an AutoMapper mapping from a Well entity to WellOutput, a flat report model made mostly
 * of formatted strings. SetupMapping chains private extension methods, each adding the ForMember
 * rules for one group of output fields, ends with IgnoreAllNonExisting, and stores the resulting
 * mapper in the static Mapper property. Nearly every rule reads the well's first lateral; curve
 * values are found by curve type and either matched to a given depth or taken from the deepest
 * datum that has a value. Mapper stays null until SetupMapping has run.
 */
using AutoMapper;
using DRANEREL.DataMapper;
using DRANEREL.Infrastructure.Double;
using DRANEREL.Well.Entity;
using System;
using System.Linq;

namespace DRANEREL.Application.Output
{
	public static class WellOutputMapping
	{
		/// <summary>
		/// One shared instance serves the depth and direction comparisons in the fault and curve
		/// lookups.
		/// </summary>
		private static readonly DoubleUtility DoubleUtility = new DoubleUtility();

		/// <summary>
		/// Built by the first SetupMapping from a configuration of its own, apart from the static
		/// mapper.
		/// </summary>
		public static IMapper Mapper { get; private set; }

		public static void SetupMapping()
		{
			if (Mapper != null) return;
			// Each Map step returns the same expression it was given, so the rules chain; the
			// configuration is built once and turned into a mapper here.
			Mapper = new MapperConfiguration(cfg => cfg.CreateMap<global::DRANEREL.Well.Entity.Well, WellOutput>()
				.MapHeaders()
				.MapWellParts()
				.MapLastSurvey()
				.MapCurrentDip()
				.MapTargetDefault()
				.MapLateralNotes()
				.MapPrimaryTops()
				.MapFormPens()
				.MapFaults()
				.IgnoreAllNonExisting<global::DRANEREL.Well.Entity.Well, WellOutput>()).CreateMapper();
		}

		/// <summary>
		/// Both fields read only the first note of the first lateral, and First throws when the
		/// well has no laterals.
		/// </summary>
		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapLateralNotes(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			mapper.ForMember(w => w.LatestLateralNote, opt => opt.MapFrom(w => GetFirstLateralNote(w.Laterals
				.First().LateralNotes.FirstOrDefault())))
				.ForMember(w => w.AllLateralNotes, opt => opt.MapFrom(w => FormatAllLateralNotes(w.Laterals
					.First().LateralNotes.FirstOrDefault())));

			return mapper;
		}

		/// <summary>
		/// Paragraphs are split on a blank line, the line breaks inside each are turned into
		/// spaces, and the paragraphs are rejoined; "a\r\nb\r\n\r\n c " becomes "a b\r\n\r\nc". A
		/// null note or empty text gives an empty string.
		/// </summary>
		private static string FormatAllLateralNotes(LateralNote lateralNote)
		{
		    if (string.IsNullOrEmpty(lateralNote?.LatNoteTxt))
		        return string.Empty;
            return string.Join("\r\n\r\n", lateralNote.LatNoteTxt.Split(new[] { "\r\n\r\n" }, StringSplitOptions.None).Select(s => s.Replace("\r\n", " ").Trim()));
        }

	    /// <summary>
	    /// Returns the first non-empty paragraph of the formatted text, so the example above yields
	    /// "a b"; a null note or no paragraphs gives an empty string.
	    /// </summary>
	    private static string GetFirstLateralNote(LateralNote note)
	    {
	        if (note == null)
	            return string.Empty;
	        var split = FormatAllLateralNotes(note).Split(new[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);
	        return split.Any() ? split[0] : string.Empty;
	    }

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapFaults(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			// A Direction equal to 1 is reported as Up Section and any other value as Down
			// Section; the vertical section is read from the WB_VS_Gamma curve at the fault's own
			// depth.
			mapper.ForMember(w => w.Faults, opt => opt.MapFrom(w => w.Laterals.First().Faults.Select(f => new Fault()
			{
				MeasureDepth = f.MeasureDepth.ToString("N"),
				Throw = f.ThrowValue.ToString("N"),
				UpDown = DoubleUtility.Equals(f.Direction, 1) ? "Up Section" : "Down Section",
			    VerticalSection = GetCurveDataValue(w, CurveType.WB_VS_Gamma, f.MeasureDepth)
			})));

			return mapper;
		}

	    /// <summary>
	    /// Returns null when the first lateral has no curve of this type, but an empty string when
	    /// the curve exists and no datum at that depth has a value, so callers can tell the two
	    /// cases apart.
	    /// </summary>
	    private static string GetCurveDataValue(global::DRANEREL.Well.Entity.Well well, CurveType type, double measureDepth)
	    {
	        var curve = well.Laterals.First().Curves.FirstOrDefault(c => c.CurveType == type);
	        return curve == null ? null : FormatCurveDatum(curve.CurveData.FirstOrDefault(cd => DoubleUtility.AreEqual(cd.Depth, measureDepth)));
	    }

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapFormPens(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
            // Penetrations are listed shallowest first, ordered by measured depth.
            mapper.ForMember(w => w.FormPens, opt => opt.MapFrom(w => w.Laterals.First().FormationPenetrations.OrderBy(fp => fp.MeasureDepth).Select(fp => GetFormPen(w, fp))));

            return mapper;
        }

	    /// <summary>
	    /// TSP is empty when the distance from the datum is null; the four curve columns are each
	    /// looked up at the penetration's measured depth and are null when that curve is absent.
	    /// </summary>
	    private static FormPen GetFormPen(global::DRANEREL.Well.Entity.Well well, FormationPenetration fp)
	    {
	        return new FormPen
	        {
	            FormationID = fp.FormationID,
	            MeasureDepth = fp.MeasureDepth.ToString("N"),
	            Name = fp.Formation.Name,
	            TSP = fp.DistanceFromStratigraphicDatum?.ToString("N") ?? "",
                VerticalSection = GetCurveDataValue(well, CurveType.WB_VS_Gamma, fp.MeasureDepth),
                TrueVerticalDepth = GetCurveDataValue(well, CurveType.WB_TVD_Gamma, fp.MeasureDepth),
                Inclination = GetCurveDataValue(well, CurveType.C_Inclination, fp.MeasureDepth),
                Azimuth = GetCurveDataValue(well, CurveType.C_Azimuth, fp.MeasureDepth)
	        };
	    }

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapPrimaryTops(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			// Tops come from the primary offset well's first lateral, and only the ID, depth and
			// name are filled for each row.
			mapper.ForMember(w => w.PrimaryTops, opt => opt.MapFrom(w => w.PrimaryOffset.Laterals.First().FormationPenetrations.OrderBy(fp => fp.MeasureDepth).Select(fp => new FormPen()
			{
				FormationID = fp.FormationID,
				MeasureDepth = fp.MeasureDepth.ToString("N"),
				Name = fp.Formation.Name
			})));

			return mapper;
		}

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapTargetDefault(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			// The target fields are always mapped to empty strings.
			mapper.ForMember(w => w.TargetTSP, opt => opt.MapFrom(w => string.Empty))
				.ForMember(w => w.TargetInclination, opt => opt.MapFrom(w => string.Empty))
				.ForMember(w => w.TargetTVDAtZeroVS, opt => opt.MapFrom(w => string.Empty));

			return mapper;
		}

		/// <summary>
		/// Sorts by depth and takes the deepest datum with a value: with depths 100 (5.2), 150
		/// (-3.456) and 200 (no value), the 150 datum gives "-3.46", or "3.46" when abs is set. A
		/// missing curve gives an empty string.
		/// </summary>
		private static string GetLastCurveDataValue(global::DRANEREL.Well.Entity.Well well, CurveType type, bool abs)
		{
			var curve = well.Laterals.First().Curves.FirstOrDefault(c => c.CurveType == type);
		    return curve == null ? string.Empty : FormatCurveDatum(curve.CurveData.OrderBy(cd => cd.Depth).LastOrDefault(cd => cd.Value.HasValue), abs);
		}

		private static string FormatCurveDatum(CurveDatum datum, bool abs = false)
		{
			// Formats to two decimals with no grouping; a null datum or value gives an empty
			// string.
			return (datum?.Value).HasValue ? $"{(abs ? Math.Abs(datum.Value.Value) : datum.Value.Value):0.00}" : string.Empty;
		}

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapCurrentDip(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			// Dip and TSP take the deepest valued datum of their curves with sign kept; the
			// direction word comes from the dip curve combined with the proposed azimuth.
			mapper.ForMember(w => w.CurrentApparentDip, opt => opt.MapFrom(w => GetLastCurveDataValue(w, CurveType.Dip, false)))
				.ForMember(w => w.CurrentApparentDipDirection, opt => opt.MapFrom(w => GetSectionPlane(w.Laterals.First())))
				.ForMember(w => w.CurrentTSP, opt => opt.MapFrom(w => GetLastCurveDataValue(w, CurveType.WB_Variance_From_TSP_0, false)));

			return mapper;
		}

		private static string GetSectionPlane(Lateral lateral)
		{
			var dipCurve = lateral.Curves.FirstOrDefault(c => c.CurveType == CurveType.Dip);
			// The deepest dip datum that has a value is used, and datums with empty values are
			// skipped. With no dip curve or no valued datum the direction is null rather than
			// empty.
			var datum = dipCurve?.CurveData.Where(cd => cd.Value.HasValue).OrderByDescending(cd => cd.Depth).FirstOrDefault();
			if (!(datum?.Value).HasValue)
				return null;
			
			var dip = datum.Value.Value;
			var azimuth = lateral.ProposedAzimuth;
			// A positive dip turns the azimuth round by 180 degrees, so 270 becomes 90; a zero or
			// negative dip keeps the proposed azimuth.
			if (dip > 0)
			{
				if (azimuth >= 180)
					azimuth -= 180;
				else
					azimuth += 180;
			}

			var names = new[] { "Northerly", "Northeasterly", "Easterly", "Southeasterly", "Southerly", "Southwesterly", "Westerly", "Northwesterly" };
			// Adding 23 centres each 45 degree sector on its compass point before the integer
			// division; 90 gives 113 / 45 = 2, Easterly, and 340 gives 363 % 360 = 3, then 0,
			// Northerly.
			var index = ((int)azimuth + 23) % 360 / 45;
			return names[index];
		}

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapLastSurvey(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			// Each of the five fields sorts the survey data by measured depth again and reads the
			// deepest survey.
			mapper.ForMember(w => w.LastSurveyMeasureDepth, opt => opt.MapFrom(w => w.Laterals.First().SurveyData.OrderBy(sd => sd.MeasureDepth).LastOrDefault().MeasureDepth.ToString("N")))
				.ForMember(w => w.LastSurveyInclination, opt => opt.MapFrom(w => w.Laterals.First().SurveyData.OrderBy(sd => sd.MeasureDepth).LastOrDefault().Inclination.ToString("N")))
				.ForMember(w => w.LastSurveyTVD, opt => opt.MapFrom(w => w.Laterals.First().SurveyData.OrderBy(sd => sd.MeasureDepth).LastOrDefault().TrueVerticalDepth.Value.ToString("N")))
				.ForMember(w => w.LastSurveyAzimuth, opt => opt.MapFrom(w => w.Laterals.First().SurveyData.OrderBy(sd => sd.MeasureDepth).LastOrDefault().Azimuth.ToString("N")))
				.ForMember(w => w.LastSurveyVerticalSection, opt => opt.MapFrom(w => w.Laterals.First().SurveyData.OrderBy(sd => sd.MeasureDepth).LastOrDefault().VerticalSection.Value.ToString("N")));

			return mapper;
		}

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapHeaders(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			// HeaderLineFive shows the weekday and a 12-hour time, while the ReportDateTime field
			// holds the same time prefixed with "Latest Report".
			mapper.ForMember(w => w.HeaderLineOne, opt => opt.MapFrom(w => w.QualifiedName))
				.ForMember(w => w.HeaderLineTwo, opt => opt.MapFrom(w => string.Format("{0} County {1}", w.WellLocation.County, w.WellLocation.State)))
				.ForMember(w => w.HeaderLineThree, opt => opt.MapFrom(w => string.Format("API Code: {0}", w.Laterals.First().APICode)))
				.ForMember(w => w.HeaderLineFive, opt => opt.MapFrom(w => w.ReportDateTime.ToString("ddd, MM-dd-yyyy hh:mm:ss tt")))
				.ForMember(w => w.ReportDateTime, opt => opt.MapFrom(w => string.Format("Latest Report {0}", w.ReportDateTime.ToString("MM-dd-yyyy hh:mm:ss tt"))));

			return mapper;
		}

		private static IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> MapWellParts(this IMappingExpression<global::DRANEREL.Well.Entity.Well, WellOutput> mapper)
		{
			// Target formation and stratigraphic datum both take the datum name of the first
			// lateral; the section plane is the proposed azimuth followed by " Degrees", and the
			// unit is "ft" when the location uses feet and "m" otherwise.
			mapper.ForMember(w => w.OperatorName, opt => opt.MapFrom(w => w.OperatorContact.Operator.Name))
				.ForMember(w => w.WellNameNumber, opt => opt.MapFrom(w => string.Format("{0} {1}", w.Name, w.Number)))
				.ForMember(w => w.APICode, opt => opt.MapFrom(w => w.Laterals.First().APICode))
				.ForMember(w => w.County, opt => opt.MapFrom(w => w.WellLocation.County))
				.ForMember(w => w.TargetFormation, opt => opt.MapFrom(w => w.Laterals.First().StratigraphicDatum.Name))
				.ForMember(w => w.StratigraphicDatum, opt => opt.MapFrom(w => w.Laterals.First().StratigraphicDatum.Name))
				.ForMember(w => w.VerticalSectionPlane, opt => opt.MapFrom(w => string.Format("{0} Degrees", w.Laterals.First().ProposedAzimuth)))
				.ForMember(w => w.PrimaryOffsetFullName, opt => opt.MapFrom(w => w.PrimaryOffset.QualifiedName))
				.ForMember(w => w.NonprimaryOffsetsFullName, opt => opt.MapFrom(w => w.NonprimaryOffsets.Select(o => o.QualifiedName)))
				.ForMember(w => w.FeetOrMeters, opt => opt.MapFrom(w => w.WellLocation.UsesFeet ? "ft" : "m"));

			return mapper;
		}
	}
}
