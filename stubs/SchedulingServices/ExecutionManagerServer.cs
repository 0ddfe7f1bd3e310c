// Stands in for the execution manager (scheduling server; the routes that
// ExecutionManagerCommunicationLayer of part 089 calls). Process managers report their machines
// under machinereport/{name}; jobs are queued, updated and aborted under jobs; a queued job makes a
// run (jobruns) on every machine that is alive, which stays running until it is aborted, since this
// stand-in executes nothing. Questions about one machine (its processes, browsers, dialog-match
// update) are passed on to that machine's process manager at the address it reported; storage
// questions go to the storage service it was given. Its licence check always refuses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SchedulingServices.StandIn
{
    public class ExecutionManagerServer : ServiceServer
    {
        // status codes of the services' own errors (HttpCustomStatusCode in part 089)
        public const int NoDronesRegistered = 551;
        public const int StorageNotReachable = 552;

        private readonly Dictionary<string, JObject> _machines = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<Guid, JObject> _jobs = new Dictionary<Guid, JObject>();
        private readonly Dictionary<Guid, JObject> _runs = new Dictionary<Guid, JObject>();

        /// <param name="storageServiceUri">the storage service it uses; null for none</param>
        /// <param name="emailConfigured">whether its e-mail plug-in has a mail server set up</param>
        public ExecutionManagerServer(Uri storageServiceUri = null, bool emailConfigured = false, int port = 0)
            : base("ExecutionManager", port)
        {
            StorageServiceUri = storageServiceUri;
            EmailConfigured = emailConfigured;
        }

        public Uri StorageServiceUri { get; }

        public bool EmailConfigured { get; }

        protected override async Task<Reply> HandleAsync(Request request)
        {
            string rest;
            switch (request.Method + " " + request.Path)
            {
                case "GET machinereport":
                    lock (Sync) return Reply.Json(JObject.FromObject(_machines));
                case "GET jobruns":
                    lock (Sync) return Reply.Json(JObject.FromObject(_runs.ToDictionary(r => r.Key.ToString(), r => r.Value)));
                case "GET hasactiveactions":
                    lock (Sync) return Reply.Json(_runs.Values.Any(r => (bool)r["IsRunning"]));
                case "GET plugins":
                    return Reply.Json(new JObject { ["Email"] = new JObject { ["CanSendEmail"] = EmailConfigured } });
                case "GET jobs":
                    lock (Sync) return Reply.Json(new JArray(_jobs.Values));
                case "POST jobs":
                    return QueueJob(request.Body as JObject);
                case "DELETE jobs":
                    lock (Sync) return Cancel(_runs.Keys.ToList());
                case "GET licensinginfo":
                    return Reply.Json(new JObject { ["IsLicensed"] = false, ["Message"] = "No licence is installed." });
                case "GET storageservice":
                    return StorageServiceUri == null
                        ? Reply.Error(HttpStatusCode.NotFound, "No storage service is set up.")
                        : Reply.Json(StorageServiceUri.ToString());
                case "GET storageservice/status":
                    return await FromStorage("v1/status", status => status["Status"] = "Alive");
                case "GET storageservice/version":
                    return await FromStorage("v1/serviceversion", version => { });
                case "GET browsersconfig":
                    return await FromEveryMachine(HttpMethod.Get, "browsers");
                case "GET dialogmatchmachineupdater":
                    return await FromEveryMachine(HttpMethod.Get, "dialogmatchupdater");
            }

            if (request.Is("GET", "machinereport", out rest))
            {
                lock (Sync)
                {
                    JObject machine;
                    return _machines.TryGetValue(rest, out machine) ? Reply.Json(machine) : Reply.Error(HttpStatusCode.NotFound, $"No machine {rest} has reported.");
                }
            }
            if (request.Is("PUT", "machinereport", out rest))
            {
                var report = (JObject)request.Body;
                lock (Sync)
                {
                    _machines[rest] = new JObject
                    {
                        ["State"] = "Alive",
                        ["Details"] = report["MachineDetail"],
                        ["HostAddress"] = report["HostAddress"],
                    };
                }
                return Reply.Json(true);
            }
            if (request.Is("DELETE", "machinereport", out rest))
            {
                lock (Sync)
                {
                    JObject machine;
                    if (!_machines.TryGetValue(rest, out machine))
                    {
                        return Reply.Json(false);
                    }
                    machine["State"] = "Dead";
                    return Reply.Json(true);
                }
            }
            if (request.Is("GET", "jobs", out rest))
            {
                lock (Sync)
                {
                    JObject job;
                    return _jobs.TryGetValue(ParseId(rest), out job) ? Reply.Json(job) : Reply.Error(HttpStatusCode.NotFound, $"No job {rest}.");
                }
            }
            if (request.Is("PUT", "jobs", out rest))
            {
                var id = ParseId(rest);
                var job = (JObject)request.Body;
                lock (Sync)
                {
                    if (!_jobs.ContainsKey(id) || ParseId((string)job["Id"]) != id)
                    {
                        return Reply.Error(HttpStatusCode.NotFound, $"No job {rest} to update.");
                    }
                    _jobs[id] = job;
                }
                return Reply.Json(id.ToString());
            }
            if (request.Is("DELETE", "jobs", out rest))
            {
                lock (Sync) return Cancel(new List<Guid> { ParseId(rest) });
            }
            if (request.Is("GET", "processes", out rest))
            {
                var status = await FromMachine(rest, HttpMethod.Get, "status", null);
                return status.Item2 ?? Reply.Json(status.Item1["Processes"]);
            }
            if (request.Is("GET", "browsersconfig", out rest))
            {
                return Passed(await FromMachine(rest, HttpMethod.Get, "browsers", null));
            }
            if (request.Is("POST", "browsersconfig", out rest))
            {
                return Passed(await FromMachine(rest, HttpMethod.Post, "browsers", request.Body));
            }
            if (request.Is("PUT", "browsersconfig", out rest))
            {
                return Passed(await FromMachine(rest, HttpMethod.Put, "browsers", request.Body));
            }
            if (request.Is("GET", "dialogmatchmachineupdater", out rest))
            {
                return Passed(await FromMachine(rest, HttpMethod.Get, "dialogmatchupdater", null));
            }
            if (request.Is("POST", "dialogmatchmachineupdater", out rest))
            {
                return Passed(await FromMachine(rest, HttpMethod.Post, "dialogmatchupdater", new JValue(string.Empty)));
            }
            return null;
        }

        private static Guid ParseId(string text)
        {
            Guid id;
            return Guid.TryParse(text, out id) ? id : Guid.Empty;
        }

        private Reply QueueJob(JObject job)
        {
            lock (Sync)
            {
                var alive = _machines.Where(m => (string)m.Value["State"] == "Alive").Select(m => m.Key).ToList();
                if (alive.Count == 0)
                {
                    return Reply.Error(NoDronesRegistered, "No test machine is registered.");
                }
                var id = ParseId((string)job["Id"]);
                if (id == Guid.Empty)
                {
                    id = Guid.NewGuid();
                    job["Id"] = id.ToString();
                }
                _jobs[id] = job;
                _runs[id] = new JObject
                {
                    ["IsRunning"] = true,
                    ["MachineProcessesUsed"] = new JObject(alive.Select(name => new JProperty(name, 1))),
                };
                return Reply.Json(id.ToString());
            }
        }

        private Reply Cancel(List<Guid> ids)
        {
            var cancelled = new JArray();
            foreach (var id in ids)
            {
                JObject run;
                if (_runs.TryGetValue(id, out run) && (bool)run["IsRunning"])
                {
                    run["IsRunning"] = false;
                    run["MachineProcessesUsed"] = new JObject();
                    cancelled.Add(id.ToString());
                }
            }
            return Reply.Json(new JObject { ["CancelledJobIds"] = cancelled });
        }

        private async Task<Reply> FromStorage(string path, Action<JObject> complete)
        {
            var answer = StorageServiceUri == null ? null : await CallAsync(StorageServiceUri, HttpMethod.Get, path) as JObject;
            if (answer == null)
            {
                return Reply.Error(StorageNotReachable, $"The storage service at {StorageServiceUri} does not answer.");
            }
            complete(answer);
            return Reply.Json(answer);
        }

        /// <summary>
        /// The answer of the machine's process manager, or the reply to send when there is none (an
        /// unknown machine, or one whose process manager does not answer, which is then marked
        /// unreachable).
        /// </summary>
        private async Task<Tuple<JToken, Reply>> FromMachine(string machineName, HttpMethod method, string path, JToken body)
        {
            JObject machine;
            lock (Sync)
            {
                if (!_machines.TryGetValue(machineName, out machine))
                {
                    return Tuple.Create<JToken, Reply>(null, Reply.Error(HttpStatusCode.NotFound, $"No machine {machineName} has reported."));
                }
            }
            var host = (string)machine["HostAddress"];
            var answer = host == null ? null : await CallAsync(new Uri(host), method, path, body);
            if (answer == null)
            {
                lock (Sync) machine["State"] = "Unreachable";
                return Tuple.Create<JToken, Reply>(null, Reply.Error(HttpStatusCode.BadGateway, $"The process manager of {machineName} does not answer."));
            }
            return Tuple.Create<JToken, Reply>(answer, null);
        }

        private static Reply Passed(Tuple<JToken, Reply> answer)
        {
            return answer.Item2 ?? Reply.Json(answer.Item1);
        }

        private async Task<Reply> FromEveryMachine(HttpMethod method, string path)
        {
            List<string> alive;
            lock (Sync) alive = _machines.Where(m => (string)m.Value["State"] == "Alive").Select(m => m.Key).ToList();
            var all = new JObject();
            foreach (var name in alive)
            {
                var answer = await FromMachine(name, method, path, null);
                if (answer.Item1 != null)
                {
                    all[name] = answer.Item1;
                }
            }
            return Reply.Json(all);
        }
    }
}
