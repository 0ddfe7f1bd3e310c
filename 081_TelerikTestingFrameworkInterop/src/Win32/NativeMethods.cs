using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace Telerik.TestingFramework.Interop.Win32
{
    [Flags]
    public enum ACCESS_MASK : uint
    {
        DELETE = 0x00010000,
        READ_CONTROL = 0x00020000,
        WRITE_DAC = 0x00040000,
        WRITE_OWNER = 0x00080000,
        SYNCHRONIZE = 0x00100000,
    }

    /// <summary>Process access rights (PROCESS_*); the other spellings are those its callers use.</summary>
    [Flags]
    public enum ProcessAccessRights : uint
    {
        PROCESS_TERMINATE = 0x0001,
        PROCESS_VM_READ = 0x0010,
        PROCESS_QUERY_INFORMATION = 0x0400,
        QUERY_INFORMATION = PROCESS_QUERY_INFORMATION,
        QueryInformation = PROCESS_QUERY_INFORMATION,
        PROCESS_QUERY_LIMITED_INFORMATION = 0x1000,
        SYNCHRONIZE = 0x00100000,
        Synchronize = SYNCHRONIZE,
    }

    /// <summary>Registry key access rights (REGSAM): the KEY_* rights and the generic rights that map onto them.</summary>
    [Flags]
    public enum REGSAM : uint
    {
        KEY_QUERY_VALUE = 0x0001,
        KEY_SET_VALUE = 0x0002,
        KEY_CREATE_SUB_KEY = 0x0004,
        KEY_ENUMERATE_SUB_KEYS = 0x0008,
        KEY_NOTIFY = 0x0010,
        KEY_WOW64_64KEY = 0x0100,
        KEY_WOW64_32KEY = 0x0200,
        KEY_READ = 0x00020019,
        KEY_WRITE = 0x00020006,
        KEY_ALL_ACCESS = 0x000F003F,
        GENERIC_ALL = 0x10000000,
        GENERIC_WRITE = 0x40000000,
        GENERIC_READ = 0x80000000,
    }

    [Flags]
    public enum DuplicateHandleOptions : uint
    {
        DUPLICATE_CLOSE_SOURCE = 0x1,
        DUPLICATE_SAME_ACCESS = 0x2,
    }

    /// <summary>
    /// kernel32.dll. Where the callers want a value rather than a buffer, a wrapper of the same
    /// name sizes the buffer and returns the value; it returns null (or false) on failure and leaves
    /// the error for GetLastError.
    /// </summary>
    public static class KERNEL32
    {
        /// <summary>The last error set by a declaration of this assembly (SetLastError = true).</summary>
        public static Win32ErrorCode GetLastError()
        {
            return (Win32ErrorCode)Marshal.GetLastWin32Error();
        }

        [DllImport(Constants.ModuleNames.KERNEL32)]
        public static extern HANDLE GetCurrentProcess();

        [DllImport(Constants.ModuleNames.KERNEL32)]
        public static extern uint GetCurrentProcessId();

        [DllImport(Constants.ModuleNames.KERNEL32)]
        public static extern uint GetCurrentThreadId();

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        public static extern HANDLE OpenProcess(ProcessAccessRights dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, uint dwProcessId);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseHandle(HANDLE hObject);

        /// <summary>WAIT_OBJECT_0 (0), WAIT_TIMEOUT (258) or WAIT_FAILED (0xFFFFFFFF).</summary>
        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        public static extern uint WaitForSingleObject(HANDLE hHandle, uint dwMilliseconds);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetExitCodeProcess(HANDLE hProcess, out uint lpExitCode);

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetModuleHandleW")]
        public static extern HINSTANCE GetModuleHandle(string lpModuleName);

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetModuleFileNameW")]
        private static extern uint GetModuleFileName(HINSTANCE hModule, StringBuilder lpFilename, uint nSize);

        /// <summary>The full path of the module's file (NULL: the process's executable); null on failure.</summary>
        public static string GetModuleFileName(HINSTANCE hModule, int cchBuffer)
        {
            var buffer = new StringBuilder(cchBuffer);
            uint cch = GetModuleFileName(hModule, buffer, (uint)cchBuffer);
            return (cch == 0 || cch >= cchBuffer) ? null : buffer.ToString();
        }

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "K32GetModuleFileNameExW")]
        private static extern uint GetModuleFileNameEx(HANDLE hProcess, HINSTANCE hModule, StringBuilder lpFilename, uint nSize);

        /// <summary>The full path of a module of another process (NULL: its executable); null on failure.</summary>
        public static string GetModuleFileNameEx(HANDLE hProcess, HINSTANCE hModule, int cchBuffer)
        {
            var buffer = new StringBuilder(cchBuffer);
            uint cch = GetModuleFileNameEx(hProcess, hModule, buffer, (uint)cchBuffer);
            return (cch == 0 || cch >= cchBuffer) ? null : buffer.ToString();
        }

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "QueryFullProcessImageNameW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool QueryFullProcessImageName(HANDLE hProcess, QueryFullProcessImageNameFlags dwFlags, StringBuilder lpExeName, ref uint lpdwSize);

        /// <summary>The image path of the process; null on failure.</summary>
        public static string QueryFullProcessImageName(HANDLE hProcess, QueryFullProcessImageNameFlags dwFlags, int cchBuffer = 260)
        {
            var buffer = new StringBuilder(cchBuffer);
            uint cch = (uint)cchBuffer;
            return QueryFullProcessImageName(hProcess, dwFlags, buffer, ref cch) ? buffer.ToString() : null;
        }

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWow64Process(HANDLE hProcess, [MarshalAs(UnmanagedType.Bool)] out bool Wow64Process);

        [DllImport(Constants.ModuleNames.KERNEL32)]
        public static extern void GetSystemInfo(out SYSTEM_INFO lpSystemInfo);

        [DllImport(Constants.ModuleNames.KERNEL32)]
        public static extern void GetNativeSystemInfo(out SYSTEM_INFO lpSystemInfo);

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetVersionEx(ref OSVERSIONINFOEX lpVersionInfo);

        /// <summary>Pointer to the process's command line (owned by the process, not to be freed).</summary>
        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, EntryPoint = "GetCommandLineW")]
        public static extern UINT_PTR GetCommandLine();

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetComputerNameExW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, StringBuilder lpBuffer, ref uint lpnSize);

        /// <summary>The computer name in the given form, or null on failure.</summary>
        public static string GetComputerNameEx(COMPUTER_NAME_FORMAT NameType)
        {
            uint nSize = 0;
            // The first call reports the needed size (with the terminator) and fails with ERROR_MORE_DATA.
            GetComputerNameEx(NameType, null, ref nSize);
            var buffer = new StringBuilder((int)nSize + 1);
            nSize = (uint)buffer.Capacity;
            return GetComputerNameEx(NameType, buffer, ref nSize) ? buffer.ToString() : null;
        }

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "SetComputerNameExW")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetComputerNameEx(COMPUTER_NAME_FORMAT NameType, string lpBuffer);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true, EntryPoint = "QueryPerformanceCounter")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        public static long QueryPerformanceCounter()
        {
            long value;
            if (!QueryPerformanceCounter(out value)) throw new Win32Exception();
            return value;
        }

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true, EntryPoint = "QueryPerformanceFrequency")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        public static long QueryPerformanceFrequency()
        {
            long value;
            if (!QueryPerformanceFrequency(out value)) throw new Win32Exception();
            return value;
        }

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetSystemRegistryQuota(out uint pdwQuotaAllowed, out uint pdwQuotaUsed);

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetTempPathW")]
        private static extern uint GetTempPath(uint nBufferLength, StringBuilder lpBuffer);

        /// <summary>The temp folder, read into a buffer of cchBuffer characters; null on failure.</summary>
        public static string GetTempPath(int cchBuffer)
        {
            var buffer = new StringBuilder(cchBuffer);
            uint cch = GetTempPath((uint)cchBuffer, buffer);
            return (cch == 0 || cch > cchBuffer) ? null : buffer.ToString();
        }

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetWindowsDirectoryW")]
        private static extern uint GetWindowsDirectory(StringBuilder lpBuffer, uint uSize);

        public static string GetWindowsDirectory(int cchBuffer)
        {
            var buffer = new StringBuilder(cchBuffer);
            uint cch = GetWindowsDirectory(buffer, (uint)cchBuffer);
            return (cch == 0 || cch > cchBuffer) ? null : buffer.ToString();
        }

        [DllImport(Constants.ModuleNames.KERNEL32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetShortPathNameW")]
        private static extern uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, uint cchBuffer);

        /// <summary>The 8.3 form of the path; null on failure (the error stays for GetLastError).</summary>
        public static string GetShortPathName(string strLongPath, int cchBuffer)
        {
            var buffer = new StringBuilder(cchBuffer);
            uint cch = GetShortPathName(strLongPath, buffer, (uint)cchBuffer);
            return (cch == 0 || cch > cchBuffer) ? null : buffer.ToString();
        }

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetSystemTimes(out FILETIME lpIdleTime, out FILETIME lpKernelTime, out FILETIME lpUserTime);

        [DllImport(Constants.ModuleNames.KERNEL32, EntryPoint = "GetSystemTime")]
        private static extern void GetSystemTimeNative(out SYSTEMTIME lpSystemTime);

        /// <summary>GetSystemTime cannot fail; this form returns true so it can be chained with calls that can.</summary>
        public static bool GetSystemTime(out SYSTEMTIME lpSystemTime)
        {
            GetSystemTimeNative(out lpSystemTime);
            return true;
        }

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetSystemTime([In] ref SYSTEMTIME lpSystemTime);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SystemTimeToFileTime([In] ref SYSTEMTIME lpSystemTime, out FILETIME lpFileTime);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FileTimeToSystemTime([In] ref FILETIME lpFileTime, out SYSTEMTIME lpSystemTime);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DuplicateHandle(HANDLE hSourceProcessHandle, HANDLE hSourceHandle, HANDLE hTargetProcessHandle, out HANDLE lpTargetHandle,
            uint dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)] bool bInheritHandle, DuplicateHandleOptions dwOptions);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true)]
        public static extern HANDLE GetProcessHeap();

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true, EntryPoint = "HeapAlloc")]
        public static extern UINT_PTR HeapAlloc(HANDLE hHeap, HeapFlags dwFlags, UINT_PTR dwBytes);

        [DllImport(Constants.ModuleNames.KERNEL32, SetLastError = true, EntryPoint = "HeapFree")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool HeapFree(HANDLE hHeap, HeapFlags dwFlags, UINT_PTR lpMem);

        /// <summary>Allocates cb bytes on the process heap; zero on failure.</summary>
        public static UINT_PTR HeapAlloc(UINT_PTR cb)
        {
            return HeapAlloc(GetProcessHeap(), 0, cb);
        }

        /// <summary>Frees a block that HeapAlloc(cb) returned.</summary>
        public static bool HeapFree(UINT_PTR pv)
        {
            return HeapFree(GetProcessHeap(), 0, pv);
        }
    }

    /// <summary>user32.dll.</summary>
    public static class USER32
    {
        [DllImport(Constants.ModuleNames.USER32)]
        public static extern HWND GetActiveWindow();

        [DllImport(Constants.ModuleNames.USER32, CharSet = CharSet.Unicode, EntryPoint = "SendMessageW")]
        public static extern INT_PTR SendMessage(HWND hWnd, WindowMessageId Msg, UINT_PTR wParam, INT_PTR lParam);

        [DllImport(Constants.ModuleNames.USER32)]
        public static extern HMONITOR MonitorFromPoint(POINTL pt, DefaultMonitorCode dwFlags);

        [DllImport(Constants.ModuleNames.USER32)]
        public static extern HMONITOR MonitorFromWindow(HWND hwnd, DefaultMonitorCode dwFlags);

        [DllImport(Constants.ModuleNames.USER32)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsProcessDPIAware();

        [DllImport(Constants.ModuleNames.USER32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "RegisterWindowMessageW")]
        public static extern WindowMessageId RegisterWindowMessage(string lpString);

        [DllImport(Constants.ModuleNames.USER32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetClipboardFormatNameW")]
        private static extern int GetClipboardFormatName(uint format, StringBuilder lpszFormatName, int cchMaxCount);

        /// <summary>The registered name of a clipboard format or window message; null when it has none.</summary>
        public static string GetClipboardFormatName(uint format, int cchMaxCount)
        {
            var buffer = new StringBuilder(cchMaxCount);
            return GetClipboardFormatName(format, buffer, cchMaxCount) > 0 ? buffer.ToString() : null;
        }
    }

    /// <summary>gdi32.dll.</summary>
    public static class GDI32
    {
        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
    }

    /// <summary>advapi32.dll (service control manager).</summary>
    public static class ADVAPI32
    {
        [DllImport(Constants.ModuleNames.ADVAPI32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "OpenSCManagerW")]
        public static extern SC_HANDLE OpenSCManager(string lpMachineName, string lpDatabaseName, ServiceManagerAccessRights dwDesiredAccess);

        [DllImport(Constants.ModuleNames.ADVAPI32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "OpenServiceW")]
        public static extern SC_HANDLE OpenService(SC_HANDLE hSCManager, string lpServiceName, ServiceAccessRights dwDesiredAccess);

        [DllImport(Constants.ModuleNames.ADVAPI32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteService(SC_HANDLE hService);

        [DllImport(Constants.ModuleNames.ADVAPI32, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "ChangeServiceConfig2W")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ChangeServiceConfig2(SC_HANDLE hService, ServiceConfigInfoLevel dwInfoLevel, ref SERVICE_DESCRIPTION lpInfo);

        [DllImport(Constants.ModuleNames.ADVAPI32, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool CloseServiceHandle(IntPtr hSCObject);

        [DllImport(Constants.ModuleNames.ADVAPI32, CharSet = CharSet.Unicode, EntryPoint = "RegOpenKeyExW")]
        public static extern Win32ErrorCode RegOpenKeyEx(HKEY hKey, string lpSubKey, uint ulOptions, REGSAM samDesired, out HKEY phkResult);

        [DllImport(Constants.ModuleNames.ADVAPI32, CharSet = CharSet.Unicode, EntryPoint = "RegCreateKeyExW")]
        public static extern Win32ErrorCode RegCreateKeyEx(HKEY hKey, string lpSubKey, uint Reserved, string lpClass, RegistryOption dwOptions, REGSAM samDesired,
            ref SECURITY_ATTRIBUTES lpSecurityAttributes, out HKEY phkResult, out RegistryCreationDisposition lpdwDisposition);

        /// <summary>With lpData null, only the type and the size in bytes (lpcbData) are reported.</summary>
        [DllImport(Constants.ModuleNames.ADVAPI32, CharSet = CharSet.Unicode, EntryPoint = "RegQueryValueExW")]
        public static extern Win32ErrorCode RegQueryValueEx(HKEY hKey, string lpValueName, UINT_PTR lpReserved, out RegistryValueType lpType, byte[] lpData, ref uint lpcbData);

        [DllImport(Constants.ModuleNames.ADVAPI32, CharSet = CharSet.Unicode, EntryPoint = "RegSetValueExW")]
        public static extern Win32ErrorCode RegSetValueEx(HKEY hKey, string lpValueName, uint Reserved, RegistryValueType dwType, byte[] lpData, uint cbData);

        [DllImport(Constants.ModuleNames.ADVAPI32)]
        public static extern Win32ErrorCode RegNotifyChangeKeyValue(HKEY hKey, [MarshalAs(UnmanagedType.Bool)] bool bWatchSubtree, RegistryNotifyChangeFlags dwNotifyFilter,
            HANDLE hEvent, [MarshalAs(UnmanagedType.Bool)] bool fAsynchronous);
    }

    /// <summary>psapi.dll.</summary>
    public static class PSAPI
    {
        [DllImport(Constants.ModuleNames.PSAPI, CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "GetProcessImageFileNameW")]
        private static extern uint GetProcessImageFileName(HANDLE hProcess, StringBuilder lpImageFileName, uint nSize);

        /// <summary>The image path of the process in device form (\Device\...); null on failure.</summary>
        public static string GetProcessImageFileName(HANDLE hProcess, int cchBuffer = 260)
        {
            var buffer = new StringBuilder(cchBuffer);
            return GetProcessImageFileName(hProcess, buffer, (uint)cchBuffer) > 0 ? buffer.ToString() : null;
        }
    }

    /// <summary>msvcrt.dll.</summary>
    public static class MSVCRT
    {
        [DllImport(Constants.ModuleNames.MSVCRT, CallingConvention = CallingConvention.Cdecl)]
        public static extern UINT_PTR memcpy(UINT_PTR dest, UINT_PTR src, UINT_PTR count);
    }

    /// <summary>
    /// pdh.dll (performance data helper), wide-character entry points. The wrappers that return
    /// strings size their buffers with a first call (PDH_MORE_DATA) and throw on any other failure.
    /// </summary>
    public static class PDH
    {
        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhOpenQueryW")]
        public static extern PDH_STATUS PdhOpenQuery(string szDataSource, UINT_PTR dwUserData, out PDH_HQUERY phQuery);

        [DllImport(Constants.ModuleNames.PDH)]
        public static extern PDH_STATUS PdhCloseQuery(PDH_HQUERY hQuery);

        [DllImport(Constants.ModuleNames.PDH)]
        public static extern PDH_STATUS PdhCollectQueryData(PDH_HQUERY hQuery);

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhAddCounterW")]
        public static extern PDH_STATUS PdhAddCounter(PDH_HQUERY hQuery, string szFullCounterPath, UINT_PTR dwUserData, out PDH_HCOUNTER phCounter);

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhAddEnglishCounterW")]
        public static extern PDH_STATUS PdhAddEnglishCounter(PDH_HQUERY hQuery, string szFullCounterPath, UINT_PTR dwUserData, out PDH_HCOUNTER phCounter);

        [DllImport(Constants.ModuleNames.PDH)]
        public static extern PDH_STATUS PdhRemoveCounter(PDH_HCOUNTER hCounter);

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhValidatePathW")]
        public static extern PDH_STATUS PdhValidatePath(string szFullPathBuffer);

        [DllImport(Constants.ModuleNames.PDH)]
        public static extern PDH_STATUS PdhSetCounterScaleFactor(PDH_HCOUNTER hCounter, int lFactor);

        [DllImport(Constants.ModuleNames.PDH)]
        public static extern PDH_STATUS PdhGetFormattedCounterValue(PDH_HCOUNTER hCounter, PdhFormat dwFormat, out PerformanceCounterType lpdwType, out PDH_FMT_COUNTERVALUE pValue);

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhGetCounterInfoW")]
        private static extern PDH_STATUS PdhGetCounterInfo(PDH_HCOUNTER hCounter, [MarshalAs(UnmanagedType.U1)] bool bRetrieveExplainText, ref uint pdwBufferSize, IntPtr lpBuffer);

        /// <summary>Reads the counter's information and copies it out of the native buffer.</summary>
        public static PDH_STATUS PdhGetCounterInfo(PDH_HCOUNTER hCounter, bool bRetrieveExplainText, out PDH_COUNTER_INFO.Managed info)
        {
            info = null;
            uint cb = 0;
            var status = PdhGetCounterInfo(hCounter, bRetrieveExplainText, ref cb, IntPtr.Zero);
            if (status != PDH_STATUS.PDH_MORE_DATA)
            {
                status.TryThrowPdhException("PdhGetCounterInfo(hCounter = {0}) failed.", hCounter);
            }
            IntPtr buffer = Marshal.AllocHGlobal((int)cb);
            try
            {
                status = PdhGetCounterInfo(hCounter, bRetrieveExplainText, ref cb, buffer);
                status.TryThrowPdhException("PdhGetCounterInfo(hCounter = {0}) failed.", hCounter);
                var raw = (PDH_COUNTER_INFO.Raw)Marshal.PtrToStructure(buffer, typeof(PDH_COUNTER_INFO.Raw));
                info = new PDH_COUNTER_INFO.Managed
                {
                    dwType = raw.dwType,
                    CVersion = raw.CVersion,
                    CStatus = raw.CStatus,
                    lScale = raw.lScale,
                    lDefaultScale = raw.lDefaultScale,
                    szFullPath = Marshal.PtrToStringUni(raw.szFullPath),
                    CounterPath = new PDH_COUNTER_PATH_ELEMENTS
                    {
                        szMachineName = Marshal.PtrToStringUni(raw.szMachineName),
                        szObjectName = Marshal.PtrToStringUni(raw.szObjectName),
                        szInstanceName = Marshal.PtrToStringUni(raw.szInstanceName),
                        szParentInstance = Marshal.PtrToStringUni(raw.szParentInstance),
                        dwInstanceIndex = raw.dwInstanceIndex,
                        szCounterName = Marshal.PtrToStringUni(raw.szCounterName),
                    },
                    szExplainText = Marshal.PtrToStringUni(raw.szExplainText),
                };
                return status;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhMakeCounterPathW")]
        private static extern PDH_STATUS PdhMakeCounterPath(ref PDH_COUNTER_PATH_ELEMENTS pCounterPathElements, StringBuilder szFullPathBuffer, ref uint pcchBufferSize, uint dwFlags);

        /// <summary>Builds the full counter path from its parts.</summary>
        public static string PdhMakeCounterPath(ref PDH_COUNTER_PATH_ELEMENTS elements, uint dwFlags)
        {
            uint cch = 0;
            var status = PdhMakeCounterPath(ref elements, null, ref cch, dwFlags);
            if (status != PDH_STATUS.PDH_MORE_DATA)
            {
                status.TryThrowPdhException("PdhMakeCounterPath failed.");
            }
            var buffer = new StringBuilder((int)cch);
            PdhMakeCounterPath(ref elements, buffer, ref cch, dwFlags).TryThrowPdhException("PdhMakeCounterPath failed.");
            return buffer.ToString();
        }

        /// <summary>Builds the local path \Object(Instance)\Counter (no instance part when strInstanceName is null or empty).</summary>
        public static string PdhMakeCounterPath(string strObjectName, string strInstanceName, string strCounterName)
        {
            var elements = new PDH_COUNTER_PATH_ELEMENTS
            {
                szObjectName = strObjectName,
                szInstanceName = string.IsNullOrEmpty(strInstanceName) ? null : strInstanceName,
                szCounterName = strCounterName,
            };
            return PdhMakeCounterPath(ref elements, 0);
        }

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhExpandWildCardPathW")]
        private static extern PDH_STATUS PdhExpandWildCardPath(string szDataSource, string szWildCardPath, char[] mszExpandedPathList, ref uint pcchPathListLength, uint dwFlags);

        /// <summary>Every counter path that the wildcard path matches.</summary>
        public static IEnumerable<string> PdhExpandWildCardPath(string szDataSource, string szWildCardPath)
        {
            uint cch = 0;
            var status = PdhExpandWildCardPath(szDataSource, szWildCardPath, null, ref cch, 0);
            if (status != PDH_STATUS.PDH_MORE_DATA)
            {
                status.TryThrowPdhException("PdhExpandWildCardPath(\"{0}\") failed.", szWildCardPath);
                return new string[0];
            }
            var buffer = new char[cch];
            PdhExpandWildCardPath(szDataSource, szWildCardPath, buffer, ref cch, 0).TryThrowPdhException("PdhExpandWildCardPath(\"{0}\") failed.", szWildCardPath);
            return InteropUtilities.SplitDoubleNullTerminated(buffer, (int)cch);
        }

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhEnumObjectsW")]
        private static extern PDH_STATUS PdhEnumObjects(string szDataSource, string szMachineName, char[] mszObjectList, ref uint pcchBufferSize, PerformanceCounterDetailLevel dwDetailLevel, [MarshalAs(UnmanagedType.Bool)] bool bRefresh);

        /// <summary>The names of the performance objects on the machine (null: this machine).</summary>
        public static string[] PdhEnumObjects(string szDataSource, string szMachineName, PerformanceCounterDetailLevel dwDetailLevel, bool bRefresh)
        {
            uint cch = 0;
            var status = PdhEnumObjects(szDataSource, szMachineName, null, ref cch, dwDetailLevel, bRefresh);
            if (status != PDH_STATUS.PDH_MORE_DATA)
            {
                status.TryThrowPdhException("PdhEnumObjects failed.");
                return new string[0];
            }
            var buffer = new char[cch];
            PdhEnumObjects(szDataSource, szMachineName, buffer, ref cch, dwDetailLevel, false).TryThrowPdhException("PdhEnumObjects failed.");
            return new List<string>(InteropUtilities.SplitDoubleNullTerminated(buffer, (int)cch)).ToArray();
        }

        [DllImport(Constants.ModuleNames.PDH, CharSet = CharSet.Unicode, EntryPoint = "PdhEnumObjectItemsW")]
        private static extern PDH_STATUS PdhEnumObjectItems(string szDataSource, string szMachineName, string szObjectName, char[] mszCounterList, ref uint pcchCounterListLength,
            char[] mszInstanceList, ref uint pcchInstanceListLength, PerformanceCounterDetailLevel dwDetailLevel, uint dwFlags);

        /// <summary>The counter and instance names of one performance object.</summary>
        public static void PdhEnumObjectItems(string szDataSource, string szMachineName, string szObjectName, out string[] counters, out string[] instances, PerformanceCounterDetailLevel dwDetailLevel)
        {
            uint cchCounters = 0, cchInstances = 0;
            var status = PdhEnumObjectItems(szDataSource, szMachineName, szObjectName, null, ref cchCounters, null, ref cchInstances, dwDetailLevel, 0);
            if (status != PDH_STATUS.PDH_MORE_DATA)
            {
                status.TryThrowPdhException("PdhEnumObjectItems(\"{0}\") failed.", szObjectName);
            }
            var counterBuffer = new char[cchCounters];
            var instanceBuffer = new char[cchInstances];
            if (status == PDH_STATUS.PDH_MORE_DATA)
            {
                PdhEnumObjectItems(szDataSource, szMachineName, szObjectName, counterBuffer, ref cchCounters, instanceBuffer, ref cchInstances, dwDetailLevel, 0)
                    .TryThrowPdhException("PdhEnumObjectItems(\"{0}\") failed.", szObjectName);
            }
            counters = new List<string>(InteropUtilities.SplitDoubleNullTerminated(counterBuffer, (int)cchCounters)).ToArray();
            instances = new List<string>(InteropUtilities.SplitDoubleNullTerminated(instanceBuffer, (int)cchInstances)).ToArray();
        }
    }
}
