/*
 * Registers the two AutoMapper maps for an invoice line item. Going out, the service offering's
 * name, type and rate are flattened onto the model. Coming back, matching members are copied and
 * the rest is left to the shared ignore extensions.
 */
using AutoMapper;

namespace DRANEREL.DataMapper.Invoice
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class LineItemMapper : BaseMapper<DRANEREL.Invoice.Entity.LineItem, DRANEREL.Rest.Model.Invoice.LineItem>
    {
        /// <summary>
        /// `new` hides the base class's static Configure, so this method must be called on
        /// LineItemMapper itself to register these maps.
        /// </summary>
        public static new void Configure()
        {
            #region Entity To Model

            Mapper
                .CreateMap<DRANEREL.Invoice.Entity.LineItem, DRANEREL.Rest.Model.Invoice.LineItem>()
                .ForMember(li => li.ServiceOfferingName,
                    opt => opt.MapFrom(svc => svc.ServiceOffering.Name))
                .ForMember(li => li.ServiceOfferingType,
                    opt => opt.MapFrom(svc => svc.ServiceOffering.ServiceOfferingType.ToString()))
                .ForMember(li => li.ServiceOfferingRate,
                    opt => opt.MapFrom(svc => svc.ServiceOffering.Rate))
                .IgnoreAllNonExisting();

            #endregion

            #region Model To Entity

            Mapper
                .CreateMap<DRANEREL.Rest.Model.Invoice.LineItem, DRANEREL.Invoice.Entity.LineItem>()
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes()
                .IgnoreAllNonExisting();

            #endregion
        }
    }
}
