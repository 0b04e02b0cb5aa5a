/*
 * Registers both AutoMapper maps for a well. Entity to model copies same-named members. Model to
 * entity skips the well's laterals, contacts, company, offsets and assignments, so the model
 * cannot overwrite them.
 */
using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class WellMapper : BaseMapper<DRANEREL.Well.Entity.Well, DRANEREL.Rest.Model.Well.Well>
    {
        public static new void Configure()
        {
            #region Entity To Model
            Mapper.CreateMap<DRANEREL.Well.Entity.Well, DRANEREL.Rest.Model.Well.Well>();
            #endregion

            #region Model To Entity


            // The skipped members are named one by one here rather than through
            // IgnoreNavigationAttributes. Any new member that should not come from the model has
            // to be added to this list by hand.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Well, DRANEREL.Well.Entity.Well>()
                .ForMember(w => w.Laterals, opt => opt.Ignore())
                .ForMember(w => w.OperatorContact, opt => opt.Ignore())
                .ForMember(w => w.DirectionalDrillerContact, opt => opt.Ignore())
                .ForMember(w => w.Company, opt => opt.Ignore())
                .ForMember(w => w.WellOffsets, opt => opt.Ignore())
                .ForMember(w => w.WellAssignments, opt => opt.Ignore())
                .IgnoreNotMappedAttributes();
            #endregion
        }
    }
}
