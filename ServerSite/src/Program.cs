using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace ServerSite
{
    /// <summary>
    /// ServerSite.exe PORT [DATAFOLDER]: serves the site (this exe's parent folder) at
    /// http://127.0.0.1:PORT/wdms/ until stopped. ServerSite.exe jobs: runs the server jobs in the
    /// site's application domain on a copy of the demo data and prints what each did.
    /// </summary>
    public static class Program
    {
        public const string VirtualPath = "/wdms";

        public static string SitePath => Path.GetDirectoryName(Path.GetDirectoryName(typeof(Program).Assembly.Location));

        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "jobs")
            {
                var jobs = (ServerJobs)ApplicationHost.CreateApplicationHost(typeof(ServerJobs), VirtualPath, SitePath);
                Console.Write(jobs.RunAll(Path.Combine(Path.GetTempPath(), "serversite-jobs-" + Guid.NewGuid().ToString("N"))));
                return;
            }

            var host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), VirtualPath, SitePath);
            if (args.Length > 1)
            {
                host.UseDataFolder(Path.GetFullPath(args[1]));
            }

            var port = args.Length > 0 ? int.Parse(args[0]) : 5090;
            host.Serve(port);
            Console.WriteLine($"Site listening on http://127.0.0.1:{port}{VirtualPath}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
