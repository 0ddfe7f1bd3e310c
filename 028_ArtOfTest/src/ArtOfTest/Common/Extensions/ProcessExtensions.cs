/*
 * Helpers for inspecting and ending Windows processes, built on native calls and WMI.
 * GetEntryModulePath asks the OS for a process's image path and caches it by process id in a
 * shared dictionary under a lock. GetChildProcesses finds direct children through WMI.
 * KillChildProcessesRecursive builds on it to walk the whole tree, and KillProcessTree adds the
 * root process. The id-based helpers open their own handles, close them, and return null when the
 * answer cannot be had.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using ArtOfTest.Common.Diagnostics;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop;
using Telerik.TestingFramework.Interop.Win32;
using Environment = Telerik.TestingFramework.Interop.Environment;

namespace ArtOfTest.Common.Extensions
{
    static class ProcessExtensions
    {
        /// <summary>
        /// Keyed by process id. It is only touched inside GetEntryModulePath's lock on the
        /// dictionary itself.
        /// </summary>
        static Dictionary<int, string> s_processIdToEntryModulePathMap = new Dictionary<int, string>();

        public static string GetEntryModulePath(this Process process, bool clearIfCached = false)
        {
            try
            {
                if (process == null)
                    return string.Empty;

                lock (s_processIdToEntryModulePathMap)
                {
                    string entryModulePath = null;
                    // A cached path is returned even when clearIfCached is set. The flag only
                    // drops the entry, so the next call queries the OS again.
                    if (s_processIdToEntryModulePathMap.TryGetValue(process.Id, out entryModulePath))
                    {
                        if (clearIfCached)
                            s_processIdToEntryModulePathMap.Remove(process.Id);

                        return entryModulePath;
                    }

                    // Vista and later use QueryFullProcessImageName; older systems fall back to
                    // the PSAPI call.
                    if(Environment.IsWindowsVistaOrGreater)
                    {
                        entryModulePath = KERNEL32.QueryFullProcessImageName(process.Handle, QueryFullProcessImageNameFlags.None);
                    }
                    else
                    {
                        entryModulePath = PSAPI.GetProcessImageFileName(process.Handle);
                    }
                    
                    entryModulePath = entryModulePath.TrimToEmpty();
                    // Empty results are not cached, so a failed lookup is tried again on the next
                    // call.
                    if (entryModulePath != string.Empty)
                    {
                        s_processIdToEntryModulePathMap.Add(process.Id, entryModulePath);
                    }

                    return entryModulePath;
                }
            }
            catch (Exception exception)
            {
                // Any failure here, including opening process.Handle, is logged and turned into an
                // empty string rather than thrown.
                TraceInfo.Error.WriteException(exception);
                return string.Empty; // in Win10.0, according to windows sdk docs this might not work for elevated processes.
            }
        }

        /// <summary>
        /// Polls HasExited after each sleep instead of waiting on the handle. For example, with
        /// miliseconds 250 and interval 100 the budget goes 150, 50, -50, so up to three sleeps
        /// (300 ms) pass before false is returned.
        /// </summary>
        public static bool WaitForExitProcess(this Process process, int miliseconds, int interval = 100)
        {
            if (process == null)
                return false;

            try
            {
                while (miliseconds > 0)
                {
                    miliseconds -= interval;
                    Thread.Sleep(interval);

                    if (process.HasExited)
                        return true;
                }
            }
            catch
            {
                // An exception while polling is treated as the process being gone.
                return true;
            }

            return false;
        }

        public static Process GetParentProcess(this Process process)
        {
            PROCESS_BASIC_INFORMATION processInformation = new PROCESS_BASIC_INFORMATION();

            NTDLL.NtQueryInformationProcessIgnoredStatus(
                    process.Handle,
                    out processInformation);

            // Only InheritedFromUniqueProcessId is used. Process.GetProcessById throws if no
            // process with that id is running.
            return Process.GetProcessById((int)processInformation.InheritedFromUniqueProcessId);
        }

        public static Process[] GetChildProcesses(this Process process)
        {
            var childProcesses = new List<Process>();
            // WMI lists processes whose ParentProcessId matches, and each id is then opened as a
            // Process. Ids whose process ended in between are dropped by the catch below.
            using (var searcher = new ManagementObjectSearcher($"SELECT ProcessId FROM Win32_Process WHERE ParentProcessId ='{process.Id}'"))
            {
                foreach (var pidMO in searcher.Get())
                {
                    try
                    {
                        var childProcess = Process.GetProcessById(int.Parse(pidMO["ProcessId"].ToString()));
                        if (childProcess != null)
                        {
                            childProcesses.Add(childProcess);
                        }
                    }
                    catch(Exception)
                    {
                        // The process may be terminated already
                    }
                }
            }

            return childProcesses.ToArray();
        }

        /// <summary>
        /// Tri-state result: true while the process runs, false when it has ended or OpenProcess
        /// rejects the id as an invalid parameter, and null with a trace when OpenProcess fails any
        /// other way.
        /// </summary>
        public static bool? IsProcessRunning(uint uiProcessId)
        {
            bool? bIsProcessRunning = null;

            HANDLE processHandle = KERNEL32.OpenProcess(ProcessAccessRights.Synchronize, false, uiProcessId);
            if (!processHandle.IsNullOrInvalid)
            {
                // The timeout is set to zero to return immediately
                uint uiStatusWait = KERNEL32.WaitForSingleObject(processHandle, 0);

                KERNEL32.CloseHandle(processHandle);

                // A zero-timeout wait returns WAIT_TIMEOUT only while the process object is
                // unsignaled, meaning it is still running. Any other status counts as not running.
                bIsProcessRunning = (uiStatusWait == 258 /*WAIT_TIMEOUT*/);
            }
            else if (KERNEL32.GetLastError() == Win32ErrorCode.ERROR_INVALID_PARAMETER)
            {
                // The class of processes that don't exist has been narrowed to invalid parameters
                bIsProcessRunning = false;
            }
            else
            {
                TraceInfo.Error.WriteLine($"OpenProcess({uiProcessId}) failed with error code {KERNEL32.GetLastError()}.");
            }

            return bIsProcessRunning;
        }

        /// <summary>
        /// Returns null when the process cannot be opened or the exit-code query fails. A process
        /// that has not exited yet reports the STILL_ACTIVE value, not null.
        /// </summary>
        public static uint? GetExitCodeProcess(uint uiProcessId)
        {
            uint? uiExitCode = null;

            HANDLE processHandle = KERNEL32.OpenProcess(ProcessAccessRights.QueryInformation, false, uiProcessId);
            if (!processHandle.IsNullOrInvalid)
            {
                uint uiLocalExitCode;
                if (KERNEL32.GetExitCodeProcess(processHandle, out uiLocalExitCode))
                {
                    uiExitCode = uiLocalExitCode;
                }

                // The handle is closed whether or not the query succeeded.
                KERNEL32.CloseHandle(processHandle);
            }
            else
            {
                TraceInfo.Error.WriteLine($"OpenProcess({uiProcessId}) failed with error code {KERNEL32.GetLastError()}.");
            }

            return uiExitCode;
        }

        public static void KillChildProcessesRecursive(this Process process)
        {
            IEnumerable<Process> childProcesses;
            try
            {
                // Children are visited oldest first. Each child's own descendants are killed
                // before the child itself, so the walk reaches the bottom of the tree first.
                childProcesses = GetChildProcesses(process).OrderBy(p => p.StartTime).ToArray();
            }
            catch (Exception)
            {
                // If listing fails, including reading a child's StartTime, nothing is killed at
                // this level.
                childProcesses = Enumerable.Empty<Process>();
            }

            try
            {
                foreach (Process childProcess in childProcesses)
                {
                    KillChildProcessesRecursive(childProcess);

                    try
                    {
                        // Already-exited children are skipped. A child that ends between the check
                        // and Kill makes Kill throw, which is only traced.
                        if (!childProcess.HasExited)
                        {
                            childProcess.Kill();
                        }
                    }
                    catch(Exception exception)
                    {
                        TraceInfo.Execution.ReportException(exception, "The browser process is either already terminated or is terminating.");
                    }
                }
            }
            catch (Exception exception)
            {
                TraceInfo.Error.ReportException(exception);
            }
        }

        public static void KillProcessTree(this Process process)
        {
            try
            {
                KillChildProcessesRecursive(process);
                // Descendants are killed before the root, while their parent still exists to be
                // queried. A failing Kill is reported, not rethrown.
                process.Kill();
            }
            catch (Exception exception)
            {
                TraceInfo.Error.ReportException(exception);
            }
        }
    }
}
