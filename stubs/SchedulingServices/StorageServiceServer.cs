// Stands in for the storage service's status routes (v1/status and v1/serviceversion), which
// CloudStorageServiceStatusProvider of part 089 and the execution manager ask. It keeps no
// documents; its "database" is this process, up since the server started.
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SchedulingServices.StandIn
{
    public class StorageServiceServer : ServiceServer
    {
        private readonly DateTime _started = DateTime.UtcNow;

        /// <param name="databaseVersion">the database version it reports</param>
        public StorageServiceServer(string databaseVersion, int port = 0)
            : base("StorageService", port)
        {
            DatabaseVersion = databaseVersion;
        }

        public string DatabaseVersion { get; }

        protected override Task<Reply> HandleAsync(Request request)
        {
            switch (request.Method + " " + request.Path)
            {
                case "GET v1/status":
                    return Task.FromResult(Reply.Json(new JObject
                    {
                        ["DatabaseStatus"] = "Online",
                        ["DatabaseHostName"] = Uri.Host,
                        ["DatabaseServer"] = Uri.Authority,
                        ["DatabaseVersion"] = DatabaseVersion,
                        ["DatabaseProcessPath"] = System.Diagnostics.Process.GetCurrentProcess().MainModule?.FileName,
                        ["StorageServiceUri"] = Uri.ToString(),
                        ["DatabaseUptime"] = (DateTime.UtcNow - _started).ToString(),
                    }));
                case "GET v1/serviceversion":
                    var version = GetType().Assembly.GetName().Version;
                    return Task.FromResult(Reply.Json(new { Major = version.Major, Minor = version.Minor, Build = version.Build, Revision = version.Revision }));
            }
            return Task.FromResult<Reply>(null);
        }
    }
}
