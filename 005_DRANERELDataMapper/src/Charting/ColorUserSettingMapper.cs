/*
 * Registers AutoMapper maps both ways between the colour user setting entity and its rest model,
 * matching members by name; the rest-to-entity map also applies the IgnoreNavigationAttributes and
 * IgnoreNotMappedAttributes extensions.
 */
using AutoMapper;
using DRANEREL.Charting.Entity;

namespace DRANEREL.DataMapper.Charting
{
    public class ColorUserSettingMapper : BaseMapper<DRANEREL.Charting.Entity.ColorUserSetting, DRANEREL.Rest.Model.Charting.ColorUserSetting>
    {
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Charting.Entity.ColorUserSetting, DRANEREL.Rest.Model.Charting.ColorUserSetting>();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Charting.ColorUserSetting, DRANEREL.Charting.Entity.ColorUserSetting>().IgnoreNavigationAttributes().IgnoreNotMappedAttributes();
        }
    }
}
