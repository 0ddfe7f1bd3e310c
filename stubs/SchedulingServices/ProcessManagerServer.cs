// Stands in for the process manager that runs on each test machine (the routes that
// ProcessManagerCommunicationLayer of part 089 calls). It starts the controller and agent services
// as further ServiceServer listeners in this process (their ids count up from 1000 instead of being
// operating-system process ids), reports them under "status", stops one on DELETE process/{id},
// and keeps the machine's settings: the browsers installed and whether each is configured, keeping
// the machine awake, session reconnect, the display resolution, and whether a dialog-match update
// is waiting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SchedulingServices.StandIn
{
    public class ProcessManagerServer : ServiceServer
    {
        private readonly Dictionary<int, ServiceServer> _processes = new Dictionary<int, ServiceServer>();
        private readonly List<JObject> _browsers = new List<JObject>();
        private readonly List<JObject> _resolutions = new List<JObject>();
        private int _nextProcessId = 1000;

        /// <param name="executorPath">the remote runner program reported under process/executor</param>
        /// <param name="profilerPath">the profiler program reported under process/profiler</param>
        public ProcessManagerServer(string machineName, string executorPath, string profilerPath, int port = 0)
            : base("ProcessManager", port)
        {
            MachineName = machineName;
            ExecutorPath = executorPath;
            ProfilerPath = profilerPath;
        }

        public string MachineName { get; }

        public string ExecutorPath { get; }

        public string ProfilerPath { get; }

        public bool KeepAwake { get; private set; }

        public bool SessionReconnect { get; private set; }

        public bool DialogMatchUpdateAvailable { get; set; }

        /// <summary>
        /// The resolution the display was last switched to; null until a preference changes it.
        /// </summary>
        public string CurrentResolution { get; private set; }

        /// <summary>
        /// A browser installed on the machine, by the number of its BrowserType.
        /// </summary>
        public void AddBrowser(int browserType, string version)
        {
            lock (Sync) _browsers.Add(new JObject { ["Type"] = browserType, ["Version"] = version, ["IsConfigured"] = false });
        }

        /// <summary>
        /// A resolution the display supports.
        /// </summary>
        public void AddResolution(uint width, uint height)
        {
            lock (Sync) _resolutions.Add(new JObject { ["Width"] = width, ["Height"] = height });
        }

        public override void Dispose()
        {
            lock (Sync)
            {
                foreach (var process in _processes.Values)
                {
                    process.Dispose();
                }
                _processes.Clear();
            }
            base.Dispose();
        }

        protected override async Task<Reply> HandleAsync(Request request)
        {
            string rest;
            switch (request.Method + " " + request.Path)
            {
                case "POST process/controller":
                    return Start("Controller");
                case "POST process/agent":
                    Uri controller;
                    if (!Uri.TryCreate((string)request.Body, UriKind.Absolute, out controller))
                    {
                        return Reply.Error(HttpStatusCode.BadRequest, "An agent needs the address of its controller.");
                    }
                    if (await CallAsync(controller, HttpMethod.Get, "ping") == null)
                    {
                        return Reply.Error(HttpStatusCode.BadGateway, $"The controller at {controller} does not answer.");
                    }
                    return Start("Agent");
                case "GET process/executor":
                    return ProgramUri(ExecutorPath);
                case "GET process/profiler":
                    return ProgramUri(ProfilerPath);
                case "GET status":
                    lock (Sync)
                    {
                        return Reply.Json(new JObject
                        {
                            ["State"] = "Alive",
                            ["Processes"] = new JArray(_processes.Select(p => ProcessJson(p.Key, p.Value))),
                        });
                    }
                case "GET browsers":
                    lock (Sync) return Reply.Json(new JArray(_browsers));
                case "POST browsers":
                    return ConfigureBrowsers(request.Body, true);
                case "PUT browsers":
                    return ConfigureBrowsers(request.Body, false);
                case "POST displayrequired":
                    return Flag(request, value => KeepAwake = value);
                case "POST sessionreconnect":
                    return Flag(request, value => SessionReconnect = value);
                case "GET displayresolution":
                    lock (Sync) return Reply.Json(new JArray(_resolutions));
                case "POST displayresolution":
                    return SetResolution(request.Body);
                case "GET dialogmatchupdater":
                    lock (Sync) return Reply.Json(DialogMatchUpdateAvailable);
                case "POST dialogmatchupdater":
                    lock (Sync)
                    {
                        // Installing the waiting update; with none waiting there is nothing to do.
                        bool updated = DialogMatchUpdateAvailable;
                        DialogMatchUpdateAvailable = false;
                        return Reply.Json(updated);
                    }
            }

            if (request.Is("DELETE", "process", out rest))
            {
                int id;
                ServiceServer process = null;
                lock (Sync)
                {
                    if (int.TryParse(rest, out id) && _processes.TryGetValue(id, out process))
                    {
                        _processes.Remove(id);
                    }
                }
                process?.Dispose();
                return Reply.Json(process != null);
            }
            return null;
        }

        private Reply Start(string shortName)
        {
            var process = new ServiceServer(shortName);
            lock (Sync)
            {
                int id = _nextProcessId++;
                _processes[id] = process;
                return Reply.Json(new JObject { ["ProcessId"] = id, ["Uri"] = process.Uri.ToString() });
            }
        }

        private static JObject ProcessJson(int id, ServiceServer process)
        {
            return new JObject { ["ShortName"] = process.Name, ["ProcessId"] = id, ["Uri"] = process.Uri.ToString() };
        }

        private static Reply ProgramUri(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return Reply.Error(HttpStatusCode.NotFound, $"No program at {path}");
            }
            return Reply.Json(new Uri(Path.GetFullPath(path)).ToString());
        }

        private Reply ConfigureBrowsers(JToken types, bool configured)
        {
            lock (Sync)
            {
                foreach (var type in (types as JArray) ?? new JArray())
                {
                    foreach (var browser in _browsers.Where(b => JToken.DeepEquals(b["Type"], type)))
                    {
                        browser["IsConfigured"] = configured;
                    }
                }
                return Reply.Json(new JArray(_browsers));
            }
        }

        private Reply Flag(Request request, Action<bool> set)
        {
            bool value;
            if (!bool.TryParse(request.Query("enableFlag"), out value))
            {
                return Reply.Error(HttpStatusCode.BadRequest, "enableFlag must be true or false");
            }
            lock (Sync) set(value);
            return Reply.Json(new JObject { ["Success"] = true });
        }

        private Reply SetResolution(JToken preference)
        {
            lock (Sync)
            {
                if (preference == null || !(bool)preference["ShouldChangeResolution"])
                {
                    return Reply.Json(new JObject { ["Success"] = true });
                }
                var wanted = preference["Resolution"];
                if (!_resolutions.Any(r => (uint)r["Width"] == (uint)wanted["Width"] && (uint)r["Height"] == (uint)wanted["Height"]))
                {
                    return Reply.Json(new JObject { ["Success"] = false, ["Message"] = $"The display does not support {wanted["Width"]}x{wanted["Height"]}." });
                }
                CurrentResolution = $"{wanted["Width"]}x{wanted["Height"]}";
                return Reply.Json(new JObject { ["Success"] = true });
            }
        }
    }
}
