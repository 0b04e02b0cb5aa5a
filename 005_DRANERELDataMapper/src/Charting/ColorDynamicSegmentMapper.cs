/*
 * Registers AutoMapper maps both ways between the colour dynamic segment entity and its rest
 * model, matching members by name. The rest-to-entity map ignores ColorUserSetting and
 * ChangeState, so the destination entity keeps whatever those members already hold.
 */
using AutoMapper;
using DRANEREL.Charting.Entity;
using DRANEREL.Rest.Model.Charting;

namespace DRANEREL.DataMapper.Charting
{
    public class ColorDynamicSegmentMapper : BaseMapper<DRANEREL.Charting.Entity.ColorDynamicSegment, DRANEREL.Rest.Model.Charting.ColorDynamicSegment>
    {
        /// <summary>
        /// Must run before any mapping between these types, because Mapper.CreateMap adds to
        /// AutoMapper's static configuration.
        /// </summary>
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Charting.Entity.ColorDynamicSegment, DRANEREL.Rest.Model.Charting.ColorDynamicSegment>();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Charting.ColorDynamicSegment, DRANEREL.Charting.Entity.ColorDynamicSegment>()
                .ForMember(c => c.ColorUserSetting, opt => opt.Ignore()).ForMember(c => c.ChangeState, opt => opt.Ignore());
        }
    }
}
