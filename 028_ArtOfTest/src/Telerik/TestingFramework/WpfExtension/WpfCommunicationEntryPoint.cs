/*
 * Entry point called inside the hooked process, and a registry of the live window connections.
 * Connect parses a "handle:pipe:pid" string, injects the assembly resolver, and creates a
 * WpfCommunication subscribed to user disconnects and window destruction. It stores the connection
 * in _comms and then connects it. Either a closed window or a user request removes the connection
 * under _syncRoot and tears it down outside the lock. Removal from the list acts as the claim, so
 * only one path disconnects a given connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using Telerik.TestingFramework.XamlExtension;

namespace Telerik.TestingFramework.WpfExtension
{
    public static class WpfCommunicationEntryPoint
    {
        /// <summary>
        /// Every access goes through _syncRoot; readers receive copies via Comms.
        /// </summary>
        static List<WpfCommunication> _comms = new List<WpfCommunication>();
        static object _syncRoot = new object();

        /// <summary>
        /// The connections made so far, each with its window (Hwnd) and that window's watcher (TechSpecific); the
        /// design WPF recorder, loaded into the same process, takes its window's watcher from here.
        /// </summary>
        internal static WpfCommunication[] Comms
        {
            // Returns a copy so callers can enumerate without holding the lock while connections
            // are added or removed.
            get { lock (_syncRoot) { return _comms.ToArray(); } }
        }

        private static void OnWindowClosed(IntPtr handle)
        {
            // Queues the disconnect to the thread pool instead of running it on the thread that
            // raised WindowDestroyed.
            ThreadPool.QueueUserWorkItem(state =>
            {
                Disconnect(handle);
            });
        }

        private static void DisconnectComm(WpfCommunication comm)
        {
            // Unsubscribes before disconnecting, so the connection can no longer call back into
            // this registry.
            comm.TechSpecific.WindowDestroyed -= OnWindowClosed;
            comm.DisconnectedByUser -= OnDisconnectedByUser;
            comm.Disconnect();
        }

        internal static void Disconnect(IntPtr handle)
        {
            try
            {
                WpfCommunication[] targets;

                // Matches are taken out of the list inside the lock; the slower teardown runs
                // after it is released.
                lock (_syncRoot)
                {
                    targets = _comms.Where(comm => comm.Hwnd == handle).ToArray();

                    foreach (var t in targets)
                    {
                        _comms.Remove(t);
                    }
                }

                foreach (var t in targets)
                {
                    DisconnectComm(t);
                }
            }
            catch (Exception e)
            {
                TraceInfo.Execution.WriteException(e, "DisconnectComms");
            }
        }

        public static int Connect(string hwndString)
        {
            try
            {
                System.Threading.Thread.CurrentThread.SetTraceInfoName("WpfCommunicationEntryPoint entry point thread");
                TraceInfo.Recording.WriteLine("The .NET Framework is now active inside the hooked process (hwndString=\"{0}\").", hwndString);

                ObjectConverter.SetWpfTechNamespace();

                // Registered before any connection is created, so this process already resolves
                // assemblies through the framework loader.
                AssemblyResolveUtils assemblyResolver = new AssemblyResolveUtils(AppDomain.CurrentDomain);
                assemblyResolver.InjectAssemblyResolver();

                // The string is split on its first two colons; for example "1234:pipeA:42" gives
                // handle 1234, pipe name "pipeA" and pid 42, and a missing colon makes Substring
                // or Parse throw.
                int hex = hwndString.IndexOf(':');
                int hex2 = hwndString.IndexOf(':', hex + 1);

                IntPtr handle = new IntPtr(int.Parse(hwndString.Substring(0, hex)));
                string pipeName = hwndString.Substring(hex + 1, hex2 - (hex + 1));
                // Everything after the second colon is parsed as the pid, so a pipe name
                // containing a colon would shift this split.
                int parentPID = int.Parse(hwndString.Substring(hex2 + 1));

                var comm = new WpfCommunication(handle, pipeName, parentPID);
                comm.DisconnectedByUser += OnDisconnectedByUser;
                comm.TechSpecific.WindowDestroyed += OnWindowClosed;

                // Added before Connect, so a window destroyed during connection setup can already
                // be found by Disconnect.
                lock (_syncRoot)
                {
                    _comms.Add(comm);
                }

                comm.Connect();
            }
            catch (Exception e)
            {
                TraceInfo.Framework.ReportException(e);
            }
            // Always 0; parse or connect failures are only reported.
            return 0;
        }

        private static void OnDisconnectedByUser(WpfCommunication comm)
        {
            lock (_syncRoot)
            {
                // Remove returning false means another path already took this connection, so it is
                // not disconnected a second time.
                if (comm == null || !_comms.Remove(comm))
                {
                    return;
                }
            }

            DisconnectComm(comm);
        }
    }
}
