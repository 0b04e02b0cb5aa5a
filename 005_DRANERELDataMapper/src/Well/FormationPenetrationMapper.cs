using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class FormationPenetrationMapper : BaseMapper<DRANEREL.Well.Entity.FormationPenetration, DRANEREL.Rest.Model.Well.FormationPenetration>
    {
        /// <summary>
        /// Registers both directions for formation penetrations.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.FormationPenetration, DRANEREL.Rest.Model.Well.FormationPenetration>();

            #endregion

            #region Model To Entity

            // The formation and lateral references and ChangeState are skipped; the ids link them.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.FormationPenetration, DRANEREL.Well.Entity.FormationPenetration>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
