using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class CurveDatumMapper : BaseMapper<DRANEREL.Well.Entity.CurveDatum, DRANEREL.Rest.Model.Well.CurveDatum>
    {
        /// <summary>
        /// Registers both directions for curve readings.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.CurveDatum, DRANEREL.Rest.Model.Well.CurveDatum>();

            #endregion

            #region Model To Entity

            // The curve reference is skipped; CurveID links the reading to its curve.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.CurveDatum, DRANEREL.Well.Entity.CurveDatum>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
