/*
 * Registers both AutoMapper maps for a well location. Entity to model copies members whose names
 * match. Model to entity adds the navigation and not-mapped ignore extensions before being used.
 */
using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class WellLocationMapper : BaseMapper<DRANEREL.Well.Entity.WellLocation, DRANEREL.Rest.Model.Well.WellLocation>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.WellLocation, DRANEREL.Rest.Model.Well.WellLocation>();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.WellLocation, DRANEREL.Well.Entity.WellLocation>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
