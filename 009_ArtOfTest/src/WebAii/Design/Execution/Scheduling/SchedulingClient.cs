using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    /// <summary>
    /// The local scheduling client (the Test Runner GUI, Communicator.SchedulingClientExePath), which hosts the
    /// scheduling server of local test list runs.
    /// </summary>
    internal static class SchedulingClient
    {
        /// <summary>
        /// Starts the scheduling client unless a process of it already runs; false when it is not installed or
        /// cannot be started.
        /// </summary>
        internal static Task<bool> StartIfNotRunningAsync()
        {
            return Task.Run(() =>
            {
                string processName = Path.GetFileNameWithoutExtension(Communicator.SchedulingClientExeName);
                if (Process.GetProcessesByName(processName).Any())
                {
                    return true;
                }

                if (!File.Exists(Communicator.SchedulingClientExePath))
                {
                    TraceInfo.Error.WriteLine("The scheduling client is not installed: " + Communicator.SchedulingClientExePath);
                    return false;
                }

                try
                {
                    Process.Start(new ProcessStartInfo(Communicator.SchedulingClientExePath)
                    {
                        WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(Communicator.SchedulingClientExePath))
                    });
                    return true;
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex, "Unable to start the scheduling client");
                    return false;
                }
            });
        }
    }
}
