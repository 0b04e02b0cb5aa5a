/*
 * Newtonsoft.Json DateTime converter that writes values as UTC and reads them into the zone held
 * in the timezone field, which is the machine's local zone when the converter is created.
 */
using System;
using Newtonsoft.Json;


namespace DRANEREL.Rest.Model.Json
{
    public class UTCDateTimeConverter :JsonConverter
    {
        TimeZoneInfo timezone = TimeZoneInfo.Local;


        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(DateTime));

        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null gives null, so nullable date properties stay empty.
            if (reader.Value == null) { return null; }
            // A value the reader already parsed with an offset arrives as local time.
            if (reader.Value is DateTime && ((DateTime)reader.Value).Kind == DateTimeKind.Local) { return TimeZoneInfo.ConvertTime((DateTime)reader.Value, timezone); }
            // Any other value is parsed again from its text and taken as UTC. At UTC-6, 18:00
            // reads as 12:00.
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.Parse(reader.Value.ToString()), timezone);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Unspecified or local values are taken as local time. At UTC-6, 12:00 is written as
            // 18:00.
            DateTime DT = ((DateTime)value).Kind == DateTimeKind.Utc ? (DateTime)value : TimeZoneInfo.ConvertTimeToUtc((DateTime)value, timezone);
            writer.WriteValue(DT);
        }
    }
}
