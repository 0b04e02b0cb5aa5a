using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class FormationMapper : BaseMapper<DRANEREL.Well.Entity.Formation, DRANEREL.Rest.Model.Well.Formation>
    {
        /// <summary>
        /// Registers both directions for formations.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.Formation, DRANEREL.Rest.Model.Well.Formation>();

            #endregion

            #region Model To Entity

            // The offset and the penetrations are skipped, so only the formation's own fields come
            // from the model.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Formation, DRANEREL.Well.Entity.Formation>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
