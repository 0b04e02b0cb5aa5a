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

            // The location, laterals and well offsets are skipped, so only the offset's own fields come
            // from the model.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.Offset, DRANEREL.Well.Entity.Offset>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
