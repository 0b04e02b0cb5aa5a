/*
 * Registers both AutoMapper maps for a well plan. Entity to model copies same-named members
 * unchanged. Model to entity adds the navigation and not-mapped ignore extensions on top of the
 * same-name copy.
 */
using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class PlanMapper : BaseMapper<DRANEREL.Well.Entity.Plan, DRANEREL.Rest.Model.Well.Plan>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.Plan, DRANEREL.Rest.Model.Well.Plan>();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Plan, DRANEREL.Well.Entity.Plan>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
