using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using Telerik.WebUITestStudio.Scheduling.Data;
using Tests.Shared;
using Xunit;

namespace Telerik.TestStudio.Scheduling.WindowsService.Tests
{
    /// <summary>
    /// The scheduling service as its README start command runs it: mono-service in a folder of its own (the service
    /// saves its settings into its .config), with the ports of its config moved to a free port of 127.0.0.1 and its
    /// event log written to files (Mono's local event log), under MONO_IOMAP=all (it reads a run's result files from a
    /// path it joins with a backslash). Its scheduling database is created through the
    /// configuration service, on the PostgreSQL server that SCHEDULING_DB_CONNECTION names, and dropped at the end.
    /// </summary>
    public sealed class SchedulingServiceProcess : IDisposable
    {
        private const string ExeName = "Telerik.TestStudio.Scheduling.WindowsService.exe";

        private readonly Process process;

        public SchedulingServiceProcess()
        {
            ConnectionString = SchedulingTestDatabase.NewConnectionString("scheduling_service_test_");

            Folder = Path.Combine(Path.GetTempPath(), "scheduling-service-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            string binFolder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(binFolder).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe") || f.EndsWith(".so") || f.EndsWith(".config")))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            }

            int port = FreePort();
            string configPath = Path.Combine(Folder, ExeName + ".config");
            File.WriteAllText(configPath, File.ReadAllText(configPath).Replace("127.0.0.1:8009", "127.0.0.1:" + port));
            SchedulingUrl = "http://127.0.0.1:" + port + "/TestStudio/SchedulingService";
            ConfigurationUrl = "http://127.0.0.1:" + port + "/TestStudio/ConfigurationService";
            EventLogFolder = Path.Combine(Folder, "eventlog");

            ProcessStartInfo start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + Path.Combine(Folder, "service.lock") + " -d:" + Folder + " " + ExeName)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + EventLogFolder;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            WaitForService();

            string error;
            if (!Configuration().CreateDataBase(ConnectionString, (int)DataBases.MSSQL, out error))
            {
                throw new InvalidOperationException("The service could not create its database: " + error);
            }
        }

        public string Folder { get; private set; }

        public string EventLogFolder { get; private set; }

        public string ConnectionString { get; private set; }

        public string SchedulingUrl { get; private set; }

        public string ConfigurationUrl { get; private set; }

        /// <summary>The design assembly's client of the scheduling service, over the binding of the service's config.</summary>
        public ISchedulingService Scheduling()
        {
            return new SchedulingServiceClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(SchedulingUrl));
        }

        /// <summary>The design assembly's client of the configuration service, over the binding of the service's config.</summary>
        public IConfigurationService Configuration()
        {
            return new ConfigurationServiceClient(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(ConfigurationUrl));
        }

        /// <summary>The messages the service wrote to its event log, oldest first.</summary>
        public string[] EventLogMessages()
        {
            string folder = Path.Combine(EventLogFolder, "TelerikWebUIServiceSourceLog");
            return Directory.GetFiles(folder, "*.log")
                .OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f)))
                .Select(f => File.ReadAllText(f))
                .Select(text => text.Substring(text.IndexOf("ReplacementStrings:", StringComparison.Ordinal)).Split(new[] { '\n' }, 2)[1].Trim().TrimEnd('\0'))
                .ToArray();
        }

        private void WaitForService()
        {
            DateTime deadline = DateTime.Now.AddSeconds(90);
            while (true)
            {
                try
                {
                    if (Configuration().HeartBeat())
                    {
                        return;
                    }
                }
                catch (CommunicationException)
                {
                }
                if (process.HasExited || DateTime.Now > deadline)
                {
                    throw new InvalidOperationException("The scheduling service did not start (mono-service exit: " + (process.HasExited ? process.ExitCode.ToString() : "none") + ").");
                }
                Thread.Sleep(500);
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit(10000);
            }
            process.Dispose();

            SchedulingTestDatabase.Drop(ConnectionString, true);

            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition("scheduling service")]
    public class SchedulingServiceCollection : ICollectionFixture<SchedulingServiceProcess>
    {
    }
}
