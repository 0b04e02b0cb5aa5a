/*
 * Registers AutoMapper maps both ways for invoice changes. Entity to rest takes UserName from the
 * related user's EmailAddress, giving null when there is no user, and writes InvoiceStatus as
 * text. Rest to entity parses that text back into InvoiceStatus with case ignored, so a name
 * differing only in letter case or a numeric string still parses.
 */
using AutoMapper;
using DRANEREL.Infrastructure;
using DRANEREL.Invoice.Entity;
using DRANEREL.Rest.Model.Invoice;
using System;

namespace DRANEREL.DataMapper.Invoice
{
    public class InvoiceChangeMapper : BaseMapper<DRANEREL.Invoice.Entity.InvoiceChange, DRANEREL.Rest.Model.Invoice.InvoiceChange>
    {
        public static void Configure()
        {            
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Invoice.Entity.InvoiceChange, DRANEREL.Rest.Model.Invoice.InvoiceChange>()
                .ForMember(ic => ic.UserName, opt => opt.MapFrom(ic => ic.User == null? null : ic.User.EmailAddress))
                .ForMember(ic => ic.InvoiceStatus, opt => opt.MapFrom(ic=>ic.InvoiceStatus.ToString())).IgnoreAllNonExisting();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Invoice.InvoiceChange, DRANEREL.Invoice.Entity.InvoiceChange>()
                .ForMember(ic => ic.InvoiceStatus, opt => opt.MapFrom(ic=>Enum.Parse(typeof(InvoiceStatus), ic.InvoiceStatus, true)))
                .IgnoreNavigationAttributes().IgnoreNotMappedAttributes()
                .IgnoreAllNonExisting();
        }
    }
}
