using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop;
using Telerik.TestingFramework.Interop.Win32;

namespace ArtOfTest.Common.Extensions
{
    /// <summary>
    /// Process extensions.
    /// </summary>
    internal static class ProcessExtensions
    {
        #region Methods

        #region Get entry module path
        /// <summary>
        /// Retrieves the entry module path of any process by its ID.
        /// </summary>
        /// <param name="process">Process for which to get the entry module path.</param>
        /// <returns>The entry module path or empty string.</returns>
        public static string GetEntryModulePath(this Process process)
        {
            // Any failure below, including one from the native query, is logged and turns into an
            // empty string, so callers never see an exception from here.
            try
            {
                // A null process yields an empty string rather than an exception, matching the
                // failure result.
                if (process == null)
                    return string.Empty;

                // make sure two threads with cache thread hadles at the same time are synchronized
                lock (s_processIdToEntryModulePathMap)
                {
                    // The cache is keyed by process ID only, so a later process that reuses an ID
                    // gets the path cached for the earlier one.
                    string strPath = null;

                    // is entry module path stored in cache
                    if (s_processIdToEntryModulePathMap.TryGetValue(process.Id, out strPath))
                        return strPath;

                    // The full-image-name query is used from Vista on; older systems fall back to
                    // the PSAPI call, whose result format may differ.
                    if (Telerik.TestingFramework.Interop.Environment.IsWindowsVistaOrGreater)
                    {
                        // Vista or greater
                        strPath = KERNEL32.QueryFullProcessImageName(process.Handle, QueryFullProcessImageNameFlags.Win32Format, NativeMethods.MAX_PATH);
                    }
                    else
                    {
                        // XP and below
                        strPath = PSAPI.GetProcessImageFileName(process.Handle, NativeMethods.MAX_PATH);
                    }

                    // trim to empty the path
                    strPath = strPath.TrimToEmpty();

                    // were we able to get entry module path
                    if (!strPath.Equals(string.Empty))
                    {
                        // add entry module path to cache
                        s_processIdToEntryModulePathMap.Add(process.Id, strPath);
                        
                        // is entry module path interned
                        if (s_internedStrings.Contains(strPath))
                        {
                            // return interned entry module path string from the hash
                            strPath = s_internedStrings.Where(str => str == strPath).First();
                        }
                        else
                        {
                            // add this entry module path string to hash
                            s_internedStrings.Add(strPath);
                        }
                    }

                    // Empty paths are never cached, so a failed lookup is retried on the next call
                    // for that process.
                    return strPath;
                }
            }
            catch (Exception exception)
            {
                // NOTE:
                // GetEntryModulePath will never generate an exception if Telerik.TestStudio.DefaultCommands.Desktop assembly is properly configured
                // we are returning empty string in case unexpected problem occurs meanwhile
                TraceInfo.Error.WriteException(exception);
                // The empty string here is the same value a failed lookup returns, so callers
                // cannot tell the two apart.
                return string.Empty;
            }
        }
        #endregion

        #region Wait for exit
        /// <summary>
        /// Waits for process to exit.
        /// </summary>
        /// <param name="process">Process for which to wait for exit.</param>
        /// <param name="miliseconds">Timeout in miliseconds.</param>
        /// <param name="interval">The interval in miiliseconds to sleep.</param>
        /// <returns>true if process exited, false otherwise</returns>
        public static bool WaitForExitProcess(this Process process, int miliseconds, int interval = 100)
        {
            // A null process counts as "did not exit".
            if (process == null)
                return false;

            // The process is checked only after each sleep, so an already-exited process still
            // costs one interval; with 1000 ms and interval 100 there are at most 10 checks. A
            // zero or negative timeout returns false without checking.
            while (miliseconds > 0)
            {
                // SLEEP
                miliseconds -= interval;
                // A zero or negative interval never reduces the timeout, so the loop only ends
                // once the process exits.
                Thread.Sleep(interval);

                // HasExited throws for a Process not started or opened by this object; that
                // exception is not caught here.
                if (process.HasExited)
                    return true;
            }

            // Timing out returns false, and the process is left running.
            return false;
        }
        #endregion

        #region Get parent process
        /// <summary>
        /// Gets parent process of the process.
        /// </summary>
        /// <param name="process">Process for which to get parent process.</param>
        /// <returns>Parent process of the process.</returns>
        public static Process GetParentProcess(this Process process)
        {
            // get process info
            PROCESS_BASIC_INFORMATION processInfo = new PROCESS_BASIC_INFORMATION();

            // ignoring status so this function does not throw an exception if it fails
            // status can be checked by looking at return value
            NTDLL.NtQueryInformationProcessIgnoredStatus(process.Handle, out processInfo);

            // get process which parent process id refers to
            return Process.GetProcessById((int)processInfo.InheritedFromUniqueProcessId);
        }
        #endregion
        
