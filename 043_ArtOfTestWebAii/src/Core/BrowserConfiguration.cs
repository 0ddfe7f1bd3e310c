using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Script.Serialization;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.BrowserSpecialized;

namespace ArtOfTest.WebAii.Core
{
    internal class BrowserConfiguration
    {
        #region Constants

        /// <summary>
        /// Shutdown waits at most 10 polls of 200 ms, so about 2 seconds per process before moving
        /// on.
        /// </summary>
        private const int PROCESS_SHUTDOWN_TIMEOUT = 200;
        private const int MAX_SHUTDOWN_RETRY_COUNT = 10;

        /// <summary>
        /// Main-window close waits at most 10 polls of 30 ms, so about 300 ms per process before
        /// moving on.
        /// </summary>
        private const int PROCESS_MAINWINDOW_CLOSE_TIMEOUT = 30;
        private const int MAX_MAINWINDOW_CLOSE_COUNT = 10;

        #endregion

        #region Internal

        /// <summary>
        /// Throws when any process with this name is still alive; callers use it as the final check
        /// after shutdown.
        /// </summary>
        internal static void VerifyAllProcessesAreClosed(string processName)
        {
            if (AreThereRunningProcessInstances(processName))
            {
                throw new BrowserConfigurationException("All running browser instances must be closed.");
            }
        }

        internal static bool AreThereRunningProcessInstances(string processName)
        {
            var processes = Process.GetProcessesByName(processName);
            return processes.Any(prc => !prc.HasExited);
        }

        /// <summary>
        /// Kills child processes first, then the process itself, and waits for each one in turn.
        /// </summary>
        internal static void ShutdownProcesses(string processName)
        {
            // Get all process by name.
            foreach (var p in GetRunningProcessesByName(processName))
            {
                try
                {
                    // Children go first so that none are left behind once their parent has exited.
                    p.KillChildProcessesRecursive();

                    if (!p.HasExited)
                    {
                        p.Kill();
                    }
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // do nothing
                }
                catch (InvalidOperationException)
                {
                    // do nothing
                }

                // Wait for process to terminate.
                for (int i = 0; !p.HasExited && i < MAX_SHUTDOWN_RETRY_COUNT; i++)
                {
                    Thread.Sleep(PROCESS_SHUTDOWN_TIMEOUT);
                }
            }
        }

        /// <summary>
        /// Asks each process to close politely; a process without a main window is not closed by
        /// this call.
        /// </summary>
        internal static void CloseProcessesMainWindows(string processName)
        {
            // Get all process by name.
            foreach (var p in GetRunningProcessesByName(processName))
            {
                try
                {
                    p.CloseMainWindow();
                }
                catch (InvalidOperationException)
                {
                    // do nothing - the process was closed by itself after the processes were enumerated
                }


                // Wait for process to terminate.
                for (int i = 0; !p.HasExited && i < MAX_MAINWINDOW_CLOSE_COUNT; i++)
                {
                    Thread.Sleep(PROCESS_MAINWINDOW_CLOSE_TIMEOUT);
                }
            }
        }

        /// <summary>
        /// Kills the running instances of the process.
        /// </summary>
        internal static void EndRunningProcesses(string processName)
        {
            // Close the main windows
            CloseProcessesMainWindows(processName);

            // Kill remaining processes.
            if (AreThereRunningProcessInstances(processName))
            {
                // A second pass catches processes that started, for example as children, while the
                // first pass was running.
                ShutdownProcesses(processName);
            }

            if (AreThereRunningProcessInstances(processName))
            {
                ShutdownProcesses(processName);
            }

            // Make sure all processes are closed, otherwise, throw exception.
            VerifyAllProcessesAreClosed(processName);
        }

        /// <summary>
        /// Returns null instead of throwing when the folder cannot be found or created, so callers
        /// can fall back to another location.
        /// </summary>
        internal static string GetBrowsersSettingsJsonFilename(string settingsFileName)
        {
            try
            {
                string folderToReturn = BaseCofig.GetArtOfTestFolder();
                if (!Directory.Exists(folderToReturn))
                {
                    Directory.CreateDirectory(folderToReturn);
                }
                return Path.Combine(folderToReturn, settingsFileName);
            }
            catch (Exception)
            {
                // call of this method was changed to fall back to previous location of IE and FF properties 
                // without extra try catch
                return null;
            }
        }

        /// <summary>
        /// Returns a typed list for Internet Explorer and Safari, and an untyped object graph for
        /// every other browser; callers must cast to match.
        /// </summary>
        internal static object GetDeserializedJsonObject(string settingsPath, BrowserType browserType)
        {
            var jss = new JavaScriptSerializer();
            string input = File.ReadAllText(settingsPath);
            if (browserType == BrowserType.InternetExplorer)
            {
                return jss.Deserialize<List<MicrosoftBrowsersProperties>>(input);
            }
            if (browserType == BrowserType.Safari)
            {
                return jss.Deserialize<List<SafariProperties>>(input);
            }
            //FF, Edge and Chrome settings are converted to dictionary to 
            //handle all modifications done by the users/ team
            return jss.DeserializeObject(input);
        }

        /// <summary>
        /// If the key exists but does not hold a dictionary, this returns null instead of replacing
        /// the value.
        /// </summary>
        internal static Dictionary<string, object> GetOrCreateChildNode(Dictionary<string, object> root, string key)
        {
            Dictionary<string, object> node;

            if (root.ContainsKey(key))
            {
                node = root[key] as Dictionary<string, object>;
            }
            else
            {
                node = new Dictionary<string, object>();
                root[key] = node;
            }

            return node;
        }

        internal static void SetValueOrRemoveKey(Dictionary<string, object> calibratedSettings, Dictionary<string, object> savedSettings, string key)
        {
            // only add if there is a value in the saved - otherwise, we don't need to add the preference
            //as in the non-extension mode, the browser stores relative configuration
            if (savedSettings.ContainsKey(key))
            {
                calibratedSettings[key] = savedSettings[key];
            }
            else
            {
                // actually an old value could already exist that should be deleted
                calibratedSettings.Remove(key);
            }
        }

        /// <summary>
        /// Dictionary values are copied one level deep so that later edits to root do not change
        /// the saved copy; Add throws if the key is already saved.
        /// </summary>
        internal static void SaveSetting(Dictionary<string, object> root, string key, Dictionary<string, object> savedSettings)
        {
            if (root.ContainsKey(key))
            {
                savedSettings.Add(key, (root[key] is Dictionary<string, object>) ? new Dictionary<string, object>(root[key] as Dictionary<string, object>) : root[key]);
            }
        }

        /// <summary>
        /// Processes that have exited are skipped. Any failure, such as StartTime access being
        /// denied, returns an empty sequence instead of a partial one.
        /// </summary>
        internal static IEnumerable<Process> GetRunningProcessesByName(string processName)
        {
            try
            {
                // order the proccesses by start time, so that when we get the 
                // first process it's the parent
                return
                    Process.GetProcessesByName(processName)
                                              .Where(p => !p.HasExited)
                                              .OrderBy(p => p.StartTime)
                                              .ToArray();
            }
            catch (Exception)
            {
                return Enumerable.Empty<Process>();
            }
        }


        #endregion
    }

    /// <summary>
    /// Exception that is thrown whe the browser configuration is wrong
    /// </summary>
    public class BrowserConfigurationException : Exception
    {
        public BrowserConfigurationException(string message) : base(message)
        {
        }
    }
}
