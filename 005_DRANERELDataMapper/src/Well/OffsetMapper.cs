using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class OffsetMapper : BaseMapper<DRANEREL.Well.Entity.Offset, DRANEREL.Rest.Model.Well.Offset>
    {
        /// <summary>
        /// Registers both directions for offsets; the location is mapped by WellLocationMapper's maps.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.Offset, DRANEREL.Rest.Model.Well.Offset>();

            #endregion

            #region Model To Entity

            // Laterals and well offsets are skipped; the location comes with the offset (checkout
            // saves it as its own row).
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Offset, DRANEREL.Well.Entity.Offset>()
                .ForMember(o => o.Laterals, opt => opt.Ignore())
                .ForMember(o => o.WellOffsets, opt => opt.Ignore())
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
