/*
 * One recorded change to an invoice: its status, a change text, the user name, and a creation time
 * that UTCDateTimeConverter writes as UTC.
 */
using System;
using DRANEREL.Rest.Model.Json;
using Newtonsoft.Json;

namespace DRANEREL.Rest.Model.Invoice
{
    public class InvoiceChange
    {
        public string InvoiceStatus { get; set; }

        public string Changes { get; set; }

        public string UserName { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime CreateDate { get; set; }
    }
}
