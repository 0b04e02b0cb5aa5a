/*
 * Registers both AutoMapper maps for a service offering. The offering type becomes text on the way
 * out and an enum again on the way in. The related company and user are reduced to a name and an
 * email address.
 */
using System;
using System.Linq.Expressions;

using AutoMapper;

namespace DRANEREL.DataMapper.Invoice
{
    /// <summary>
    /// Add all Business Object to Model mappings to this class
    /// </summary>
    public class ServiceOfferingMapper : BaseMapper<DRANEREL.Invoice.Entity.ServiceOffering, DRANEREL.Rest.Model.Invoice.ServiceOffering>
    {
        public static new void Configure()
        {
            #region Entity To Model

            // Company and User are checked for null first, so an offering without them maps to a
            // null CompanyName or UserName instead of failing.
            Mapper
                .CreateMap<DRANEREL.Invoice.Entity.ServiceOffering, DRANEREL.Rest.Model.Invoice.ServiceOffering>()
                .ForMember(so => so.ServiceOfferingType,
                    opt => opt.MapFrom(o => o.ServiceOfferingType.ToString()))
                .ForMember(so => so.CompanyName,
                    opt => opt.MapFrom(so => so.Company != null ? so.Company.Name : null))
                .ForMember(so => so.UserName,
                    opt => opt.MapFrom(so => so.User != null ? so.User.EmailAddress : null))
                .IgnoreAllNonExisting();

            #endregion

            #region Model To Entity

            // Enum.Parse is called with ignoreCase true, so any casing of a member name is
            // accepted. A null string, or a name that matches no member, makes the call throw
            // during mapping.
            Mapper
                .CreateMap<DRANEREL.Rest.Model.Invoice.ServiceOffering, DRANEREL.Invoice.Entity.ServiceOffering>()
                .ForMember(so => so.ServiceOfferingType,
                    opt => opt.MapFrom(so => (DRANEREL.Invoice.Entity.ServiceOfferingType)
                        Enum.Parse(typeof(DRANEREL.Invoice.Entity.ServiceOfferingType), so.ServiceOfferingType, true)))
                .IgnoreNavigationAttributes()
                .IgnoreNotMappedAttributes()
                .IgnoreAllNonExisting();

            #endregion
        }
    }
}
