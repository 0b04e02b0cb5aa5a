using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class SeriesDataColumnMapper : BaseMapper<DRANEREL.Well.Entity.SeriesDataColumn, DRANEREL.Rest.Model.Well.SeriesDataColumn>
    {
        /// <summary>
        /// Registers both directions for series data columns.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.SeriesDataColumn, DRANEREL.Rest.Model.Well.SeriesDataColumn>();

            #endregion

            #region Model To Entity

            // The file reference and ChangeState are skipped; SeriesDataFileID links the column.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.SeriesDataColumn, DRANEREL.Well.Entity.SeriesDataColumn>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
