/*
 * Registers both AutoMapper maps for a well variance. The entity-to-model direction is a plain
 * same-name copy. The reverse copy also passes through the navigation and not-mapped ignore
 * extensions.
 */
using System;

using AutoMapper;
namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class VarianceMapper : BaseMapper<DRANEREL.Well.Entity.Variance, DRANEREL.Rest.Model.Well.Variance>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.Variance, DRANEREL.Rest.Model.Well.Variance>();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Variance, DRANEREL.Well.Entity.Variance>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
