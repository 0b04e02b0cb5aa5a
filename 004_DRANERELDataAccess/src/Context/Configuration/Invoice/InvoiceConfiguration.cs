/*
 * Maps the Invoice entity to the Invoices table, gives it a required owner, and stores its status
 * in a column named differently from the property.
 */
using DRANEREL.Invoice.Entity;
using System.Data.Entity.ModelConfiguration;

namespace DRANEREL.DataAccess.Context.Configuration.Invoice
{
    public class InvoiceConfiguration : EntityTypeConfiguration<DRANEREL.Invoice.Entity.Invoice>
    {
        public InvoiceConfiguration()
        {
            ToTable("Invoices");
            // Because the link is required, every invoice must carry an OwnerID, and WithMany()
            // with no argument adds no invoice collection on the owner side.
            HasRequired(i=>i.Owner).WithMany().HasForeignKey(i=>i.OwnerID);
            Property(i => i.InvoiceStatus).HasColumnName("InvoiceStatusID");
        }
    }
}
