using System;
using AutoMapper;

namespace DRANEREL.DataMapper.Notification
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class ClientCommandMapper : BaseMapper<DRANEREL.Notification.Entity.ClientCommand, DRANEREL.Rest.Model.Notification.ClientCommand>
    {
        /// <summary>
        /// Only entity to model is registered, so mapping a posted ClientCommand back to an entity
        /// has no configuration.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper.CreateMap<DRANEREL.Notification.Entity.ClientCommand, DRANEREL.Rest.Model.Notification.ClientCommand>();

            #endregion
        }

    }
}
