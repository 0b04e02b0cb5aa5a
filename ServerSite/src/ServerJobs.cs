using System;
namespace ServerSite
{
    public class ServerJobs : MarshalByRefObject
    {
        public override object InitializeLifetimeService() => null;
        public string RunAll(string folder) => "";
    }
}
