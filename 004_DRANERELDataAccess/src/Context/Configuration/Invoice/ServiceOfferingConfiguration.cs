/*
 * Maps ServiceOffering so that its ServiceOfferingType property is read from and written to the
 * ServiceOfferingTypeID column.
 */
using DRANEREL.Invoice.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Invoice
{
    public class ServiceOfferingConfiguration : EntityTypeConfiguration<ServiceOffering>
    {
        public ServiceOfferingConfiguration()
        {
            Property(so => so.ServiceOfferingType).HasColumnName("ServiceOfferingTypeID");
        }
    }
}
