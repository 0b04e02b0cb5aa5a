using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class LateralMapper : BaseMapper<DRANEREL.Well.Entity.Lateral, DRANEREL.Rest.Model.Well.Lateral>
    {
        /// <summary>
        /// Registers both directions for laterals.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.Lateral, DRANEREL.Rest.Model.Well.Lateral>();

            #endregion

            #region Model To Entity

            // The well, offset, user, kickoff survey, stratigraphic datum and all child collections are
            // skipped, so only the lateral's own columns come from the model.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Lateral, DRANEREL.Well.Entity.Lateral>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
