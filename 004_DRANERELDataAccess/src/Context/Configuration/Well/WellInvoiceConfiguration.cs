/*
 * Binds the WellInvoice entity from the invoice domain to the WellInvoices table.
 */
using DRANEREL.Invoice.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Well
{
    public class WellInvoiceConfiguration : EntityTypeConfiguration<WellInvoice>
    {
        public WellInvoiceConfiguration()
        {
            ToTable("WellInvoices");
        }
    }
}
