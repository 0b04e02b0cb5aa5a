/*
 * Wraps one WellInvoice as the body of a request that creates an invoice.
 */
namespace DRANEREL.Rest.Model.Invoice
{
    public class CreateWellInvoice
    {
        public WellInvoice WellInvoice { get; set; }
    }
}
