/*
 * One log record with a type, a message and an XML payload. CreateDate is written as UTC through
 * UTCDateTimeConverter.
 */
using System;
using DRANEREL.Rest.Model.Json;
using Newtonsoft.Json;
namespace DRANEREL.Rest.Model.Logging
{
    public class LogEntry
    {
        public Guid LogEntryID { get; set; }

        public string LogEntryType { get; set; }

        public string Message { get; set; }

        public string Xml { get; set; }

        [JsonConverter(typeof(UTCDateTimeConverter))]
        public DateTime CreateDate { get; set; }

    }
}
