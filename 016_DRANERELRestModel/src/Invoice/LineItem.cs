/*
 * Carries one invoice line item, which ties a service offering to an invoice and can hold a date
 * range, a depth range and a count. Its three dates pass through UTCDateTimeConverter, so they are
 * sent as UTC in JSON.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DRANEREL.Rest.Model.Json;
using Newtonsoft.Json;

namespace DRANEREL.Rest.Model.Invoice
{
    public class LineItem
    {
        public Guid LineItemID { get; set; }

        [Required]
        public Guid ServiceOfferingID { get; set; }

        public string ServiceOfferingName { get; set; }

        public string ServiceOfferingType { get; set; }

        public string ServiceOfferingRate { get; set; }

        [Required]
        public Guid InvoiceID { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? StartDate { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? EndDate { get; set; }

        public double? StartDepth { get; set; }

        public double? EndDepth { get; set; }

        public double? Count { get; set; }

        /// <summary>
        /// Nullable, so a missing override can be told apart from an override of zero.
        /// </summary>
        public double? RateOverride { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? CreateDate { get; set; }
    }
}
