/*
 * Registers both AutoMapper maps for a well plan datum. Entity to model copies same-named members.
 * Model to entity explicitly skips Plan and ChangeState, so those two entity members are never set
 * from the model.
 */
using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class PlanDatumMapper : BaseMapper<DRANEREL.Well.Entity.PlanDatum, DRANEREL.Rest.Model.Well.PlanDatum>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.PlanDatum, DRANEREL.Rest.Model.Well.PlanDatum>();

            #endregion

            #region Model To Entity


            Mapper.CreateMap<DRANEREL.Rest.Model.Well.PlanDatum, DRANEREL.Well.Entity.PlanDatum>()
                .ForMember(p => p.Plan, opt => opt.Ignore())
                .ForMember(p => p.ChangeState, opt => opt.Ignore());

            #endregion
        }
    }
}
