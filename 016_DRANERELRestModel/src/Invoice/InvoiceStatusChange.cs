/*
 * Reports the result of setting an invoice's status, with a success flag and any error messages.
 */
using System;

namespace DRANEREL.Rest.Model.Invoice
{
    public class InvoiceStatusChange
    {
        public Guid InvoiceId { get; set; }
        public string InvoiceStatus { get; set; }
        public bool Success { get; set; }
        public string[] Errors { get; set; }
    }
}