        #region Get child processes
        /// <summary>
        /// Gets child processes of the process.
        /// </summary>
        /// <param name="process">Process for which to get child processes.</param>
        /// <returns>Child processes of the process.</returns>
        public static Process[] GetChildProcesses(this Process process)
        {
            // initialize child processes list
            List<Process> childProcessList = new List<Process>();

            // setup query
            string queryString = string.Format("SELECT ProcessId FROM Win32_Process WHERE ParentProcessId ='{0}'", process.Id);

            // setup the search with new query
            using (ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(queryString))
            {
                // iterate through the search results and add processes to the list
                foreach (ManagementBaseObject managementBaseObject in managementObjectSearcher.Get())
                {
                    // get process id
                    var processId = int.Parse(managementBaseObject["ProcessId"].ToString());

                    // get process by id and add it to the list
                    childProcessList.Add(Process.GetProcessById(processId));
                }
            }

            // convert to an array and return it
            return childProcessList.ToArray();
        }
        #endregion
        
        #region Is process running
        /// <summary>
        /// Checks whether the process with given Process ID is running.
        /// </summary>
        /// <param name="uiProcessId">Process ID</param>
        /// <returns>True if the process is running. False if the process is NOT running. Null if method was unable to determine whether the process is running.</returns>
        public static Boolean? IsProcessRunning(uint uiProcessId)
        {
            // return value
            Boolean? booReturnValue = null;

            // process handle that method creates. Always call KERNEL32.CloseHandle() on this handle when it is no longer needed
            HANDLE hndProcess = KERNEL32.OpenProcess(
                                            ProcessAccessRights.SYNCHRONIZE,    // dwDesiredAccess
                                            false,                              // bInheritHandle
                                            uiProcessId);                       // dwProcessId

            // handle to process is created
            if (!hndProcess.IsNullOrInvalid)
            {
                // A zero timeout polls the process handle without blocking; it becomes signaled
                // when the process ends.
                uint uiWaitEvent = KERNEL32.WaitForSingleObject(hndProcess, 0);

                // wait timed out, so the process is still running
                booReturnValue = (0x00000102 == uiWaitEvent);

                // close handle that process created
                KERNEL32.CloseHandle(hndProcess);
            }
            else if (Win32ErrorCode.ERROR_INVALID_PARAMETER == KERNEL32.GetLastError())
                booReturnValue = false;
            else
                TraceInfo.Error.WriteLine("OpenProcess({0}) failed with error code {1}.", uiProcessId, KERNEL32.GetLastError());


            // Null means OpenProcess failed for a reason other than an invalid ID, for example
            // access denied, so the state is unknown.
            return booReturnValue;
        }
        #endregion

        #region Get exit code process
        /// <summary>
        /// Retrieves the termination status of the specified process.
        /// </summary>
        /// <param name="uiProcessId">Process ID</param>
        /// <returns>If the specified process has not terminated and the function has succeeded, the status is STILL_ACTIVE (0x00000103). If the process has terminated and GetExitCodeProcess succeeded, the return value is one of the following values:
        /// The exit value specified in the ExitProcess or TerminateProcess function.
        /// The return value from the main or WinMain function of the process.
        /// The exception value for an unhandled exception that caused the process to terminate.</returns>
        public static uint? GetExitCodeProcess(uint uiProcessId)
        {
            // Null is returned when the process cannot be opened or the exit code query fails.
            uint? uiReturnValue = null;

            // process handle that method creates. Always call KERNEL32.CloseHandle() on this handle when it is no longer needed
            HANDLE hndProcess = KERNEL32.OpenProcess(
                                                    ProcessAccessRights.QUERY_INFORMATION,          // dwDesiredAccess
                                                    false,                                          // bInheritHandle
                                                    uiProcessId);                                   // dwProcessId

            // handle to process is created
            if (!hndProcess.IsNullOrInvalid)
            {
                // STILL_ACTIVE (0x103) is returned while the process runs, so a process that
                // really exits with 259 looks alive.
                uint uiCode;

                // The handle is closed on both success and failure of the query.
                if (KERNEL32.GetExitCodeProcess(hndProcess, out uiCode))
                    uiReturnValue = uiCode;

                // close handle that process created
                KERNEL32.CloseHandle(hndProcess);
            }
            else
                TraceInfo.Error.WriteLine("OpenProcess({0}) failed with error code {1}.", uiProcessId, KERNEL32.GetLastError());

            // A non-null value does not by itself mean the process has ended; compare it with
            // STILL_ACTIVE first.
            return uiReturnValue;
        }
        #endregion
        
        #region Kill child processes recirsive
        /// <summary>
        /// Kills child processes recirsively of the process.
        /// </summary>
        /// <param name="process">Process for which to kill child processes.</param>
        public static void KillChildProcessesRecursive(this Process process)
        {
            // Any failure stops the walk and is reported, so siblings after a failing child may be
            // left running.
            try
            {
                // get processes
                Process[] chidlProcesses = GetChildProcesses(process);

                // tree travel downwards first
                foreach (Process childProcess in chidlProcesses)
                {
                    // kill child processes recirsively first
                    childProcess.KillChildProcessesRecursive();

                    // kill child process
                    childProcess.Kill();
                }
            }
            catch (Exception exception)
            {
                // report the exception in case unexpected problem occurs meanwhile
                TraceInfo.Error.ReportException(exception);
            }
        }
        #endregion

        #endregion

        #region Data members

        // holds interned entry module path strings
        private static HashSet<string> s_internedStrings = new HashSet<string>();

        // maps process ID to entry module path strings
        private static Dictionary<int, string> s_processIdToEntryModulePathMap = new Dictionary<int, string>();
        #endregion
    }
}
