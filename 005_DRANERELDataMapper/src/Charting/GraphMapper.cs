/*
 * Registers AutoMapper maps both ways between the graph entity and its rest model, matching
 * members by name except the X and Y plot curve types. Entity to rest casts each curve type to
 * short?, and rest to entity casts the short? back to CurveType?; the rest-to-entity map also
 * applies the two Ignore extensions.
 */
using AutoMapper;
using DRANEREL.Charting.Entity;
using DRANEREL.Well.Entity;

namespace DRANEREL.DataMapper.Charting
{
    public class GraphMapper : BaseMapper<DRANEREL.Charting.Entity.Graph, DRANEREL.Rest.Model.Charting.Graph>
    {
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Charting.Entity.Graph, DRANEREL.Rest.Model.Charting.Graph>()
                .ForMember(g => g.XPlotCurveType, opt => opt.MapFrom(g=>(short?)g.XPlotCurveType))
                .ForMember(g => g.YPlotCurveType, opt => opt.MapFrom(g => (short?)g.YPlotCurveType));

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Charting.Graph, DRANEREL.Charting.Entity.Graph>()
                .ForMember(g => g.XPlotCurveType, opt => opt.MapFrom(g => (DRANEREL.Well.Entity.CurveType?)g.XPlotCurveType))
                .ForMember(g => g.YPlotCurveType, opt => opt.MapFrom(g => (DRANEREL.Well.Entity.CurveType?)g.YPlotCurveType))
                .IgnoreNavigationAttributes().IgnoreNotMappedAttributes();
        }
    }
}
