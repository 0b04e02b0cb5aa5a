/*
 * Maps the InvoiceChange entity for Entity Framework so that its InvoiceStatus property is stored
 * in the InvoiceStatusID column.
 */
using DRANEREL.Invoice.Entity;
using System.Data.Entity.ModelConfiguration;


namespace DRANEREL.DataAccess.Context.Configuration.Invoice
{
    public class InvoiceChangeConfiguration : EntityTypeConfiguration<InvoiceChange>
    {
        public InvoiceChangeConfiguration()
        {
            Property(ic => ic.InvoiceStatus).HasColumnName("InvoiceStatusID");
        }
    }
}
