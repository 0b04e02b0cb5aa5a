/*
 * Registers both AutoMapper maps for a survey datum. Entity to model copies same-named members.
 * Model to entity explicitly skips Lateral and ChangeState, so the model never writes those two
 * entity members.
 */
using System;

using AutoMapper;
namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class SurveyDatumMapper : BaseMapper<DRANEREL.Well.Entity.SurveyDatum, DRANEREL.Rest.Model.Well.SurveyDatum>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.SurveyDatum, DRANEREL.Rest.Model.Well.SurveyDatum>();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.SurveyDatum, DRANEREL.Well.Entity.SurveyDatum>()
                .ForMember(sd => sd.Lateral, opt => opt.Ignore())
                .ForMember(sd => sd.ChangeState, opt => opt.Ignore());

            #endregion
        }

    }
}
