using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class CurveMapper : BaseMapper<DRANEREL.Well.Entity.Curve, DRANEREL.Rest.Model.Well.Curve>
    {
        /// <summary>
        /// Registers both directions for curves; the curve type travels as its number.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.Curve, DRANEREL.Rest.Model.Well.Curve>();

            #endregion

            #region Model To Entity

            // The lateral, the readings and the variables travel separately, so only the curve's own
            // fields come from the model.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Curve, DRANEREL.Well.Entity.Curve>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
