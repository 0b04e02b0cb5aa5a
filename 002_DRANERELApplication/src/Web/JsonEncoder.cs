/*
 * Encodes cookie values as plain JSON text and decodes them back. On a decode failure it logs the
 * raw input and the exception, then returns default(T) instead of throwing.
 */
using System;
using log4net;
using Newtonsoft.Json;

namespace DRANEREL.Application.Web
{
    internal class JsonEncoder : ICookieValueEncoder
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (JsonEncoder));

        public string ToString(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public T FromString<T>(string enc)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(enc);
            }
            catch (Exception e)
            {
                // The raw input is logged before the exception so the failing text can be seen.
                Logger.ErrorFormat("Error deserializing {0}.", enc);
                Logger.Error(e);

                return default(T);
            }
        }
    }
}
