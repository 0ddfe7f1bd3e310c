// Core.Utils.SetHost ("Enabling Host-Side Logging") is declared in no file of the first commit: written from its callers,
// the remote recorders, which call it once their host connection is open. It stands in the namespace the call names
// (ArtOfTest.WebAii.Core) but in this assembly, the only one that knows both the framework's trace and the host contract.
using System.Diagnostics;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Core
{
    internal static class Utils
    {
        private static HostTraceListener s_listener;

        /// <summary>
        /// From now on the trace written in this process (TraceInfo's categories write to System.Diagnostics.Trace)
        /// also goes to the host's log, as Trace entries of the recording surface; a later call moves it to the new host.
        /// </summary>
        internal static void SetHost(IRecorderHost host)
        {
            if (s_listener == null)
            {
                s_listener = new HostTraceListener();
                Trace.Listeners.Add(s_listener);
            }
            s_listener.Host = host;
        }

        private class HostTraceListener : TraceListener
        {
            internal IRecorderHost Host;

            public override void Write(string message)
            {
                WriteLine(message);
            }

            public override void WriteLine(string message)
            {
                IRecorderHost host = Host;
                if (host != null)
                {
                    host.Log(new LogEntry(LogEntryType.Trace, ComponentType.RecordingSurface, message));
                }
            }
        }
    }
}
