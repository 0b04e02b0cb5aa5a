/*
 * Registers AutoMapper maps both ways between the track entity and its rest model by matching
 * names, with the two Ignore extensions applied on the rest-to-entity side.
 */
using AutoMapper;
using DRANEREL.Charting.Entity;

namespace DRANEREL.DataMapper.Charting
{
    public class TrackMapper : BaseMapper<DRANEREL.Charting.Entity.Track, DRANEREL.Rest.Model.Charting.Track>
    {
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Charting.Entity.Track, DRANEREL.Rest.Model.Charting.Track>();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Charting.Track, DRANEREL.Charting.Entity.Track>().IgnoreNavigationAttributes().IgnoreNotMappedAttributes();
        }
    }
}
