/*
 * Registers AutoMapper maps both ways between the report entity and its rest model by matching
 * names, with the two Ignore extensions applied on the rest-to-entity side.
 */
using AutoMapper;
using DRANEREL.Charting.Entity;

namespace DRANEREL.DataMapper.Charting
{
    public class ReportMapper : BaseMapper<DRANEREL.Charting.Entity.Report, DRANEREL.Rest.Model.Charting.Report>
    {
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Charting.Entity.Report, DRANEREL.Rest.Model.Charting.Report>();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Charting.Report, DRANEREL.Charting.Entity.Report>().IgnoreNavigationAttributes().IgnoreNotMappedAttributes();
        }
    }
}
