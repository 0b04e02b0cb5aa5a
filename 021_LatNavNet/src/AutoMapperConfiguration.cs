using DRANEREL.DataMapper;
using DRANEREL.DataMapper.Charting;
using DRANEREL.DataMapper.Transfer;
using DRANEREL.DataMapper.Well;

namespace LatNavNet
{
    /// <summary>
    /// Registers, once at start-up, the entity/REST maps of every mapper LatNavNet uses to check
    /// wells, laterals and offsets in and out.
    /// </summary>
    internal static class AutoMapperConfiguration
    {
        public static void Configure()
        {
            BaseMapper.Initialize(
                WellMapper.Configure,
                WellLocationMapper.Configure,
                WellOffsetMapper.Configure,
                OffsetMapper.Configure,
                LateralMapper.Configure,
                LateralNoteMapper.Configure,
                FormationMapper.Configure,
                FormationPenetrationMapper.Configure,
                FaultMapper.Configure,
                CurveMapper.Configure,
                CurveVariableMapper.Configure,
                CurveDatumMapper.Configure,
                PlanMapper.Configure,
                PlanDatumMapper.Configure,
                SurveyDatumMapper.Configure,
                VarianceMapper.Configure,
                SeriesDataFileMapper.Configure,
                SeriesDataColumnMapper.Configure,
                ReportMapper.Configure,
                TrackMapper.Configure,
                GraphMapper.Configure,
                GraphLabelMapper.Configure,
                GraphLabelFormationPenetrationMapper.Configure,
                ColorUserSettingMapper.Configure,
                ColorDynamicSegmentMapper.Configure,
                DeleteQueueEntryMapper.Configure);
        }
    }
}
