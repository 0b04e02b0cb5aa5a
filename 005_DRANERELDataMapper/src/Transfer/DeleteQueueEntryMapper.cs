/*
 * Registers both AutoMapper maps for a transfer delete-queue entry. Entity to model copies members
 * by matching name with no custom rules. Model to entity also goes through the navigation and
 * not-mapped ignore extensions.
 */
using System;

using AutoMapper;
namespace DRANEREL.DataMapper.Transfer
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class DeleteQueueEntryMapper : BaseMapper<DRANEREL.Transfer.Entity.DeleteQueueEntry, DRANEREL.Rest.Model.Transfer.DeleteQueueEntry>
    {
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Transfer.Entity.DeleteQueueEntry, DRANEREL.Rest.Model.Transfer.DeleteQueueEntry>();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.Transfer.DeleteQueueEntry, DRANEREL.Transfer.Entity.DeleteQueueEntry>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes();

            #endregion
        }

    }
}
