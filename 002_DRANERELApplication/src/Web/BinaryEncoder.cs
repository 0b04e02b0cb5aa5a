/*
 * Encodes a value for a cookie as Base64 of its UTF-8 JSON text and decodes it back. If the Base64
 * or the JSON is malformed, the exception is logged and default(T) is returned instead of being
 * thrown.
 */
using System;
using System.Text;
using log4net;
using Newtonsoft.Json;

namespace DRANEREL.Application.Web
{
    internal class BinaryEncoder : ICookieValueEncoder
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof (BinaryEncoder));

        public string ToString(object value)
        {
            var json = JsonConvert.SerializeObject(value);

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        public T FromString<T>(string enc)
        {
            try
            {
                var decode = Convert.FromBase64String(enc);
                var json = Encoding.UTF8.GetString(decode);

                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception e)
            {
                Logger.Error(e);

                // This is null for reference types, so callers cannot tell a failed decode from an
                // encoded null.
                return default(T);
            }
        }
    }
}
