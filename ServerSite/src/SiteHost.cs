using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace ServerSite
{
    /// <summary>
    /// Lives in the site's ASP.NET application domain (made by ApplicationHost.CreateApplicationHost):
    /// hands the requests of an HttpListener on 127.0.0.1 to HttpRuntime, as xsp4 does.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        /// <summary>The folder of the site's databases and files; App_Data when not set.</summary>
        public static string DataFolder { get; private set; }

        public SiteHost()
        {
            // Mono's ApplicationHost shadow-copies bin/ (and ignores hostingEnvironment's
            // shadowCopyBinAssemblies): the SQLite provider must load from bin/, where its native
            // SQLite.Interop.dll lies, so only the dynamic folder stays shadow-copied.
            AppDomain.CurrentDomain.SetShadowCopyPath(AppDomain.CurrentDomain.DynamicDirectory);
        }

        public override object InitializeLifetimeService() => null;

        public void UseDataFolder(string folder)
        {
            DataFolder = folder;
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        }

        /// <summary>Serves on a background thread, so the caller decides how long.</summary>
        public void Serve(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}{HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/')}/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)));
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>One request of the listener: its verb, headers and body in, status, headers and body out.</summary>
        private class ListenerWorkerRequest : SimpleWorkerRequest
        {
            private readonly HttpListenerContext _context;
            private readonly byte[] _body;

            public ListenerWorkerRequest(HttpListenerContext context)
                : base(context.Request.Url.AbsolutePath.Substring(HttpRuntime.AppDomainAppVirtualPath.TrimEnd('/').Length).TrimStart('/'),
                    context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
            {
                _context = context;
                using (var body = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(body);
                    _body = body.ToArray();
                }
            }

            // The whole path is the page's: SimpleWorkerRequest would take a folder's page as path info.
            public override string GetUriPath() => _context.Request.Url.AbsolutePath;
            public override string GetFilePath() => GetUriPath();
            public override string GetPathInfo() => "";
            public override string GetFilePathTranslated() => HostingEnvironment.MapPath(GetUriPath());
            public override string GetHttpVerbName() => _context.Request.HttpMethod;
            public override string GetRemoteAddress() => _context.Request.RemoteEndPoint.Address.ToString();
            public override int GetLocalPort() => _context.Request.LocalEndPoint.Port;
            public override string GetKnownRequestHeader(int index) => _context.Request.Headers[GetKnownRequestHeaderName(index)];
            public override string GetUnknownRequestHeader(string name) => _context.Request.Headers[name];
            public override byte[] GetPreloadedEntityBody() => _body;
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            public override void SendStatus(int statusCode, string statusDescription) => _context.Response.StatusCode = statusCode;
            public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

            public override void SendUnknownResponseHeader(string name, string value)
            {
                if (name == "Content-Length") return;
                _context.Response.AddHeader(name, value);
            }

            public override void SendResponseFromMemory(byte[] data, int length) => _context.Response.OutputStream.Write(data, 0, length);

            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                using (var file = File.OpenRead(filename))
                {
                    var data = new byte[length < 0 ? file.Length - offset : length];
                    file.Position = offset;
                    SendResponseFromMemory(data, file.Read(data, 0, data.Length));
                }
            }
            public override void EndOfRequest() => _context.Response.Close();
        }
    }
}
