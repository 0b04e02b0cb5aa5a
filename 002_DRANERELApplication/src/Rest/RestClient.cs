/*
 * Builds HttpClients for a web API at the address in the static WDMSUrl, authenticated with HTTP
 * Basic and asking for gzip-encoded JSON. Each client runs a handler chain in which POST bodies
 * are wrapped in GzipContent, which copies the original headers, marks the body as gzip and
 * compresses it while it is streamed. WDMSUrl must be set to an absolute URI before any
 * GetHttpClient call, because CreateClient parses it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fabrik.Common.WebAPI;

namespace DRANEREL.Application.Rest
{
    class GzipCompressingHandler : DelegatingHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.Method == HttpMethod.Post)
            {
                // Only POST bodies are compressed, and other methods pass through unchanged.
                request.Content = new GzipContent(request.Content);
            }
            return base.SendAsync(request, cancellationToken);
        }
    }

    class GzipContent : HttpContent
    {
        private readonly HttpContent _content;

        public GzipContent(HttpContent content)
        {
            _content = content;

            // Copy the headers from the original content
            foreach (var header in content.Headers)
            {
                // Copying without validation keeps headers such as Content-Type exactly as the
                // inner content had them.
                Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            Headers.ContentEncoding.Add("gzip");
        }

        protected override async Task SerializeToStreamAsync(Stream stream, System.Net.TransportContext context)
        {
            // leaveOpen is true so that disposing the GZipStream writes the gzip footer without
            // closing the transport stream that HttpClient owns.
            using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
                await _content.CopyToAsync(gzip);
        }

        protected override bool TryComputeLength(out long length)
        {
            // The compressed size is unknown until the body is written, so no Content-Length is
            // taken from this content.
            length = -1;
            return false;
        }
    }

    public class RestClientService
    {
        /// <summary>
        /// This field is static, so every client from every instance uses the same base address.
        /// </summary>
        public static string WDMSUrl;

        public HttpClient GetHttpClient(SecureString basicAuthToken)
        {
            var client = CreateClient();
            var authToken = ConvertToUnSecureString(basicAuthToken);

            // The token goes into the header as is, so the SecureString must already hold the
            // Base64 "user:password" text.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authToken);

            return client;
        }

        public HttpClient GetHttpClient(string userName, string password)
        {
            var client = CreateClient();
            // For example, user "a" and password "b" give "a:b", which encodes to "YTpi". ASCII
            // encoding turns any non-ASCII character into '?'.
            var authToken = Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", userName, password)));

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authToken);

            return client;
        }

        private HttpClient CreateClient()
        {
            var client = HttpClientFactory.Create(new GzipCompressingHandler(), new DecompressionHandler());
            client.BaseAddress = new Uri(WDMSUrl);
            // Clearing first leaves application/json as the only accepted media type.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));

            return client;
        }

        private static string ConvertToUnSecureString(SecureString secstrPassword)
        {
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(secstrPassword);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // The finally block zeroes and frees the unmanaged copy even when reading it back
                // throws.
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }
    }
}
