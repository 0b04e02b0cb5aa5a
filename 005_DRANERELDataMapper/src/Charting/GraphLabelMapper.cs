/*
 * Registers AutoMapper maps both ways between the graph label entity and its rest model by
 * matching names, with the two Ignore extensions applied on the rest-to-entity side.
 */
using AutoMapper;
using DRANEREL.Charting.Entity;

namespace DRANEREL.DataMapper.Charting
{
    public class GraphLabelMapper : BaseMapper<DRANEREL.Charting.Entity.GraphLabel, DRANEREL.Rest.Model.Charting.GraphLabel>
    {
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Charting.Entity.GraphLabel, DRANEREL.Rest.Model.Charting.GraphLabel>();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Charting.GraphLabel, DRANEREL.Charting.Entity.GraphLabel>().IgnoreNavigationAttributes().IgnoreNotMappedAttributes();
        }
    }
}
