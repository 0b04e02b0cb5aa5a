using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class FaultMapper : BaseMapper<DRANEREL.Well.Entity.Fault, DRANEREL.Rest.Model.Well.Fault>
    {
        /// <summary>
        /// Registers both directions for faults.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.Fault, DRANEREL.Rest.Model.Well.Fault>();

            #endregion

            #region Model To Entity

            // The lateral reference and ChangeState are skipped; LateralID links the fault.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Fault, DRANEREL.Well.Entity.Fault>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
