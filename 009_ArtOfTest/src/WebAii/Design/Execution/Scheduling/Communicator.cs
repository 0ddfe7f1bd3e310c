/*
 * Keeps process-wide static connections to a scheduling server and a configuration service, and
 * reports whether each one can be used. InitializeAsync builds an HTTP communication layer for the
 * scheduling server and pings it. After a successful ping it marks the channel open, starts a
 * 30-second ping timer and raises Connected. A later failed ping marks the channel closed, raises
 * ServerDown and stops the timer until the next successful InitializeAsync. The configuration
 * service uses a WCF client over named pipes; ConfigInitialize opens it, and every read of
 * ConfigProxy checks it with a heartbeat. A cloud repository data bus is built from the storage
 * URI the scheduling server reports and cached until the next InitializeAsync or Dispose; since
 * all of this state is static, every caller in the process shares one connection of each kind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Windows;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Serialization;
using static ArtOfTest.Common.TraceInfo;
using ArtOfTest.WebAii.Design.Repository;
using Telerik.TestStudio.Interfaces;
using Telerik.TestStudio.Interfaces.Communication;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using Telerik.TestStudio.Services.Common.Exceptions;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Telerik.TestStudio.Shared.Storage.Local;
using System.Configuration;
using System.Threading.Tasks;
using System.Net.Http;
using System.IO;
using System.Timers;
using Job = Telerik.TestStudio.Shared.Communication.Transports.Job;


namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{




    /// <summary>
    /// Reduced form of a run result, returned by GetRunResultLight on the scheduling client;
    /// EndTime is nullable, so it can be absent while the other fields are set.
    /// </summary>
    public class RunResultLight
    {
        public Guid Id { get; set; }
        public bool Passed { get; set; }
        public string Name { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string DocID { get; set; }
        public int ExpectedTestCount { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public bool HasWarnings { get; set; }
    }

    public sealed class Communicator
    {
        #region Events

        /// <summary>
        /// Handlers can run on a thread-pool thread: System.Timers.Timer raises Elapsed there, and
        /// InitializeAsync may complete on one before calling OnConnected.
        /// </summary>
        public static event EventHandler ServerDown;
        public static event EventHandler Connected;

        #endregion

        #region Statics
        /// <summary>
        /// Written by ConfigInitialize, and the error text also by Dispose; on success the flag is
        /// true and the error empty, and on failure the flag is false and the error holds a
        /// message.
        /// </summary>
        public static bool IsConfigServiceChannelOpen { get; private set; }
        public static string ConfigServiceChannelError { get; private set; }
        /// <summary>
        /// Set true only after a successful ping in InitializeAsync; set false by a failed
        /// initialization, a failed timer ping or Dispose.
        /// </summary>
        public static bool IsSchedulingServiceChannelOpen { get; private set; }
        public static string SchedulingServiceChannelError { get; private set; }

        /// <summary>
        /// Created once by InitializeTimer and reused across reconnections; Dispose stops and
        /// releases it and sets it back to null.
        /// </summary>
        private static System.Timers.Timer timer;
        /// <summary>
        /// InitializeAsync assigns this before pinging, so it can be non-null while
        /// IsSchedulingServiceChannelOpen is false.
        /// </summary>
        private static IExecutionManagerCommunicationLayer serviceProxy = null;

        /// <summary>
        /// Composite format whose {0} is filled with the lowercased machine name by
        /// DefaultServiceUrl.
        /// </summary>
        private static string defaultURL = @"http://{0}:8009/";

        /// <summary>
        /// Last configuration client that opened and answered a heartbeat; ConfigProxy reads it
        /// directly, so ConfigurationService must have succeeded before that property is used.
        /// </summary>
        private static ConfigurationServiceClient configProxy;

        static readonly string ExecutionManagerUrlKey = "ExecutionManagerUrl";
        internal static readonly string SchedulingClientExeName = "Telerik.TestStudio.Scheduling.Client.exe";
        /// <summary>
        /// With a null bin path the combined path is just the executable name, which then resolves
        /// against the current directory.
        /// </summary>
        public static readonly string SchedulingClientExePath = Path.Combine(RegistryConstants.BinPath ?? "",
                                                                             SchedulingClientExeName);
        #endregion

        #region Properties
        public static string DefaultServiceUrl
        {
            get
            {
                if (File.Exists(SchedulingClientExePath))
                {
                    var exeConfig = ConfigurationManager.OpenExeConfiguration(SchedulingClientExePath);
                    KeyValueConfigurationElement setting = exeConfig.AppSettings.Settings[ExecutionManagerUrlKey];
                    if (setting != null)
                    {
                        return setting.Value;
                    }
                }

                return string.Format(defaultURL, Environment.MachineName.ToLower());
            }
        }

        public static IExecutionManagerCommunicationLayer SchedulingServer
        {
            get
            {
                // Starts InitializeAsync in the background without waiting, so the value returned
                // is whatever proxy exists at that moment; the first read after startup can return
                // null while the connection is still being made.
                if (serviceProxy == null && Orchestrator.Current.ActiveSettings != null)
                {
                    Task.Run(async () =>
                    {
                        await InitializeAsync(Orchestrator.Current.ActiveSettings.ScheduleServerUrl);
                    });
                }

                return serviceProxy;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the scheduling channel is closed, when the server
        /// reports no storage service, or when the request fails; a failure is only traced.
        /// </summary>
        public static async Task<Uri> GetStorageServiceUri()
        {
            if (!Communicator.IsSchedulingServiceChannelOpen)
            {
                ArtOfTest.Common.TraceInfo.Execution.WriteLine("Scheduling service is not setup; cannot get bus");
                return null;
            }

            Uri targetUri;
            try
            {
                targetUri = await SchedulingServer.GetStorageServiceUriAsync();
                if (targetUri == null)
                {
                    ArtOfTest.Common.TraceInfo.Execution.WriteLine("No storage service is available");
                    return null;
                }
            }
            catch (Exception ex)
            {
                ArtOfTest.Common.TraceInfo.Execution.WriteException(ex, "Error trying to aquire storage service uri");
                return null;
            }

            return targetUri;
        }

        // Using Singleton pattern for caching the DataBus as creating new instance can bring some visual inconveniences
        // which evolve into mysterious runtime exceptions
        private static IRepositoryDataBus _dataBus;
        /// <summary>
        /// Callers must handle null, meaning no storage URI could be obtained; nothing is cached in
        /// that case, so the next call tries again.
        /// </summary>
        public static async Task<IRepositoryDataBus> GetCloudDataBusAsync()
        {
            if (_dataBus != null)
            {
                return _dataBus;
            }

            var storageServiceUri = await Communicator.GetStorageServiceUri();

            if (storageServiceUri == null)
            {
                return null;
            }

            // The storage session is created from the URI obtained just now; because
            // InitializeAsync clears this cache, a new server gets a new bus.
            _dataBus = new
                RepositoryDataBus(
                new ProjectCloudStorageRepositoryFactory(
                    new CloudStorageCredentials(storageServiceUri).CreateStorageSession(),
                    new RepositoryResourceMapping()),
                    new FileReaderWriterSync());

            return _dataBus;
        }

        /// <summary>
        /// Reconnects to the URL in the active settings; failures are not thrown but recorded in
        /// SchedulingServiceChannelError.
        /// </summary>
        public static async Task RefreshSchedulingServerAsync()
        {
            await InitializeAsync(Orchestrator.Current.ActiveSettings.ScheduleServerUrl);
        }

        /// <summary>
        /// Each read costs a heartbeat round trip. A failed heartbeat can leave the client Faulted,
        /// and a new client is then opened to the same endpoint; if that open fails, the old client
        /// is returned.
        /// </summary>
        public static IConfigurationService ConfigProxy
        {
            get
            {
                CheckHeardBeat();
                if (configProxy.State == CommunicationState.Faulted)
                {
                    ConfigInitialize(configProxy.Endpoint.Address.ToString());
                }
                return configProxy;
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Exceptions are reported and swallowed here; callers rely only on the client's state
        /// afterwards.
        /// </summary>
        private static void CheckHeardBeat()
        {
            try
            {
                configProxy.HeartBeat();
            }
            catch (Exception e)
            {
                Error.ReportException(e, "This is expected behaviour for the channel.");
            }
        }

        /// <summary>
        /// Initailizes a Configuration channel
        /// </summary>
        /// <param name="url">the endpoint address</param>
        /// <returns>instance of Config channel</returns>
        public static IConfigurationService ConfigurationService(string url)
        {
            return ConfigInitialize(url);
        }

        /// <summary>
        /// Opens a channel for communication with Scheduling Service
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IExecutionManagerCommunicationLayer OpenChannel(string url)
        {
            // Blocks the calling thread until the attempt ends; the returned proxy can exist even
            // when the ping failed, so check IsSchedulingServiceChannelOpen.
            InitializeAsync(url).Wait();
            return serviceProxy;
        }

        /// <summary>
        /// Opens a channel fare communication with Scheduling Service asynchronously
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static async Task<IExecutionManagerCommunicationLayer> OpenChannelAsync(string url)
        {
            await InitializeAsync(url);
            return serviceProxy;
        }

        /// <summary>
        /// Stops and releases the ping timer, so InitializeTimer makes a new one on the next
        /// connection.
        /// </summary>
        internal static void Dispose()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Elapsed -= timer_Elapsed;
                timer.Dispose();
                timer = null;
            }
            // With the cached data bus and the proxy cleared, the next SchedulingServer read
            // starts a fresh connection when active settings exist.
            ConfigServiceChannelError = String.Empty;
            SchedulingServiceChannelError = String.Empty;
            _dataBus = null;
            Communicator.IsSchedulingServiceChannelOpen = false;
            serviceProxy = null;
        }

        private static async Task InitializeAsync(string url)
        {
            try
            {
                // An empty URL returns at once and leaves every existing state field as it was.
                if (string.IsNullOrEmpty(url))
                {
                    return;
                }

                // Drops the cached cloud data bus so GetCloudDataBusAsync asks the new server for
                // its storage URI.
                _dataBus = null;

                SchedulingServiceChannelError = String.Empty;
                serviceProxy = new ExecutionManagerCommunicationLayer(new Uri(url), new SerializerService(), new HttpClient(), new StatusCodeToExceptionMapper(
                    new ServiceExecutionException[] { new NoDronesRegisteredException(), new StorageNotReachableException(), new SourceControlNotReachableException() }));

                // A failing ping, like a failing construction, goes to the catch below, so the
                // open flag becomes true only once the server has answered.
                await serviceProxy.Ping();

                IsSchedulingServiceChannelOpen = true;

                // Restarting the timer also resumes pinging after an earlier failed ping had
                // stopped it.
                InitializeTimer();

                OnConnected();
            }
            catch (Exception ex)
            {
                SchedulingServiceChannelError = ex.Message;
                IsSchedulingServiceChannelOpen = false;
            }
        }

        /// <summary>
        /// Opens a separate WCF scheduling client that is kept in no static field. On true the
        /// caller owns the open proxy; on false proxy is null and error holds the reason, with an
        /// empty URL reported as "Url is empty!".
        /// </summary>
        internal static bool InitializeTemp(string url, out string error, out ISchedulingService proxy)
        {
            error = String.Empty;
            proxy = null;
            try
            {
                if (String.IsNullOrEmpty(url))
                {
                    error = "Url is empty!";
                    return false;
                }

                var uri = new EndpointAddress(url);
                var tempProxy = new SchedulingServiceClient(CreateBinding(), uri);
                tempProxy.Open();
                tempProxy.HeartBeat();
                proxy = tempProxy;
                return true;
            }
            catch (EndpointNotFoundException)
            {
                error = "Either the Scheduling Service is not running or the Url is incorrect";
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }

            return false;

        }

        /// <summary>
        /// Opens a Config channel
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private static IConfigurationService ConfigInitialize(string url)
        {
            // An empty URL returns null without touching the flag or the error; on failure the
            // previous configProxy stays assigned while IsConfigServiceChannelOpen becomes false.
            try
            {
                if (String.IsNullOrEmpty(url))
                {
                    return null;
                }

                var uri = new EndpointAddress(url);
                var tempProxyConfig = new ConfigurationServiceClient(CreateNetPipeBinding(), uri);
                tempProxyConfig.Open();
                tempProxyConfig.HeartBeat();
                IsConfigServiceChannelOpen = true;
                ConfigServiceChannelError = String.Empty;
                configProxy = tempProxyConfig;
                return tempProxyConfig;
            }
            catch (EndpointNotFoundException)
            {
                ConfigServiceChannelError = "Either the Scheduling Service is not running or the Url is incorrect";
            }
            catch (Exception ex)
            {
                ConfigServiceChannelError = ex.Message;
            }
            IsConfigServiceChannelOpen = false;
            return null;
        }

        /// <summary>
        /// Raises message size and reader quotas to their maximum values, turns off transport and
        /// message security, and sets every timeout to TimeSpan.MaxValue, so no quota or timeout
        /// limits a call.
        /// </summary>
        private static WSHttpBinding CreateBinding()
        {
            WSHttpBinding theBinding = new WSHttpBinding();
            theBinding.MaxReceivedMessageSize = 2147483647;
            theBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            theBinding.BypassProxyOnLocal = true;
            theBinding.Security.Mode = SecurityMode.None;
            theBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            theBinding.Security.Message.ClientCredentialType = MessageCredentialType.None;
            theBinding.CloseTimeout = TimeSpan.MaxValue;
            theBinding.MaxBufferPoolSize = Int64.MaxValue;
            theBinding.OpenTimeout = TimeSpan.MaxValue;
            theBinding.ReceiveTimeout = TimeSpan.MaxValue;
            theBinding.SendTimeout = TimeSpan.MaxValue;
            return theBinding;
        }

        /// <summary>
        /// Uses the same size, quota and timeout settings as CreateBinding, for the named-pipe
        /// channel of the configuration service; security stays at the binding's defaults.
        /// </summary>
        private static NetNamedPipeBinding CreateNetPipeBinding()
        {
            NetNamedPipeBinding theBinding = new NetNamedPipeBinding();
            theBinding.MaxReceivedMessageSize = 2147483647;
            theBinding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            theBinding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            theBinding.CloseTimeout = TimeSpan.MaxValue;
            theBinding.MaxBufferPoolSize = Int64.MaxValue;
            theBinding.OpenTimeout = TimeSpan.MaxValue;
            theBinding.ReceiveTimeout = TimeSpan.MaxValue;
            theBinding.SendTimeout = TimeSpan.MaxValue;
            return theBinding;
        }

        /// <summary>
        /// Runs on each timer tick; as an async void method, any exception not caught here would
        /// escape the handler, so the whole ping is wrapped.
        /// </summary>
        private async static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                await SchedulingServer.Ping();
            }
            catch (Exception ex)
            {
                ArtOfTest.Common.TraceInfo.TestStudio.WriteException(ex, "Unable to contact scheduling server!");
                IsSchedulingServiceChannelOpen = false;
                OnServerDown();
                // Pinging stops after the first failure and starts again only after a successful
                // InitializeAsync. Dispose may have released the timer while the ping ran.
                if (timer != null)
                {
                    timer.Stop();
                }
            }

        }

        /// <summary>
        /// System.Timers.Timer repeats by default, so after Start the ping fires every 30,000 ms
        /// until stopped; calling Start on a running timer has no further effect.
        /// </summary>
        private static void InitializeTimer()
        {
            if (timer == null)
            {
                timer = new System.Timers.Timer(30 * 1000);
                timer.Elapsed += timer_Elapsed;
            }
            timer.Start();
        }

        private static void OnServerDown()
        {
            // The sender is read through SchedulingServer at raise time, so it is the current
            // proxy rather than a fixed instance.
            if (ServerDown != null)
            {
                ServerDown(Communicator.SchedulingServer, new EventArgs());
            }
        }

        private static void OnConnected()
        {
            if (Connected != null)
            {
                Connected(Communicator.SchedulingServer, new EventArgs());
            }
        }

        #endregion

    }
}
