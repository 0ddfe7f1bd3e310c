/*
 * Gathers facts about the running Windows machine and process: a static constructor caches
 * processor, WOW64 and OS version data through KERNEL32, while the other properties call Win32 or
 * WMI fresh on each read. OS name lookup is split by COM apartment: the constructor runs the
 * initializer that matches the constructing thread's apartment inline, and runs the other on a
 * thread of the opposite apartment. That off-thread initializer sets a shared manual-reset event
 * when it finishes, and FullOSName waits on it before returning. EnumCommandLineArguments
 * tokenizes the process command line, or a given string, into arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using Telerik.TestingFramework.Diagnostics;
using Telerik.TestingFramework.Interop.Win32;
using Telerik.TestingFramework.Extensions;

namespace Telerik.TestingFramework.Interop
{
    public static class Environment
    {
        #region Static Data

        private static readonly bool s_bIsWow64Process = false;
        private static readonly SYSTEM_INFO s_systemInfo = new SYSTEM_INFO();
        private static readonly OSVERSIONINFOEX s_OSVersionInfoEx = new OSVERSIONINFOEX();
        private static readonly UniversalVersion s_OSVersion = null;
        /// <summary>
        /// Manual-reset, so once the off-thread initializer sets it, every later FullOSName read
        /// passes WaitOne at once rather than only the first.
        /// </summary>
        private static readonly ManualResetEvent s_COMThreadSensitiveInitializationCompleteEvent = new ManualResetEvent(false);
        /// <summary>
        /// Not readonly because it is assigned inside InitializeMtaRequiredItems, which may run on
        /// a thread-pool thread after the constructor has returned.
        /// </summary>
        private static string s_strFullOSName = null;

        #endregion

        #region Class Construction

        static Environment()
        {
            // A WOW64 process is a 32-bit process on 64-bit Windows; GetSystemInfo there reports
            // the emulated environment, so GetNativeSystemInfo is used to get the real processor
            // data.
            if (!KERNEL32.IsWow64Process(KERNEL32.GetCurrentProcess(), out s_bIsWow64Process)) { throw new Win32Exception(); }
            if (s_bIsWow64Process)
            {
                KERNEL32.GetNativeSystemInfo(out s_systemInfo);
            }
            else
            {
                KERNEL32.GetSystemInfo(out s_systemInfo);
            }
            // GetVersionEx reads dwOSVersionInfoSize to decide which structure layout to fill, so
            // it must be set before the call.
            s_OSVersionInfoEx = new OSVERSIONINFOEX { dwOSVersionInfoSize = (UInt32)MarshalHelper.SizeOf<OSVERSIONINFOEX>() };
            if (!KERNEL32.GetVersionEx(ref s_OSVersionInfoEx)) { throw new Win32Exception(); }
            // Components are major, minor, platform id and build, in that order; the
            // IsWindows...OrGreater checks compare against two-element arrays holding only major
            // and minor.
            s_OSVersion = new UniversalVersion(0, new[]
                {
                    (Int32)s_OSVersionInfoEx.dwMajorVersion,
                    (Int32)s_OSVersionInfoEx.dwMinorVersion,
                    (Int32)s_OSVersionInfoEx.dwPlatformId,
                    (Int32)s_OSVersionInfoEx.dwBuildNumber
                });
            // The inline call passes false and the off-thread call passes true, so only the
            // deferred initializer signals the event. In the STA case the MTA work goes to the
            // thread pool; in the MTA case a new thread is explicitly set to STA.
            switch (Thread.CurrentThread.GetApartmentState())
            {
                case ApartmentState.STA:
                    InitializeStaRequiredItems(false);
                    ThreadPool.QueueUserWorkItem(InitializeMtaRequiredItems, true);
                    break;
                case ApartmentState.MTA:
                    InitializeMtaRequiredItems(false);
                    Thread comTypeInitializationThread = new Thread(InitializeStaRequiredItems) { Name = "Interop.Environment STA type initialization thread" };
                    comTypeInitializationThread.SetApartmentState(ApartmentState.STA);
                    comTypeInitializationThread.Start(true);
                    break;
            }
        }

        /// <summary>
        /// Queries WMI for the OS description; any exception is swallowed so the name simply stays
        /// unset.
        /// </summary>
        private static void InitializeMtaRequiredItems(object objSetEventWhenComplete)
        {
            try
            {
                /* Win32 OS Name and patch level */
                ManagementObject operatingSystem = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>().FirstOrDefault();
                if (operatingSystem != null)
                {
                    s_strFullOSName = "{0} {1} {2} {3}".FormatWith(operatingSystem.GetPropertyValue("Caption"), operatingSystem.GetPropertyValue("OSArchitecture"), operatingSystem.GetPropertyValue("Version"), operatingSystem.GetPropertyValue("CSDVersion"));
                    // Splitting on spaces and dropping empty entries collapses repeated and
                    // trailing spaces, e.g. an empty CSDVersion turns "Caption x64 6.1.7601 " into
                    // "Caption x64 6.1.7601".
                    s_strFullOSName = String.Join(" ", s_strFullOSName.Split(new [] { " " }, StringSplitOptions.RemoveEmptyEntries));
                }
            }
            catch 
            {
                // Swallow invalid operations and simply do not set the name
            }
            finally 
            {
                // In finally so the name is normalized and the event is set even when the WMI
                // query throws; otherwise FullOSName readers would wait forever.
                s_strFullOSName = s_strFullOSName.TrimToEmpty();
                if ((Boolean)objSetEventWhenComplete) 
                { 
                    s_COMThreadSensitiveInitializationCompleteEvent.Set();
                }
            }
        }
        
        /// <summary>
        /// Runs on an STA thread, either the constructing one or the dedicated one started by the
        /// constructor, and sets the event in finally when asked to.
        /// </summary>
        private static void InitializeStaRequiredItems(object objSetEventWhenComplete)
        {
            try
            {
            }
            finally
            {
                if ((Boolean)objSetEventWhenComplete)
                {
                    s_COMThreadSensitiveInitializationCompleteEvent.Set();
                }
            }
        }

        #endregion

        #region Public Static Properties
        
        public static String CommandLine
        {
            // GetCommandLine returns a pointer to a UTF-16 string owned by the process, read into
            // a managed string on each access.
            get { return Marshal.PtrToStringUni((IntPtr)KERNEL32.GetCommandLine()); }
        }

        /// <summary>
        /// Each getter asks GetComputerNameEx for one name format on every read; only the three
        /// Physical forms have setters, which throw Win32Exception when SetComputerNameEx reports
        /// failure.
        /// </summary>
        public static class ComputerName
        {
            public static String DnsDomain
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain); }
            }

            public static String DnsFullyQualified
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsFullyQualified); }
            }

            public static String DnsHostname
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsHostname); }
            }

            public static String NetBIOS
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameNetBIOS); }
            }

            public static String PhysicalDnsDomain
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsDomain); }
                set
                {
                    if (!KERNEL32.SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsDomain, value))
                    {
                        throw new Win32Exception();
                    }
                }
            }

            public static String PhysicalDnsFullyQualified
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsFullyQualified); }
            }

            public static String PhysicalDnsHostname
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname); }
                set
                {
                    if (!KERNEL32.SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, value))
                    {
                        throw new Win32Exception();
                    }
                }
            }

            public static String PhysicalNetBIOS
            {
                get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalNetBIOS); }
                set
                {
                    if (!KERNEL32.SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalNetBIOS, value))
                    {
                        throw new Win32Exception();
                    }
                }
            }
        }

        public static Boolean IsWindows2000OrGreater
        {
            // True when Compare with the cached version puts it at or above the major/minor pair
            // given; the same pattern holds for the XP, Vista and 7 checks below.
            get { return UniversalVersion.Compare(s_OSVersion, new Int32[] { 5, 0 }) >= 0; }
        }

        public static Boolean IsWindowsXPOrGreater
        {
            get { return UniversalVersion.Compare(s_OSVersion, new Int32[] { 5, 1 }) >= 0; }
        }

        public static Boolean IsWindowsVistaOrGreater
        {
            get { return UniversalVersion.Compare(s_OSVersion, new Int32[] { 6, 0 }) >= 0; }
        }

        public static Boolean IsWindows7OrGreater
        {
            get { return UniversalVersion.Compare(s_OSVersion, new Int32[] { 6, 1 }) >= 0; }
        }

        public static Boolean IsWow64Process
        {
            get { return s_bIsWow64Process; }
        }

        public static Int32 NumberOfProcessors
        {
            // Read from the SYSTEM_INFO cached by the static constructor, so it is the native
            // count even in a WOW64 process.
            get { return (Int32)s_systemInfo.dwNumberOfProcessors; }
        }

        /// <summary>
        /// Gets the OS name and patch level.  This property is synchronized for the STA thread; accessing it may block until the task in complete.
        /// </summary>
        public static String FullOSName
        {
            get
            {
                // Blocks until the deferred initializer has run, since the name may still be being
                // filled on another thread.
                s_COMThreadSensitiveInitializationCompleteEvent.WaitOne();
                return s_strFullOSName;
            }
        }

        public static Int32 PageSize
        {
            get { return (Int32)s_systemInfo.dwPageSize; }
        }

        public static Int64 PerformanceCounter
        {
            // Raw tick count; elapsed seconds between two reads are the difference divided by
            // PerformanceFrequency.
            get { return KERNEL32.QueryPerformanceCounter(); }
        }

        public static Int64 PerformanceFrequency
        {
            get { return KERNEL32.QueryPerformanceFrequency(); }
        }

        public static Int32 ServicePackMajor
        {
            get { return s_OSVersionInfoEx.wServicePackMajor; }
        }

        public static Int32 ServicePackMinor
        {
            get { return s_OSVersionInfoEx.wServicePackMinor; }
        }

        public static UInt32 SystemRegistryQuotaAllowed
        {
            get
            {
                UInt32 dwSystemRegistryQuotaAllowed, dwSystemRegistryQuotaUsed;
                // Allowed and used are queried together on every access; this property returns
                // only the allowed value, and SystemRegistryQuotaUsed below makes its own separate
                // query.
                if (!KERNEL32.GetSystemRegistryQuota(out dwSystemRegistryQuotaAllowed, out dwSystemRegistryQuotaUsed))
                {
                    throw new Win32Exception();
                }
                return dwSystemRegistryQuotaAllowed;
            }
        }

        public static UInt32 SystemRegistryQuotaUsed
        {
            get
            {
                UInt32 dwSystemRegistryQuotaAllowed, dwSystemRegistryQuotaUsed;
                if (!KERNEL32.GetSystemRegistryQuota(out dwSystemRegistryQuotaAllowed, out dwSystemRegistryQuotaUsed))
                {
                    throw new Win32Exception();
                }
                return dwSystemRegistryQuotaUsed;
            }
        }

        public static String TempDirectory
        {
            // 260 is passed as the buffer length for the returned path.
            get { return KERNEL32.GetTempPath(260); }
        }

        public static TimeSpan Uptime
        {
            get
            {
                try
                {
                    FILETIME idleTime, kernelTime, userTime;
                    if (!KERNEL32.GetSystemTimes(out idleTime, out kernelTime, out userTime))
                    {
                        throw new Win32Exception();
                    }
                    // FILETIME values count 100-nanosecond units, the same as TimeSpan ticks.
                    // Summed kernel and user time across all processors is divided by the
                    // processor count, e.g. 40 s of combined time on 4 processors gives 10 s.
                    return TimeSpan.FromTicks(((Int64)kernelTime + (Int64)userTime) / (Int64)s_systemInfo.dwNumberOfProcessors);
                }
                catch
                {
                    // Any failure of the path above, including a Win32Exception, falls back to
                    // reading the system up-time performance counter, which is in seconds.
                    using (NtPerformanceCounterQueryAgent queryAgent = new NtPerformanceCounterQueryAgent())
                    {
                        NtPerformanceCounter upTimeCounter = new NtPerformanceCounter(@"\\.\System\System Up Time");
                        queryAgent.Counters.Add(upTimeCounter, false);
                        queryAgent.Update();
                        return TimeSpan.FromSeconds(upTimeCounter.DoubleValue);
                    }
                }
            }
        }

        public static DateTime UtcNow
        {
            get
            {
                SYSTEMTIME systemTimeStruct;
                FILETIME fileTimeStruct;
                // Gets the UTC system time as SYSTEMTIME and converts it to FILETIME, so
                // DateTime.FromFileTimeUtc yields a UTC DateTime; a failure in either step throws.
                if (!KERNEL32.GetSystemTime(out systemTimeStruct) || !KERNEL32.SystemTimeToFileTime(ref systemTimeStruct, out fileTimeStruct))
                {
                    throw new Win32Exception();
                }
                return DateTime.FromFileTimeUtc((Int64)fileTimeStruct);
            }
            set
            {
                DateTime newValue = value;
                // ToFileTimeUtc converts a Local-kind value to UTC first; the result is then
                // converted to SYSTEMTIME and applied with SetSystemTime.
                FILETIME fileTimeStruct = (FILETIME)newValue.ToFileTimeUtc();
                SYSTEMTIME systemTimeStruct;
                if (!KERNEL32.FileTimeToSystemTime(ref fileTimeStruct, out systemTimeStruct) || !KERNEL32.SetSystemTime(ref systemTimeStruct))
                {
                    throw new Win32Exception();
                }
            }
        }

        public static String WindowsDirectory
        {
            get { return KERNEL32.GetWindowsDirectory(Constants.MAX_PATH); }
        }

        #endregion

        #region Public Methods

        #region Static Methods

        /// <summary>
        /// With no argument, parses this process's own command line.
        /// </summary>
        public static IEnumerable<String> EnumCommandLineArguments(String strCommandLine = null)
        {
            if (strCommandLine == null)
            {
                strCommandLine = CommandLine;
            }

            Int32 iCommandLineIndex = 0;
            while (true)
            {
                // Skip any whitespace
                while (iCommandLineIndex < strCommandLine.Length && Char.IsWhiteSpace(strCommandLine[iCommandLineIndex])) { iCommandLineIndex++; }
                if (iCommandLineIndex >= strCommandLine.Length)
                {
                    yield break;
                }
                // SubstringToIndex is called with iEndIndex - 1, the last character to include, so
                // the delimiting quote or space is dropped.
                Int32 iEndIndex; // The index of the character *after* the end of the extracted command line argument
                // A token that starts with a quote runs to the next quote and is returned without
                // quotes; there is no escape handling. E.g. a.exe "b c" d yields a.exe, then b c,
                // then d.
                if (strCommandLine[iCommandLineIndex] == '"')
                {
                    iEndIndex = strCommandLine.IndexOf('"', iCommandLineIndex + 1);
                    if (-1 != iEndIndex)
                    {
                        yield return strCommandLine.SubstringToIndex(iCommandLineIndex + 1, iEndIndex - 1);
                        iCommandLineIndex = iEndIndex + 1;
                        continue;
                    }
                    // No terminating quotation mark; copy to the very end of the string
                    yield return strCommandLine.SubstringToIndex(iCommandLineIndex + 1);
                    yield break;
                }
                else
                {
                    // Unquoted tokens end only at a space; whitespace is skipped only before a
                    // token, so a tab inside a token stays part of it.
                    iEndIndex = strCommandLine.IndexOf(' ', iCommandLineIndex + 1);
                    if (-1 == iEndIndex)
                    {
                        break;
                    }
                    yield return strCommandLine.SubstringToIndex(iCommandLineIndex, iEndIndex - 1);
                    iCommandLineIndex = iEndIndex + 1;
                }
            }
            // Reached only when the last unquoted token has no following space, so it runs to the
            // end of the string.
            yield return strCommandLine.SubstringToIndex(iCommandLineIndex);
            yield break;
        }

        #endregion

        #endregion
    }
}
