using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class SeriesDataFileMapper : BaseMapper<DRANEREL.Well.Entity.SeriesDataFile, DRANEREL.Rest.Model.Well.SeriesDataFile>
    {
        /// <summary>
        /// Registers both directions for series data files; the data type travels as its number.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.SeriesDataFile, DRANEREL.Rest.Model.Well.SeriesDataFile>();

            #endregion

            #region Model To Entity

            // The lateral and the columns are skipped; the columns travel as SeriesDataColumn.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.SeriesDataFile, DRANEREL.Well.Entity.SeriesDataFile>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
