/*
 * Wraps one authenticated HttpClient for JSON calls to the REST server. Most methods put GUIDs
 * into a URL format pattern, send a GET, POST or PUT, throw RestDataException carrying the URL and
 * status on any non-success reply, and otherwise deserialize the body, some of them converting
 * between entities and rest models through an IDataMapper. GetHttpStatusAsync, the version check
 * and the static availability probe report the outcome instead of throwing on error statuses.
 * Disposing the instance releases the shared client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;
using System.Security;
using System.Threading.Tasks;
using DRANEREL.DataMapper;
using DRANEREL.Rest.Model.Server;

namespace DRANEREL.Application.Rest
{
    public class RestData : IDisposable
    {
        /// <summary>
        /// Every instance method sends through this client, which is built from the token and
        /// disposed in Dispose.
        /// </summary>
        private readonly HttpClient _client;

        public RestData(SecureString token)
        {
            _client = new RestClientService().GetHttpClient(token);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// All IDs are joined with commas into the single {0} slot; for example, two GUIDs a and b
        /// with pattern "x?ids={0}" give "x?ids=a,b".
        /// </summary>
        public async Task<IEnumerable<TReturn>> GetByQueryAsync<TReturn>(string urlPattern, IEnumerable<Guid> ids)
        {
            // Reusing an existing IList avoids enumerating a lazy sequence twice.
            IList<Guid> idList = ids as IList<Guid> ?? ids.ToList();
            // An empty ID set returns an empty list and sends no request.
            if (!idList.Any()) return new List<TReturn>();
            string query = string.Join(",", idList);
            string url = string.Format(urlPattern, query);
            HttpResponseMessage response = await _client.GetAsync(url);
            // Any non-success status is turned into an exception carrying both the URL and the
            // status code.
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} get returned status {1}.", url, response.StatusCode), response.StatusCode);
            var collection = await response.Content.ReadAsAsync<IEnumerable<TReturn>>();
            return collection;
        }

        /// <summary>
        /// The IDs fill {0}, {1} and so on in order; the Cast to object[] is needed because a
        /// Guid[] would otherwise be passed as one argument and only {0} would be filled, with the
        /// array's type name.
        /// </summary>
        public async Task<TReturn> GetAsync<TReturn>(string urlPattern, params Guid[] ids)
        {
            // A pattern with more placeholders than IDs makes string.Format throw FormatException
            // before any request is sent.
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} get returned status {1}.", url, response.StatusCode), response.StatusCode);
            return await response.Content.ReadAsAsync<TReturn>();
        }

        /// <summary>
        /// Returns the raw response body stream; disposing it is left to the caller.
        /// </summary>
        public async Task<Stream> GetStreamAsync(string urlPattern, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} get returned status {1}.", url, response.StatusCode), response.StatusCode);
            return await response.Content.ReadAsStreamAsync();
        }

        /// <summary>
        /// Reads one rest model and converts it to an entity through the mapper.
        /// </summary>
        public async Task<TEntity> GetEntityAsync<TEntity, TRestModel>(string urlPattern, IDataMapper<TEntity, TRestModel> mapper, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} get returned status {1}.", url, response.StatusCode), response.StatusCode);
            TRestModel restModel = await response.Content.ReadAsAsync<TRestModel>();
            TEntity entity = mapper.ToEntity(restModel);
            return entity;
        }

        /// <summary>
        /// Reads a collection of rest models and converts them together through the mapper's
        /// collection method.
        /// </summary>
        public async Task<IEnumerable<TEntity>> GetEntitiesAsync<TEntity, TRestModel>(string urlPattern, IDataMapper<TEntity, TRestModel> mapper, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} get returned status {1}.", url, response.StatusCode), response.StatusCode);
            IEnumerable<TRestModel> restModel = await response.Content.ReadAsAsync<IEnumerable<TRestModel>>();
            IEnumerable<TEntity> entity = mapper.ToEntityCollectionFromRest(restModel);
            return entity;
        }

        public async Task<IEnumerable<TReturn>> GetListAsync<TReturn>(string urlPattern, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} get returned status {1}.", url, response.StatusCode), response.StatusCode);
            var collection = await response.Content.ReadAsAsync<IEnumerable<TReturn>>();
            return collection;
        }

        /// <summary>
        /// A call that passes only a URL binds to this overload rather than the params one, because
        /// C# prefers the candidate that needs no params expansion; so GetAsync&lt;T&gt;(url)
        /// yields a collection of T, and the URL is sent as-is without formatting.
        /// </summary>
        public async Task<IEnumerable<TReturn>> GetAsync<TReturn>(string url)
        {
            HttpResponseMessage response = await _client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} get returned status {1}", url, response.StatusCode), response.StatusCode);
            var collection = await response.Content.ReadAsAsync<List<TReturn>>();
            return collection;
        }

        /// <summary>
        /// Serializes data as the JSON body; the URL is used unformatted.
        /// </summary>
        public async Task PostAsync<TObject>(string url, TObject data)
        {
            HttpResponseMessage response = await _client.PostAsJsonAsync(url, data);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} post returned status code {1}", url, response.StatusCode), response.StatusCode);
        }

        /// <summary>
        /// Sends the file as one multipart part named "document" that carries the file's own name.
        /// </summary>
        public async Task PostFileAsync(string urlPattern, FileInfo file, params Guid[] ids)
        {
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                // Disposing the multipart content at the end of the using block also disposes this
                // part and the file stream it wraps.
                content.Add(new StreamContent(new FileStream(file.FullName, FileMode.Open, FileAccess.Read)), "document", file.Name);
                string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
                HttpResponseMessage response = await _client.PostAsync(url, content);
                if (!response.IsSuccessStatusCode)
                    throw new RestDataException(string.Format("{0} post returned status {1}", url, response.StatusCode), response.StatusCode);
            }
        }

        public async Task<TReturn> PostWithResultAsync<TReturn>(string urlPattern, FileInfo file, params Guid[] ids)
        {
            using (MultipartFormDataContent content = new MultipartFormDataContent())
            {
                content.Add(new StreamContent(new FileStream(file.FullName, FileMode.Open, FileAccess.Read)), "document", file.Name);
                string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
                HttpResponseMessage response = await _client.PostAsync(url, content);
                if (!response.IsSuccessStatusCode)
                    throw new RestDataException(string.Format("{0} post returned status {1}", url, response.StatusCode), response.StatusCode);
                // The result is read inside the using block, before the content is disposed.
                return await response.Content.ReadAsAsync<TReturn>();
            }
        }

        public async Task PostAsync(string urlPattern, object data, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.PostAsJsonAsync(url, data);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} post returned status {1}", url, response.StatusCode), response.StatusCode);
        }

        /// <summary>
        /// An empty collection returns without sending a request; otherwise the entities are mapped
        /// to rest models and sent as one JSON array.
        /// </summary>
        public async Task PutEntitiesAsync<TEntity, TRestModel>(string urlPattern, IEnumerable<TEntity> entities, IDataMapper<TEntity, TRestModel> mapper, params Guid[] ids)
        {
            IList<TEntity> entityList = entities as IList<TEntity> ?? entities.ToList();
            if (!entityList.Any()) return;
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            IEnumerable<TRestModel> restList = mapper.ToRestModelCollection(entityList);
            HttpResponseMessage response = await _client.PutAsJsonAsync(url, restList);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} put returned status {1}", url, response.StatusCode), response.StatusCode);
        }

        public async Task PutEntityAsync<TEntity, TRestModel>(string urlPattern, TEntity entity, IDataMapper<TEntity, TRestModel> mapper, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            TRestModel restModel = mapper.ToRestModel(entity);
            HttpResponseMessage response = await _client.PutAsJsonAsync(url, restModel);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} put returned status {1}", url, response.StatusCode), response.StatusCode);
        }

        public async Task PutListAsync<TObject>(string url, IEnumerable<TObject> data)
        {
            HttpResponseMessage response = await _client.PutAsJsonAsync(url, data);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} put returned status {1}", url, response.StatusCode), response.StatusCode);
        }

        public async Task PutAsync<TObject>(string urlPattern, TObject restData, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.PutAsJsonAsync(url, restData);
            if (!response.IsSuccessStatusCode)
                throw new RestDataException(string.Format("{0} put returned status {1}", url, response.StatusCode), response.StatusCode);
        }

        /// <summary>
        /// A failed status counts as too old and returns false, but a malformed or missing version
        /// string makes the Version constructor throw, and that is not caught here.
        /// </summary>
        public async Task<bool> ServerIsMinimumVersionAsync(int major, int minor = 0, int build = 0, int rev = 0)
        {
            HttpResponseMessage response = await _client.GetAsync("api/v1/serverInfo");
            if (!response.IsSuccessStatusCode)
                return false;
            ServerInfo server = await response.Content.ReadAsAsync<ServerInfo>();
            Version serverVersion = new Version(server.Version);
            Version minimumVersion = new Version(major, minor, build, rev);
            return new Version(serverVersion.Major, serverVersion.Minor, Math.Max(serverVersion.Build, 0), Math.Max(serverVersion.Revision, 0)).CompareTo(minimumVersion) >= 0;
        }

        /// <summary>
        /// Returns whatever status comes back without throwing, though transport failures still
        /// raise.
        /// </summary>
        public async Task<HttpStatusCode> GetHttpStatusAsync(string urlPattern, params Guid[] ids)
        {
            string url = string.Format(urlPattern, ids.Cast<object>().ToArray());
            HttpResponseMessage response = await _client.GetAsync(url);
            return response.StatusCode;
        }

        /// <summary>
        /// Uses its own client with a 10-second timeout, so it works without a token; any
        /// exception, a timeout included, is logged and reported as false.
        /// </summary>
        public static async Task<bool> IsServerAvailableAsync()
        {
            try
            {
                HttpClient client = HttpClientFactory.Create();
                client.BaseAddress = new Uri(RestClientService.WDMSUrl);
                client.Timeout = TimeSpan.FromSeconds(10);
                HttpResponseMessage response = await client.GetAsync("healthcheck/summary");
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        private static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(RestData));
    }
}
