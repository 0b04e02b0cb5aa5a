/*
 * Registers both AutoMapper maps for a well offset. Entity to model copies members by matching
 * name without custom rules. The model-to-entity map also applies the navigation and not-mapped
 * ignore extensions.
 */
using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class WellOffsetMapper : BaseMapper<DRANEREL.Well.Entity.WellOffset, DRANEREL.Rest.Model.Well.WellOffset>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.WellOffset, DRANEREL.Rest.Model.Well.WellOffset>();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.WellOffset, DRANEREL.Well.Entity.WellOffset>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
