using System;

using AutoMapper;

namespace DRANEREL.DataMapper.Well
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class LateralNoteMapper : BaseMapper<DRANEREL.Well.Entity.LateralNote, DRANEREL.Rest.Model.Well.LateralNote>
    {
        /// <summary>
        /// Registers both directions for lateral notes.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Well.Entity.LateralNote, DRANEREL.Rest.Model.Well.LateralNote>();

            #endregion

            #region Model To Entity

            // The lateral reference and ChangeState are skipped; LateralID links the note.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Well.LateralNote, DRANEREL.Well.Entity.LateralNote>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
