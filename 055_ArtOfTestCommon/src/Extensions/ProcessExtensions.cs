using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Threading;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop;
using Telerik.TestingFramework.Interop.Win32;
namespace ArtOfTest.Common.Extensions
{
    internal static class ProcessExtensions
    {
        public static string GetEntryModulePath(this Process process, bool clearIfCached = false)
        {
            try
            {
                if (process == null) return string.Empty;
                lock (s_processIdToEntryModulePathMap)
                {
                    string entryModulePath = null;
                    if (s_processIdToEntryModulePathMap.TryGetValue(process.Id, out entryModulePath))
                    {
                        if (clearIfCached)
                        {
                            s_processIdToEntryModulePathMap.Remove(process.Id); //// must not cache since the process-id might get reused... (TFS#87145)
                        }
                        return entryModulePath;
                    }
                    if (Telerik.TestingFramework.Interop.Environment.IsWindowsVistaOrGreater)
                    {
                        entryModulePath = KERNEL32.QueryFullProcessImageName((Telerik.TestingFramework.Interop.Win32.HANDLE)process.Handle, default(QueryFullProcessImageNameFlags), 260 /* TestingFramework.WinForm.Interop.Win32.WIN32_CONSTANTS.MAX_WIN32_PATH */);
                    }
                    else
                    {
                        entryModulePath = PSAPI.GetProcessImageFileName((Telerik.TestingFramework.Interop.Win32.HANDLE)process.Handle, 260 /* TestingFramework.WinForm.Interop.Win32.WIN32_CONSTANTS.MAX_WIN32_PATH */);
                    }
                    entryModulePath = entryModulePath.TrimToEmpty();
                    if (entryModulePath != string.Empty)
                    {
                        s_processIdToEntryModulePathMap.Add(process.Id, entryModulePath);
                    }
                    return entryModulePath;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.WriteException(ex);
                return string.Empty;
            }
        }

        private static Dictionary<int, string> s_processIdToEntryModulePathMap = new Dictionary<int, string>();

        public static bool WaitForExitProcess(this Process process, int miliseconds, int interval = 100)
        {
            if (process == null)
            {
                return false;
            }
            try
            {
                while (miliseconds > 0)
                {
                    miliseconds -= interval;
                    Thread.Sleep(interval);
                    if (process.HasExited)
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return true;
            }
            return false;
        }

        public static Process GetParentProcess(this Process process)
        {
            var pbi = new PROCESS_BASIC_INFORMATION();
            NTDLL.NtQueryInformationProcessIgnoredStatus((Telerik.TestingFramework.Interop.Win32.HANDLE)process.Handle, out pbi);
            return Process.GetProcessById((int)pbi.InheritedFromUniqueProcessId);
        }

        public static Process[] GetChildProcesses(this Process process)
        {
            List<Process> processList = new List<Process>();
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher(String.Format("SELECT ProcessId FROM Win32_Process WHERE ParentProcessId ='{0}'", process.Id)))
            {
                foreach (ManagementObject mo in mos.Get())
                {
                    try
                    {
                        Process child = Process.GetProcessById(Int32.Parse(mo["ProcessId"].ToString()));
                        if (child != null)
                        {
                            processList.Add(child);
                        }
                    }
                    catch (Exception)
                    {
                        //suppress exception
                    }
                }
            }
            return processList.ToArray();
        }

        // ProcessID is an unsigned 32 bit integer :
        // https://msdn.microsoft.com/en-us/library/windows/desktop/ms684269(v=vs.85).aspx
        public static bool? IsProcessRunning(UInt32 uiProcessId)
        {
            bool? bRunning = null;
            HANDLE hhandle = KERNEL32.OpenProcess(ProcessAccessRights.SYNCHRONIZE, false, uiProcessId);
            if ((!hhandle.IsNullOrInvalid))
            {
                // The state of the specified object (process) is signaled when the process terminates.
                // Nonsignaled means running. We can the process handle with WaitForSingleObject
                UInt32 wResult = KERNEL32.WaitForSingleObject(hhandle, 0);
                KERNEL32.CloseHandle(hhandle);

                bRunning = (wResult == (uint)Win32ErrorCode.WAIT_TIMEOUT);
            }
            else
            {
                if (KERNEL32.GetLastError() == Win32ErrorCode.ERROR_INVALID_PARAMETER) // already terminated
                {
                    bRunning = false;
                }
                else
                {
#if !SILVERLIGHT
                    TraceInfo.Error.WriteLine(String.Format("OpenProcess({0}) failed with error code {1}.", uiProcessId, KERNEL32.GetLastError()));
#endif // SILVERLIGHT
                }
            }
            return bRunning;
        }

        public static uint? GetExitCodeProcess(UInt32 uiProcessId)
        {
            uint? exitCode = null;

            HANDLE hhandle = KERNEL32.OpenProcess(ProcessAccessRights.PROCESS_QUERY_INFORMATION, false, uiProcessId);
            if ((!hhandle.IsNullOrInvalid))
            {
                uint actualExitCode;
                if (KERNEL32.GetExitCodeProcess(hhandle, out actualExitCode))
                {
                    exitCode = actualExitCode;
                }
                KERNEL32.CloseHandle(hhandle);
            }
            else
            {
#if !SILVERLIGHT
                TraceInfo.Error.WriteLine(String.Format("OpenProcess({0}) failed with error code {1}.", uiProcessId, KERNEL32.GetLastError()));
#endif // SILVERLIGHT
            }
            return exitCode;
        }

        public static void KillChildProcessesRecursive(this Process process)
        {
            IEnumerable<Process> childProcesses;
            try
            {
                childProcesses = GetChildProcesses(process).OrderBy(p => p.StartTime).ToArray();
            }
            catch (Exception)
            {
                childProcesses = Enumerable.Empty<Process>();
            }
            try
            {
                foreach (Process childProcess in childProcesses)
                {
                    KillChildProcessesRecursive(childProcess);
                    try
                    {
                        if (!childProcess.HasExited)
                        {
                            childProcess.Kill();
                        }
                    }
                    catch (Exception exception)
                    {
                        TraceInfo.Execution.ReportException(exception, "The browser process is either already terminated or is terminating.");
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }

        public static void KillProcessTree(this Process process)
        {
            try
            {
                KillChildProcessesRecursive(process);
                process.Kill();
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }
        }
    }
}
