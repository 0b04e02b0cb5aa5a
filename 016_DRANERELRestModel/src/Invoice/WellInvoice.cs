/*
 * Carries one well invoice: identifiers, owner and company, well details, dates, status and a list
 * of changes. Fields marked Required fail DataAnnotations validation when they are null, empty or
 * whitespace, but only when a validator is run. Each date is serialized through
 * UTCDateTimeConverter by Json.NET.
 */
using DRANEREL.Rest.Model.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DRANEREL.Rest.Model.Invoice
{
    public class WellInvoice
    {
        public Guid InvoiceId { get; set; }

        public Guid WellId { get; set; }

        public string InvoiceNumber { get; set; }

        public Guid OwnerId { get; set; }

        public string OwnerUserName { get; set; }

        /// <summary>
        /// CompanyId is nullable, so an invoice may have no company.
        /// </summary>
        public Guid? CompanyId { get; set; }

        public string CompanyName { get; set; }

        [Required]
        public string WellName { get; set; }

        [Required]
        public string WellNumber { get; set; }

        public string RigNumber { get; set; }

        [Required]
        public string ApiCode { get; set; }

        public string AfePoNumber { get; set; }

        [Required]
        public string Formation { get; set; }

        [Required]
        public string County { get; set; }

        [Required]
        public string State { get; set; }

        public string ClientGeologist { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// The JsonConverter attribute makes Json.NET read and write this date through
        /// UTCDateTimeConverter instead of its default handling.
        /// </summary>
        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? StartDate { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? EndDate { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? SubmittedDate { get; set; }

        /// <summary>
        /// InvoiceStatus is free text, not an enum.
        /// </summary>
        public string InvoiceStatus { get; set; }

        /// <summary>
        /// InvoiceChanges has no initializer, so it stays null until it is assigned.
        /// </summary>
        public ICollection<InvoiceChange> InvoiceChanges { get; set; }

        /// <summary>
        /// CreateDate is nullable here, unlike the non-null CreateDate on the charting models.
        /// </summary>
        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime? CreateDate { get; set; }
    }
}
