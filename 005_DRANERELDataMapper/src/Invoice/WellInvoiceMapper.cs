/*
 * Registers AutoMapper maps both ways between well invoice entities and their rest models.
 * InvoiceId, OwnerId and CompanyId on the rest side are paired explicitly with InvoiceID, OwnerID
 * and CompanyID on the entity side, in each direction. Entity to rest also flattens the owner's
 * EmailAddress and the company's Name, either of which becomes null when the related object is
 * missing, and turns InvoiceStatus into text.
 */
using AutoMapper;
using DRANEREL.Infrastructure;
using DRANEREL.Invoice.Entity;
using System;

namespace DRANEREL.DataMapper.Invoice
{
    public class WellInvoiceMapper : BaseMapper<DRANEREL.Invoice.Entity.WellInvoice, DRANEREL.Rest.Model.Invoice.WellInvoice>
    {
        public static void Configure()
        {
            //EF to Rest
            Mapper.CreateMap<DRANEREL.Invoice.Entity.WellInvoice, DRANEREL.Rest.Model.Invoice.WellInvoice>()
                .ForMember(wi => wi.OwnerUserName, opt => opt.MapFrom(wi => wi.Owner == null ? null : wi.Owner.EmailAddress))
                .ForMember(wi => wi.CompanyName, opt => opt.MapFrom(wi => wi.Company == null ? null : wi.Company.Name))
                .ForMember(wi => wi.InvoiceId, opt => opt.MapFrom(wi => wi.InvoiceID))
                .ForMember(wi => wi.OwnerId, opt => opt.MapFrom(wi => wi.OwnerID))
                .ForMember(wi => wi.CompanyId, opt => opt.MapFrom(wi => wi.CompanyID))
                .ForMember(ic => ic.InvoiceStatus, opt => opt.MapFrom(wi => wi.InvoiceStatus.ToString())).IgnoreAllNonExisting();

            //Rest to EF
            Mapper.CreateMap<DRANEREL.Rest.Model.Invoice.WellInvoice, DRANEREL.Invoice.Entity.WellInvoice>()
                .ForMember(wi => wi.InvoiceID, opt => opt.MapFrom(wi => wi.InvoiceId))
                .ForMember(wi => wi.OwnerID, opt => opt.MapFrom(wi => wi.OwnerId))
                .ForMember(wi => wi.CompanyID, opt => opt.MapFrom(wi => wi.CompanyId))
                .ForMember(wi => wi.InvoiceStatus, opt => opt.MapFrom(wi => Enum.Parse(typeof(InvoiceStatus), string.IsNullOrEmpty(wi.InvoiceStatus) ? ((InvoiceStatus)0).ToString() : wi.InvoiceStatus, true)))
                .IgnoreNavigationAttributes().IgnoreNotMappedAttributes()
                .IgnoreAllNonExisting();
        }
    }
}
