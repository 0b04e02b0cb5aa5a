using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class CurveVariableMapper : BaseMapper<DRANEREL.Well.Entity.CurveVariable, DRANEREL.Rest.Model.Well.CurveVariable>
    {
        /// <summary>
        /// Registers both directions for the variables of calculated curves.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.CurveVariable, DRANEREL.Rest.Model.Well.CurveVariable>();

            #endregion

            #region Model To Entity

            // Both curve references are skipped; CurveID and DependentCurveID link them.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.CurveVariable, DRANEREL.Well.Entity.CurveVariable>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
