/*
 * Loads and edits .NET exe configuration files for a fixed set of services, each stored as a file
 * named after the service with ".exe.config" appended, inside a subfolder of the machine-wide
 * common application data folder. ServiceConfiguration builds that path and opens the file. Five
 * static properties each call it for one service and cache the result in a static field. The two
 * upsert helpers change an already opened Configuration in memory and trace errors instead of
 * throwing them.
 */
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceProcess;

namespace ArtOfTest.WebAii.Design
{
    internal class ApplicationConfiguration
    {
        /// <summary>
        /// Relative folder under CommonApplicationData that holds every service's config file; it
        /// is combined with the service name and the extension below.
        /// </summary>
        private const string _configurationPath = @"Telerik\Configs";
        private const string _configurationExtension = ".exe.config";
        /// <summary>
        /// Base file names of the configuration files; each is passed to ServiceConfiguration, so
        /// it must match the file name before ".exe.config".
        /// </summary>
        private const string _executionManagerServiceName = "Telerik.TestStudio.ExecutionManager";
        private const string _processManagerServiceName = "Telerik.TestStudio.ProcessManager";
        private const string _storageServiceName = "CloudStorageSelfHost";
        private const string _schedulingClientName = "Telerik.TestStudio.Scheduling.Client";
        private const string _executiveDashboardExeName = "Telerik.TestStudio.ResultsServer";

        /// <summary>
        /// Caches filled on first access by the matching properties; null means the file has not
        /// been loaded yet or loading failed.
        /// </summary>
        private static Configuration _executionManagerConfiguration;
        private static Configuration _processManageConfiguration;
        private static Configuration _storageConfiguration;
        private static Configuration _schedulingClientConfiguration;
        private static Configuration _executiveDashboardConfiguration;

        internal static Configuration ServiceConfiguration(string serviceName)
        {
            Configuration config = null;
            try
            {
                // For serviceName "Foo" this gives <CommonApplicationData>\<configs
                // folder>\Foo.exe.config; the extension is added by interpolation rather than
                // Path.Combine, so no separator goes before it.
                var configPath = $@"{Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), _configurationPath), serviceName)}{_configurationExtension}";
                // ConfigurationUserLevel.None opens the mapped file itself, with no per-user
                // configuration layered on top.
                config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);
            }
            catch (Exception ex)
            {
                // Failures are only traced, so callers get null and have to check for it.
                System.Diagnostics.Trace.WriteLine($"Error retrieving configuration for {serviceName}: " + ex.Message);
            }

            return config;
        }

        internal static Configuration ExecutionManagerConfiguration
        {
            get
            {
                // A failed load leaves the field null, so the next access tries to open the file
                // again instead of caching the failure; the other four properties work the same
                // way.
                if (_executionManagerConfiguration == null)
                {
                    _executionManagerConfiguration = ServiceConfiguration(_executionManagerServiceName);
                }
                return _executionManagerConfiguration;
            }
        }

        internal static Configuration ProcessManagerConfiguration
        {
            get
            {
                if (_processManageConfiguration == null)
                {
                    _processManageConfiguration = ServiceConfiguration(_processManagerServiceName);
                }
                return _processManageConfiguration;
            }
        }

        internal static Configuration StorageConfiguration
        {
            get
            {
                if (_storageConfiguration == null)
                {
                    _storageConfiguration = ServiceConfiguration(_storageServiceName);
                }
                return _storageConfiguration;
            }
        }

        internal static Configuration SchedulingClientConfiguration
        {
            get
            {
                if (_schedulingClientConfiguration == null)
                {
                    _schedulingClientConfiguration = ServiceConfiguration(_schedulingClientName);
                }
                return _schedulingClientConfiguration;
            }
        }

        internal static Configuration ExecutiveDashboardConfiguration
        {
            get
            {
                if (_executiveDashboardConfiguration == null)
                {
                    _executiveDashboardConfiguration = ServiceConfiguration(_executiveDashboardExeName);
                }
                return _executiveDashboardConfiguration;
            }
        }

        /// <summary>
        /// Updates the value when the key exists and adds it otherwise; nothing is written to disk
        /// until the caller saves the Configuration. Any exception, including one from a null
        /// configuration, is traced and swallowed.
        /// </summary>
        internal static void UpsertAppSetting(Configuration configuration, string key, string value)
        {
            try
            {
                KeyValueConfigurationCollection settings = configuration.AppSettings.Settings;
                if (settings.AllKeys.Contains(key))
                {
                    settings[key].Value = value;
                }
                else
                {
                    settings.Add(key, value);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error upserting app setting: " + ex.Message);
            }
        }

        internal static void UpsertConnectionStringsSetting(Configuration configuration, string key, string value)
        {
            try
            {
                var settings = configuration.ConnectionStrings.ConnectionStrings;
                var found = false;
                // Looks for an existing entry by an exact, case-sensitive comparison on Name.
                for (var index = 0; index < settings.Count; index++)
                {
                    if (settings[index].Name.Equals(key))
                    {
                        found = true;
                        break;
                    }
                }

                if (found)
                {
                    // The name-based indexer picks the entry found above and replaces its
                    // connection string.
                    settings[key].ConnectionString = value;
                }
                else
                {
                    // A new key is appended as a fresh ConnectionStringSettings that has only a
                    // name and a connection string.
                    settings.Add(new ConnectionStringSettings(key, value));
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Error upserting app setting: " + ex.Message);
            }
        }
    }
}
