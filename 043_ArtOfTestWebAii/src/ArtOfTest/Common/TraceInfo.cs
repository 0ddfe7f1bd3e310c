/*
 * Provides a static tracing facility in which named categories write caller-tagged lines both to a
 * shared text log file and to System.Diagnostics.Trace. The static constructor runs first and sets
 * up what everything else depends on: it opens or creates a machine-wide named mutex that
 * serializes file appends across processes, then loads settings from an HKLM key and an HKCU key
 * and starts watching both for changes. The settings properties resolve each value as HKCU first,
 * then HKLM, then a built-in default. A write goes from TraceCategory.WriteLine, which finds the
 * calling function on the stack, to LogLine, which adds process, thread and category headers, to
 * AppendLogFileText, which appends under the mutex and keeps a bounded in-memory queue of recent
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

using ArtOfTest.Common.Extensions;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;
using Win32 = Telerik.TestingFramework.Interop.Win32;

namespace ArtOfTest.Common
{
	/// <summary>
	/// All members are static, so one set of settings, caches and categories is shared by every
	/// thread in the process.
	/// </summary>
	public static class TraceInfo
    {
        /// <summary>
        /// Used only when neither registry key sets TraceLogPath; TraceLogFilePath joins it to the
        /// configured log folder or to the temp folder.
        /// </summary>
        public const string TRACE_LOG_FILE_NAME = "Telerik Test Studio Trace Log.txt";
        
        /// <summary>
        /// Every process using this class opens the same named mutex, so appends to the one log
        /// file from several processes are serialized.
        /// </summary>
        public const string TRACE_LOG_MUTEX_NAME = "TestStudio trace log file lock";

        /// <summary>
        /// Guards the settings objects, the callback set and each whole write in
        /// TraceCategory.WriteLine, so lines from different threads of this process do not
        /// interleave.
        /// </summary>
        private static object s_objProcessWideLock = new object();

        /// <summary>
        /// Assigned once in the static constructor, either by opening an existing mutex or by
        /// creating one.
        /// </summary>
        private static readonly Mutex s_logFileMutex = null;

        /// <summary>
        /// Holds the most recent written lines, oldest first; AppendLogFileText and the
        /// TraceLogFileCacheLineCount setter trim it to the configured count.
        /// </summary>
        private static readonly Queue<string> s_traceLogFileCache = new Queue<string>();

        /// <summary>
        /// Managed thread IDs that SetTraceInfoName has marked; LogLine writes a thread
        /// announcement before that thread's next line and then removes the ID.
        /// </summary>
        private static readonly HashSet<int> s_traceThreadsToAnnounce = new HashSet<int>();

        /// <summary>
        /// Maps a managed thread ID to the name GetTraceInfoName reports, which takes precedence
        /// over Thread.Name.
        /// </summary>
        private static readonly Dictionary<int, string> s_traceInfoNameDictionary = new Dictionary<int, string>();
        
        /// <summary>
        /// A set, so subscribing the same delegate twice registers it once; OnRegistryChangedEvent
        /// queues each entry when either key changes.
        /// </summary>
        private static readonly HashSet<Action> s_traceSettingsChangedCallbacks = new HashSet<Action>();

        /// <summary>
        /// Stays empty, so when neither key has TraceLogOmittedCategories, no category is omitted.
        /// </summary>
        private static readonly HashSet<string> s_defaultOmittedCategories = new HashSet<string>();

        /// <summary>
        /// Filled from Telerik\TestStudio under HKLM, which is opened read-only; it also caches the
        /// computed default log path.
        /// </summary>
        private static readonly TraceSettings s_traceSettingsHKLM = new TraceSettings();

        /// <summary>
        /// Filled from Telerik\Test Studio under HKCU, which is created if missing; every setter
        /// writes here, so user values override HKLM ones.
        /// </summary>
        private static readonly TraceSettings s_traceSettingsHKCU = new TraceSettings();

        /// <summary>
        /// One stopwatch shared by all callers; StartTimer resets and starts it, and RecordTime
        /// stops it and logs the elapsed time.
        /// </summary>
        private static Stopwatch _activeStopWatch = new Stopwatch();

        /// <summary>
        /// Path of the process executable; it stays null until the first LogLine call in the
        /// process, and that null marks the first message of the process.
        /// </summary>
        private static string s_strThisExecutable = null;

        /// <summary>
        /// Per-thread flag that becomes true once LogLine has written this thread's announcement.
        /// </summary>
        [ThreadStatic]
        private static bool s_bTracedYet;

        /// <summary>
        /// Per-thread tag in the form "exe(pid:managedThreadId)", built once by LogLine and used in
        /// each line header.
        /// </summary>
        [ThreadStatic]
        private static string s_strThreadIdentification;

        /// <summary>
        /// Re-entry guard for the default-path branch of TraceLogFilePath; because lock is
        /// re-entrant, a nested call on the same thread sees true and returns null.
        /// </summary>
        private static bool s_isInInfiniteLoop = false;

        /// <summary>
        /// Caches the display name computed per method so stack-frame names are parsed once; access
        /// is under a lock on the dictionary.
        /// </summary>
        private static Dictionary<MethodBase, string> s_generatedMethodNames = new Dictionary<MethodBase, string>();

        /// <summary>
        /// Each category's name is checked by the TraceCategory constructor and must be
        /// alphanumeric; a name with a space or other symbol would throw while this type
        /// initializes, making the whole class unusable.
        /// </summary>
        public static readonly TraceCategory AppDomain = new TraceCategory("AppDomain");
        public static readonly TraceCategory DialogPlayback = new TraceCategory("DialogPlayback");
        public static readonly TraceCategory DialogRecording = new TraceCategory("DialogRecording");
        public static readonly TraceCategory Error = new TraceCategory("Error");
        public static readonly TraceCategory Execution = new TraceCategory("Execution");
        public static readonly TraceCategory Framework = new TraceCategory("Framework");
        public static readonly TraceCategory Load = new TraceCategory("Load");
        public static readonly TraceCategory LoadLicensing = new TraceCategory("LoadLicensing");
        public static readonly TraceCategory BugTracking = new TraceCategory("BugTracking");
        public static readonly TraceCategory Performance = new TraceCategory("Performance");
        public static readonly TraceCategory ProjectModel = new TraceCategory("ProjectModel");
        public static readonly TraceCategory Recording = new TraceCategory("Recording");
        public static readonly TraceCategory Serialization = new TraceCategory("Serialization");
        /// <summary>
        /// The string, not the field name, is what appears in log lines and what
        /// TraceLogOmittedCategories must list to omit this category.
        /// </summary>
        public static readonly TraceCategory TeamFoundation = new TraceCategory("TeamFoundationServer");
        public static readonly TraceCategory Temporary = new TraceCategory("Temporary");
        public static readonly TraceCategory TestStudio = new TraceCategory("TestStudio");
        public static readonly TraceCategory QualityCenterSync = new TraceCategory("QualityCenterSync");
        public static readonly TraceCategory FeedbackUI = new TraceCategory("FeedbackUI");
        public static readonly TraceCategory UIAutomation = new TraceCategory("UIAutomation");
        public static readonly TraceCategory Uncategorized = new TraceCategory("Uncategorized");
        public static readonly TraceCategory User = new TraceCategory("User");
        public static readonly TraceCategory Warning = new TraceCategory("Warning");
        public static readonly TraceCategory WebServices = new TraceCategory("WebServices");
        public static readonly TraceCategory Window = new TraceCategory("Window");
        public static readonly TraceCategory WindowsServices = new TraceCategory("WindowsServices");
        public static readonly TraceCategory HttpProxy = new TraceCategory("HttpProxy");
        public static readonly TraceCategory ImageProcessing = new TraceCategory("ImageProcessing");
        public static readonly TraceCategory BuildsDownloadClient = new TraceCategory("BuildsDownloadClient");
        public static readonly TraceCategory VisualStudioTestAdapter = new TraceCategory("VisualStudioTestAdapter");
        public static readonly TraceCategory WebSocket = new TraceCategory("WebSocket");
        public static readonly TraceCategory Analytics = new TraceCategory("Analytics");

        /// <summary>
        /// Sets up the cross-process mutex first, which is fatal on failure, then the registry
        /// settings, whose failures are ignored so the property defaults apply.
        /// </summary>
        static TraceInfo()
        {
            // Synchronize is needed to wait on the mutex and Modify to release it; the same rights
            // are granted when the mutex is created.
            System.Security.AccessControl.MutexRights rights = System.Security.AccessControl.MutexRights.Modify | System.Security.AccessControl.MutexRights.TakeOwnership | System.Security.AccessControl.MutexRights.Synchronize;
            try
            {
                // Throws WaitHandleCannotBeOpenedException when no mutex of this name exists yet,
                // which leads to the creation branch.
                s_logFileMutex = Mutex.OpenExisting(TRACE_LOG_MUTEX_NAME, rights);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // Don't initially take the mutex.
                bool bCreatedNew;
                // The World SID (Everyone) lets processes running as other users open this mutex
                // with the same rights.
                System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(WellKnownSidType.WorldSid, null);
                System.Security.AccessControl.MutexSecurity mutexSecurity = new System.Security.AccessControl.MutexSecurity();
                mutexSecurity.AddAccessRule(new System.Security.AccessControl.MutexAccessRule(sid, rights, System.Security.AccessControl.AccessControlType.Allow));
                // Created unowned; if another process creates it between the failed open and this
                // call, the constructor returns that existing mutex, so bCreatedNew is not needed.
                s_logFileMutex = new Mutex(false, TRACE_LOG_MUTEX_NAME, out bCreatedNew, mutexSecurity);
            }
            catch (UnauthorizedAccessException)
            {
                // An exception thrown from a static constructor becomes a
                // TypeInitializationException on this and every later use of TraceInfo.
                throw new Exception("Not allowed to open mutex: TestStudio trace log file lock");
            }

            bool foundConfig = false;
            // Any exception while reading the registry is swallowed, leaving unset fields null so
            // the property getters fall back to HKLM values or defaults.
            try
            {
                // Settings may be located under either SOFTWARE or SOFTWARE\Wow6432Node.
                if (ADVAPI32.RegOpenKeyEx(HKEY.HKEY_LOCAL_MACHINE, @"SOFTWARE\Wow6432Node", 0, REGSAM.GENERIC_READ, out HKEY hKeyWow) == Win32ErrorCode.ERROR_SUCCESS ||
                    ADVAPI32.RegOpenKeyEx(HKEY.HKEY_LOCAL_MACHINE, "SOFTWARE", 0, REGSAM.GENERIC_READ, out hKeyWow) == Win32ErrorCode.ERROR_SUCCESS)
                {
                    // Settings located under the Test Studio key are HKLM global settings and possibly Package Specific settings.
                    if (ADVAPI32.RegOpenKeyEx(hKeyWow, @"Telerik\TestStudio", 0, REGSAM.GENERIC_READ, out TraceInfo.s_traceSettingsHKLM._hKey) == Win32ErrorCode.ERROR_SUCCESS)
                    {
                        // Values are read before watching starts, so the properties have data even
                        // if notification setup fails.
                        s_traceSettingsHKLM.ReloadRegistrySettings();
                        s_traceSettingsHKLM.BeginWaitForRegistryChanges();
                        foundConfig = true;
                    }
                }
                if (ADVAPI32.RegOpenKeyEx(HKEY.HKEY_CURRENT_USER, @"SOFTWARE\Wow6432Node", 0, REGSAM.GENERIC_READ, out hKeyWow) == Win32ErrorCode.ERROR_SUCCESS ||
                    ADVAPI32.RegOpenKeyEx(HKEY.HKEY_CURRENT_USER, "SOFTWARE", 0, REGSAM.GENERIC_READ, out hKeyWow) == Win32ErrorCode.ERROR_SUCCESS)
                {
                    // Settings located under the Test Studio key are HKCU settings and not package specific settings.
                    SECURITY_ATTRIBUTES securityAttributes = default(SECURITY_ATTRIBUTES);
                    // RegCreateKeyEx opens the key or creates it with full access, so the setters
                    // can later write values through this handle.
                    if (ADVAPI32.RegCreateKeyEx(hKeyWow, @"Telerik\Test Studio", 0, null, RegistryOption.REG_OPTION_NON_VOLATILE, REGSAM.GENERIC_ALL, ref securityAttributes, out TraceInfo.s_traceSettingsHKCU._hKey, out RegistryCreationDisposition disposition) == Win32ErrorCode.ERROR_SUCCESS)
                    {
                        // As with HKLM, the initial read comes first and the watch is armed after
                        // it.
                        s_traceSettingsHKCU.ReloadRegistrySettings();
                        s_traceSettingsHKCU.BeginWaitForRegistryChanges();
                        foundConfig = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Ignore the rugged spectre of exceptions that are about to unleash so they don't cause the outside caller to fail and
                // we can go back to using our defaults which are sure to be trouncingly accurate!
            }
            finally
            {
            }

        }

        /// <summary>
        /// Uses the two-call pattern: the first query with a null buffer returns the type and byte
        /// size, then a buffer of that size is filled. It returns false if the value is missing, if
        /// it is not REG_SZ (REG_EXPAND_SZ is rejected too), or if the second read fails. The bytes
        /// are decoded as UTF-16 and trailing NULs are trimmed; for example, "C:\x" stored as 10
        /// bytes (4 characters plus a NUL) yields "C:\x".
        /// </summary>
        private static bool ReadRegistryValue(HKEY hKey, string strValueName, out string strValue)
        {
            strValue = null;
            uint uiDataSize = 0;
            if (ADVAPI32.RegQueryValueEx(hKey, strValueName, (UINT_PTR)IntPtr.Zero, out RegistryValueType registryValueType, (byte[])null, ref uiDataSize) != Win32ErrorCode.ERROR_SUCCESS)
            {
                return false;
            }

            if (registryValueType != RegistryValueType.REG_SZ)
            {
                return false;
            }

            byte[] byteData = new byte[uiDataSize];
            if (ADVAPI32.RegQueryValueEx(hKey, strValueName, (UINT_PTR)IntPtr.Zero, out registryValueType, byteData, ref uiDataSize) != Win32ErrorCode.ERROR_SUCCESS)
            {
                return false;
            }

            string strData = Encoding.Unicode.GetString(byteData);
            strValue = strData.TrimEnd('\0');
            return true;
        }

        /// <summary>
        /// Follows the same two-call pattern as the string overload but accepts only REG_DWORD, and
        /// returns false with 0 otherwise.
        /// </summary>
        private static bool ReadRegistryValue(HKEY hKey, string strValueName, out uint uiValue)
        {
            uiValue = 0;
            uint uiDataSize = 0;
            if (ADVAPI32.RegQueryValueEx(hKey, strValueName, (UINT_PTR)IntPtr.Zero, out RegistryValueType registryValueType, (byte[])null, ref uiDataSize) != Win32ErrorCode.ERROR_SUCCESS)
            {
                return false;
            }

            if (registryValueType != RegistryValueType.REG_DWORD)
            {
                return false;
            }

            byte[] byteData = new byte[uiDataSize];
            if (ADVAPI32.RegQueryValueEx(hKey, strValueName, (UINT_PTR)IntPtr.Zero, out registryValueType, byteData, ref uiDataSize) != Win32ErrorCode.ERROR_SUCCESS)
            {
                return false;
            }
            // Reads the four bytes in the machine's byte order, which on Windows is little-endian
            // as REG_DWORD stores them.
            uiValue = BitConverter.ToUInt32(byteData, 0);
            return true;
        }

        /// <summary>
        /// Appends a NUL terminator and passes the byte length including it; "ab" becomes 6 bytes.
        /// A null strValue becomes just the terminator, which stores an empty string.
        /// </summary>
        private static bool WriteRegistryValue(HKEY hKey, string strValueName, string strValue)
        {
            byte[] data = Encoding.Unicode.GetBytes(strValue + '\0');
            if (ADVAPI32.RegSetValueEx(hKey, strValueName, 0, RegistryValueType.REG_SZ, data, (uint)data.Length) != Win32ErrorCode.ERROR_SUCCESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the four-byte representation of the value as REG_DWORD.
        /// </summary>
        private static bool WriteRegistryValue(HKEY hKey, string strValueName, uint uiValue)
        {
            byte[] data = BitConverter.GetBytes(uiValue);
            if (ADVAPI32.RegSetValueEx(hKey, strValueName, 0, RegistryValueType.REG_DWORD, data, (uint)data.Length) != Win32ErrorCode.ERROR_SUCCESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// One instance per registry key. A null field means the key does not set that value, which
        /// lets the outer properties fall through to the other key or the default.
        /// </summary>
        private class TraceSettings
        {
            /// <summary>
            /// Set through the out parameter of RegOpenKeyEx or RegCreateKeyEx in the static
            /// constructor.
            /// </summary>
            public HKEY _hKey = HKEY.NULL;

            /// <summary>
            /// Manual-reset event that the registry signals on a change and that a thread-pool wait
            /// watches.
            /// </summary>
            public readonly ManualResetEvent _registryChangedEvent = new ManualResetEvent(false);

            /// <summary>
            /// Null when TraceLogPath is absent or empty.
            /// </summary>
            public string _strLogFilePath = null;

            /// <summary>
            /// Null when TraceLogEnabled is absent; otherwise true for any nonzero DWORD.
            /// </summary>
            public bool? _bTraceLogFileEnabled = null;

            /// <summary>
            /// Null when TraceLogOmittedCategories is absent, so the lookup falls through instead
            /// of seeing an empty set.
            /// </summary>
            public HashSet<string> _omittedCategories = new HashSet<string>();

            /// <summary>
            /// Null when TraceLogCacheSize is absent.
            /// </summary>
            public int? _iTraceLogFileCacheLineCount = null;

            /// <summary>
            /// Registry change notification fires once, so this is re-armed after every signal. The
            /// event is reset first because a manual-reset event left signaled would make the new
            /// wait complete at once. The subtree is watched for name and value changes.
            /// </summary>
            public void BeginWaitForRegistryChanges()
            {
                _registryChangedEvent.Reset();

                Win32ErrorCode ulRes = ADVAPI32.RegNotifyChangeKeyValue(_hKey, true, RegistryNotifyChangeFlags.REG_NOTIFY_CHANGE_NAME | RegistryNotifyChangeFlags.REG_NOTIFY_CHANGE_LAST_SET, (HANDLE)_registryChangedEvent.Handle, true);
                
                // If arming failed, the wait times out after 60000 ms instead of waiting forever;
                // OnRegistryChangedEvent then reloads and tries again, which polls once a minute.
                // executeOnlyOnce is true because each callback re-arms itself.
                ThreadPool.RegisterWaitForSingleObject(_registryChangedEvent, OnRegistryChangedEvent, null, ulRes == Win32ErrorCode.ERROR_SUCCESS ? -1 : 60000, true);
            }

            /// <summary>
            /// Runs on a thread pool thread after a change or a timeout. It queues every
            /// subscriber, then reloads this key's values and re-arms. Subscribers are only queued,
            /// not run inline.
            /// </summary>
            private void OnRegistryChangedEvent(object state, bool timedOut)
            {
                // Iterates a snapshot so the catch block can remove a failing callback without
                // invalidating the enumeration.
                foreach (var callbackItem in s_traceSettingsChangedCallbacks.ToArray())
                {
                    WaitCallback callback = null;
                    try
                    {
                        // Handlers whose target is a WPF DispatcherObject or a WinForms Control
                        // are posted to that object's UI thread; all others go to the thread pool.
                        if (callbackItem.Target is System.Windows.Threading.DispatcherObject)
                        {
                            (callbackItem.Target as System.Windows.Threading.DispatcherObject).Dispatcher.BeginInvoke(callbackItem);
                        }
                        else
                        if (callbackItem.Target is System.Windows.Forms.Control)
                        {
                            (callbackItem.Target as System.Windows.Forms.Control).BeginInvoke(callbackItem);
                        }
                        else
                        {
                            // callback is reset to null on each pass, so a new lambda adapting the
                            // Action to WaitCallback is created for each item.
                            callback = callback ?? (obj => { callbackItem.Invoke(); });
                            ThreadPool.QueueUserWorkItem(callback);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A callback that cannot be posted, for example to a disposed control, is
                        // logged under Error and unsubscribed for good.
                        TraceInfo.Error.ReportException(ex, "Unable to launch callback for trace settings change. Callback will be removed.");
                        s_traceSettingsChangedCallbacks.Remove(callbackItem);
                    }
                }

                // Values are re-read even on a timeout, so the settings are at least refreshed
                // once a minute while notification setup is failing.
                ReloadRegistrySettings();

                // Now start waiting for registry changes again.
                BeginWaitForRegistryChanges();
            }

            /// <summary>
            /// Re-reads all four values; a missing value or one of the wrong type sets the field to
            /// null so the other key or the default applies.
            /// </summary>
            public void ReloadRegistrySettings()
            {
                // When the read fails the field is already null; when it succeeds with an empty
                // string, the field is also reset to null.
                if (false == TraceInfo.ReadRegistryValue(_hKey, "TraceLogPath", out _strLogFilePath) || _strLogFilePath.Length == 0)
                    _strLogFilePath = null;

                string strFilter;
                if (TraceInfo.ReadRegistryValue(_hKey, "TraceLogOmittedCategories", out strFilter))
                {
                    // The list is split on commas; names are then matched with the set's default
                    // comparer, which is ordinal and case-sensitive, so "Load,Window" omits
                    // exactly those two categories.
                    _omittedCategories = new HashSet<string>(strFilter.Split(",").WithoutWhiteSpace());
                }
                else
                {
                    _omittedCategories = null;
                }

                uint value;
                if (TraceInfo.ReadRegistryValue(_hKey, "TraceLogEnabled", out value))
                {
                    _bTraceLogFileEnabled = (value != 0);
                }
                else
                {
                    _bTraceLogFileEnabled = null;
                }

                uint cacheSize;
                if (TraceInfo.ReadRegistryValue(_hKey, "TraceLogCacheSize", out cacheSize))
                {
                    // A cast without range checks: DWORD values above int.MaxValue become
                    // negative.
                    _iTraceLogFileCacheLineCount = (int)cacheSize;
                }
                else
                {
                    _iTraceLogFileCacheLineCount = null;
                }
            }
        }

        /// <summary>
        /// Resolves as HKCU, then HKLM, then 20.
        /// </summary>
        public static int TraceLogFileCacheLineCount
        {
            get {
                lock (s_objProcessWideLock)
                {
                    return s_traceSettingsHKCU._iTraceLogFileCacheLineCount ?? s_traceSettingsHKLM._iTraceLogFileCacheLineCount ?? 20;
                }
            }
            // Stores the count in the HKCU settings and the registry and trims the queue at once;
            // for example, lowering the count from 20 to 5 dequeues the 15 oldest lines. The
            // registry write can also trigger the HKCU watch, which notifies subscribers and
            // reloads.
            set
            {
                lock (s_objProcessWideLock)
                {
                    s_traceSettingsHKCU._iTraceLogFileCacheLineCount = value;
                    while (s_traceLogFileCache.Count > value)
                        s_traceLogFileCache.Dequeue();
                    WriteRegistryValue(s_traceSettingsHKCU._hKey, "TraceLogCacheSize", (uint)value);
                }
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, oldest line first, so callers can enumerate it
        /// while tracing continues.
        /// </summary>
        public static List<string> TraceLogFileCache
        {
            get
            {
                lock (s_objProcessWideLock)
                {
                    return s_traceLogFileCache.ToList();
                }
            }
        }
        
        /// <summary>
        /// Tracing to file stays off unless one of the keys sets TraceLogEnabled to a nonzero
        /// value; the getter takes no lock.
        /// </summary>
        public static bool TraceLogFileEnabled
        {
            get {
                return s_traceSettingsHKCU._bTraceLogFileEnabled ?? s_traceSettingsHKLM._bTraceLogFileEnabled ?? false;
            }
            // Writes the value to HKCU as 1 or 0, so it overrides any HKLM value in this and later
            // processes.
            set
            {
                lock (s_objProcessWideLock)
                {
                    s_traceSettingsHKCU._bTraceLogFileEnabled = value;
                    WriteRegistryValue(s_traceSettingsHKCU._hKey, "TraceLogEnabled", value ? 1U : 0);
                }
            }
        }

        /// <summary>
        /// Returns the live set rather than a copy; Permitted reads it under s_objProcessWideLock.
        /// </summary>
        public static HashSet<string> TraceLogFileOmittedCategories
        {
            get {
                return s_traceSettingsHKCU._omittedCategories ?? s_traceSettingsHKLM._omittedCategories ?? s_defaultOmittedCategories;
            }
        }
        
        /// <summary>
        /// Returns the configured path, or builds a default and makes sure its folder exists;
        /// Directory.CreateDirectory does nothing when the folder is already there.
        /// </summary>
        public static string TraceLogFilePath
        {
            get
            {
                lock (s_objProcessWideLock)
                {
                    string strTraceFilePath = s_traceSettingsHKCU._strLogFilePath ?? s_traceSettingsHKLM._strLogFilePath;
                    if (strTraceFilePath == null)
                    {
                        try
                        {
                            // Guards against re-entry on the same thread while the default is
                            // being computed; the nested call gets null and skips folder creation.
                            if (s_isInInfiniteLoop)
                                return null;
                            s_isInInfiniteLoop = true;
                            // MAX_PATH is the buffer size. The temp folder is used only when
                            // no log folder is configured.
                            string folderPath = string.IsNullOrWhiteSpace(RegistryConstants.LogFolderPath) ? KERNEL32.GetTempPath(Constants.MAX_PATH) : RegistryConstants.LogFolderPath;
                            strTraceFilePath = Path.Combine(folderPath, TRACE_LOG_FILE_NAME);
                            // The default is cached in the HKLM settings object, not in the
                            // registry. The next HKLM reload overwrites it from the key, and it is
                            // recomputed if the key still has no path.
                            s_traceSettingsHKLM._strLogFilePath = strTraceFilePath;
                        }
                        finally
                        {
                            s_isInInfiniteLoop = false;
                        }
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(strTraceFilePath));
                    return strTraceFilePath;
                }
            }
            // Writes to HKCU only. Setting null stores an empty string in the registry, which
            // ReloadRegistrySettings reads back as null, so the default path is used again.
            set
            {
                lock (s_objProcessWideLock)
                {
                    s_traceSettingsHKCU._strLogFilePath = value;
                    WriteRegistryValue(s_traceSettingsHKCU._hKey, "TraceLogPath", value);
                }
            }
        }

        /// <summary>
        /// Add and remove go through the shared lock; handlers run after a change to either
        /// registry key, on their UI thread or on the thread pool.
        /// </summary>
        public static event Action TraceSettingsChanged
        {
            add {
                lock (s_objProcessWideLock)
                {
                    s_traceSettingsChangedCallbacks.Add(value);
                }
            }
            remove
            {
                lock (s_objProcessWideLock)
                {
                    s_traceSettingsChangedCallbacks.Remove(value);
                }
            }

        }

        /// <summary>
        /// Calls to methods marked Conditional("TRACE") are dropped from callers compiled without
        /// the TRACE symbol.
        /// </summary>
        [Conditional("TRACE")]
        public static void StartTimer()
        {
            _activeStopWatch.Reset();
            _activeStopWatch.Start();
        }

        /// <summary>
        /// Reports milliseconds since the last StartTimer under Uncategorized; the count covers
        /// whatever ran in between on any thread, since the stopwatch is shared.
        /// </summary>
        [Conditional("TRACE")]
        public static void RecordTime(string message)
        {
            _activeStopWatch.Stop();
            Uncategorized.WriteLine("Elapsed time '{0}' msec for '{1}'",
               _activeStopWatch.ElapsedMilliseconds,
               message);
        }

        /// <summary>
        /// Logs under Uncategorized either that the function returned null or the value's string
        /// form.
        /// </summary>
        [Conditional("TRACE")]
        public static void TraceReturnValue(object returnValue, string functionName)
        {
            if (returnValue == null)
            {
                Uncategorized.WriteLine("Function '{0}' returned null", functionName);
            }
            else
            {
                Uncategorized.WriteLine(
                   "Function '{0}' returned '{1}",
                   functionName,
                   returnValue);
            }
        }

        /// <summary>
        /// Logs under Uncategorized whether the named object is null.
        /// </summary>
        [Conditional("TRACE")]
        public static void TraceNullOrNot(object o, string strObjectName)
        {
            if (o == null)
            {
                Uncategorized.WriteLine("{0} is null", strObjectName);
            }
            else
            {
                Uncategorized.WriteLine("{0} is not null", strObjectName);
            }
        }

        /// <summary>
        /// Compiled into callers only with DEBUG: it breaks into an attached debugger, or otherwise
        /// asks to launch and attach one.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugBreak()
        {
            if (Debugger.IsAttached == true)
            {
                Debugger.Break();
            }
            else
            {
                Debugger.Launch();
            }
        }

        /// <summary>
        /// Creates an empty file if none exists so the shell has something to open, then opens it
        /// with the default application for its file type; any failure is logged under Error.
        /// </summary>
        public static void OpenTraceLog()
        {
            try
            {
                if (!File.Exists(TraceLogFilePath))
                    using (File.Create(TraceLogFilePath))
                    {
                    }

                var startInfo = new ProcessStartInfo
                {
                    ErrorDialog = true,
                    FileName = TraceLogFilePath,
                    UseShellExecute = true,
                    Verb = "",
                    WorkingDirectory = Path.GetDirectoryName(TraceLogFilePath)
                };
                var proc = new Process { StartInfo = startInfo };
                proc.Start();
            }
            catch (Exception ex)
            {
                Error.ReportException(ex);
            }
        }

        /// <summary>
        /// FileMode.Truncate empties the existing file in place; a missing file is left alone, and
        /// the cross-process mutex is not taken here.
        /// </summary>
        internal static void ClearTraceLog()
        {
            try
            {
                if (File.Exists(TraceLogFilePath))
                    using (var streamWriter = new FileStream(TraceLogFilePath, FileMode.Truncate, FileAccess.Write))
                    {
                        streamWriter.Close();
                    }
            }
            catch (Exception ex)
            {
                Error.ReportException(ex);
            }
        }

        /// <summary>
        /// An extension method that gives a thread a trace name or, with null, removes it. If the
        /// name is unchanged it returns early without marking the thread. Otherwise the thread is
        /// marked so its next logged line is preceded by an announcement with the new name.
        /// </summary>
        public static void SetTraceInfoName(this Thread thread, string strName = null)
        {
            string strCurrentName = thread.GetTraceInfoName();

            if (strName == strCurrentName)
                return;

            lock (s_traceInfoNameDictionary)
            {
                if (s_traceInfoNameDictionary.ContainsKey(thread.ManagedThreadId))
                {
                    if (strName == null)
                        s_traceInfoNameDictionary.Remove(thread.ManagedThreadId);
                    else
                        s_traceInfoNameDictionary[thread.ManagedThreadId] = strName;
                }
                else if (strName != null)
                {
                    s_traceInfoNameDictionary.Add(thread.ManagedThreadId, strName);
                }
            }

            lock (s_traceThreadsToAnnounce)
            {
                s_traceThreadsToAnnounce.Add(thread.ManagedThreadId);
            }

            // Thread.Name is set only while it is null. Pool threads get a generic name because
            // they are reused for unrelated work.
            if (thread.Name == null)
            {
                if (thread.IsThreadPoolThread)
                    thread.Name = "Identified Pool Thread";
                else if (strName != null)
                    thread.Name = strName;
            }
        }

        /// <summary>
        /// Returns the override from the dictionary if there is one, otherwise Thread.Name, which
        /// may be null.
        /// </summary>
        public static string GetTraceInfoName(this Thread thread)
        {
            lock (s_traceInfoNameDictionary)
            {
                if (s_traceInfoNameDictionary.TryGetValue(thread.ManagedThreadId, out string strName))
                    return strName;
            }

            return thread.Name;
        }

        /// <summary>
        /// Returns the name unchanged when it has no dot; otherwise it passes the position just
        /// after the last dot to the Right extension.
        /// </summary>
        private static string TruncateScopePrefixes(string strName)
        {
            int iLastDot = strName.LastIndexOf('.');
            if (iLastDot == -1)
                return strName;
            return strName.Right(-(iLastDot + 1));
        }

        // This is the concept that this function name really came from another function, often asynchronously springing from the WaitCallback.
        // This happens only on anonymous functions and a couple of patterns are worth recognizing.
        // currently we support with very limited success the Async/Await pattern which compiles MoveNext() functions from the declaring type name.
        public static string GenerateStackFrameFunctionName(StackFrame frame)
        {
            // Computes the name once per method and caches it; the constructor branches return
            // early and are not cached.
            lock (s_generatedMethodNames)
            {
                var method = frame.GetMethod();
                if (!s_generatedMethodNames.TryGetValue(method, out string strFunctionName))
                {
                    // Constructors are named after their declaring type; static constructors are
                    // labeled separately.
                    if (method.MemberType == MemberTypes.Constructor)
                    {
                        string strDeclaringTypeName = (method.DeclaringType != null) ? method.DeclaringType.Name : null;
                        if (method.DeclaringType != null)
                        {
                            if (method.IsStatic)
                                return "{0} static constructor".FormatWith(strDeclaringTypeName);
                            else
                                return "{0} constructor".FormatWith(strDeclaringTypeName);
                        }
                        else
                        {
                            return "(unrecognized constructor)";
                        }
                    }
                    else if (method is MethodInfo)
                    {
                        var methodInfo = method as MethodInfo;
                        if (methodInfo != null && methodInfo.DeclaringType != null)
                        {
                            // Async methods run inside a compiler-generated MoveNext whose
                            // declaring type's name encodes the real method. For
                            // "Ns.Outer+<DoWork>d__5", "+<" is at 8, the last '.' before it is at
                            // 2, the name starts at 10 after skipping '<', and the first '>' is at
                            // 16. SubstringToIndex then gets (3, 7) and (10, 15), giving
                            // "Outer.DoWork()". A type without a namespace dot falls through to
                            // the general format.
                            if (methodInfo.Name == "MoveNext")
                            {
                                // If we are a generated MoveNext() from the C# async/await pattern then try to appropriately name the function
                                int iGeneratedClassNameEndIndex = methodInfo.DeclaringType.FullName.IndexOf("+<");
                                if (iGeneratedClassNameEndIndex != -1)
                                {
                                    int iStartClassNameIndex = methodInfo.DeclaringType.FullName.LastIndexOf(".", iGeneratedClassNameEndIndex);
                                    if (iStartClassNameIndex != -1)
                                    {
                                        int iStartFunctionNameIndex = iGeneratedClassNameEndIndex + 1; while (methodInfo.DeclaringType.FullName[iStartFunctionNameIndex] == '<') iStartFunctionNameIndex++;
                                        int iEndFunctionNameIndex = iGeneratedClassNameEndIndex; while (methodInfo.DeclaringType.FullName[iEndFunctionNameIndex] != '>') iEndFunctionNameIndex++;
                                        // Nested type separators '+' become '.', so the class part
                                        // reads like a C# type path.
                                        string strClassName = methodInfo.DeclaringType.FullName.SubstringToIndex(iStartClassNameIndex + 1, iGeneratedClassNameEndIndex - 1).Replace("+", ".");
                                        string strFunctionNameOnly = methodInfo.DeclaringType.FullName.SubstringToIndex(iStartFunctionNameIndex, iEndFunctionNameIndex - 1);
                                        strFunctionNameOnly = TruncateScopePrefixes(strFunctionNameOnly);
                                        strFunctionName = "{0}.{1}()".FormatWith(strClassName, strFunctionNameOnly);
                                    }
                                }
                            }

                            // Used when MoveNext parsing did not apply or did not match:
                            // "DeclaringTypeName.Method()".
                            if (strFunctionName.IsNullOrEmpty())
                                strFunctionName = "{0}.{1}()".FormatWith(methodInfo.DeclaringType.Name, TruncateScopePrefixes(methodInfo.Name));
                        }
                        else if (methodInfo != null)
                        {
                            // A method with no declaring type is shown by its name alone.
                            strFunctionName = "{0}()".FormatWith(methodInfo.Name);
                        }
                    }
                    else
                        strFunctionName = "(unrecognized method)";

                    // Cached only for non-constructors; the constructor branches have already
                    // returned.
                    s_generatedMethodNames.Add(method, strFunctionName);
                }
                return strFunctionName;
            }
        }

        /// <summary>
        /// Reports problems from tracing itself only to Trace and never to the log file, so a
        /// failing file write cannot recurse. ThreadAbortException is not reported.
        /// </summary>
        [Conditional("TRACE")]
        private static void HandleExceptionDuringTrace(Exception ex)
        {
            if (!(ex is ThreadAbortException))
            {
                Trace.WriteLine("EXCEPTION CAUGHT DURING TRACE: {0} \"{1}\"".FormatWith(ex.GetType().FullName, ex.Message));
            }
        }

        /// <summary>
        /// Appends one block to the log file while holding the cross-process mutex, then adds it to
        /// the recent-lines queue.
        /// </summary>
        [Conditional("TRACE")]
        private static void AppendLogFileText(string strLine)
        {
            string strTraceFilePath = TraceLogFilePath;
            bool bMutexAcquired = false;
            try
            {
                // Waits in 10-second slices until the mutex is acquired, so a write blocks for as
                // long as another process holds it.
                do
                {
                    bMutexAcquired = s_logFileMutex.WaitOneTrapAbandonment(10000);
                } while (!bMutexAcquired);

                try
                {
                    // If the write fails, a notice goes to Trace and the exception is rethrown to
                    // LogLine's caller; the line is then not added to the cache.
                    File.AppendAllText(strTraceFilePath, strLine);
                }
                catch (Exception)
                {
                    Trace.WriteLine("UNABLE TO WRITE TO INTERNAL TRACE LOG FILE!");
                    throw;
                }
            }
            finally
            {
                // Releases only if the mutex was acquired, so a throw during the wait does not
                // release a mutex this thread does not own.
                if (bMutexAcquired)
                    s_logFileMutex.ReleaseMutex();
            }

            // The count is read before the queue lock, and the queue is trimmed right after each
            // enqueue to keep at most that many lines.
            int iCacheLineCount = TraceLogFileCacheLineCount;
            lock (s_traceLogFileCache)
            {
                s_traceLogFileCache.Enqueue(strLine);
                while (s_traceLogFileCache.Count > iCacheLineCount)
                    s_traceLogFileCache.Dequeue();
            }
        }

        /// <summary>
        /// Builds the text for one trace call: an optional process header, an optional thread
        /// announcement, then the line in the form "[MM/dd HH:mm:ss,app.exe(1234:5),Load]
        /// Outer.DoWork() : text". It is called from TraceCategory.WriteLine while
        /// s_objProcessWideLock is held, which serializes the first-in-process check.
        /// </summary>
        [Conditional("TRACE")]
        private static void LogLine(string strCategory, string strLine)
        {
            StringBuilder sb = new StringBuilder();
            Thread currentThread = Thread.CurrentThread;
            string strTime = DateTime.Now.ToString("MM/dd HH:mm:ss");
            uint uiProcessId = KERNEL32.GetCurrentProcessId();
            int iManagedThreadId = currentThread.ManagedThreadId;

            // The thread tag is built once per thread; the null executable path at that moment
            // identifies the first thread in the process to trace.
            if (s_strThreadIdentification == null)
            {
                bool bFirstInProcess = s_strThisExecutable == null;
                if (bFirstInProcess)
                    s_strThisExecutable = KERNEL32.GetModuleFileName(KERNEL32.GetModuleHandle((string)null), 260);

                s_strThreadIdentification = "{0}({1}:{2})".FormatWith(Path.GetFileName(s_strThisExecutable), uiProcessId, iManagedThreadId);

                if (bFirstInProcess)
                {
                    // The process header includes the full command line, written once per process.
                    sb.AppendFormat("[{0},{1}] First trace message from process {2}: {3}", strTime, s_strThreadIdentification, uiProcessId, Environment.CommandLine);
                    sb.AppendLine();
                }
            }

            bool bAnnounce;
            lock (s_traceThreadsToAnnounce)
            {
                // A thread renamed through SetTraceInfoName is announced again even if it has
                // already traced.
                bAnnounce = s_traceThreadsToAnnounce.Contains(iManagedThreadId);
            }

            if (!s_bTracedYet || bAnnounce)
            {
                // A name that TrimToNull reduces to null is shown as "unnamed thread".
                string strThreadName = Thread.CurrentThread.GetTraceInfoName().TrimToNull();
                if (strThreadName == null)
                    strThreadName = "unnamed thread";
                else
                    strThreadName = "thread \"{0}\"".FormatWith(strThreadName);

                // Pool is checked before background because pool threads are also background
                // threads; both managed and native thread IDs are written.
                sb.AppendFormat("[{0},{1}] First trace message from {2} {3} (managed ID = {4}, native ID = {5}).",
                    strTime,
                    s_strThreadIdentification,
                    currentThread.IsThreadPoolThread ? "pool" : currentThread.IsBackground ? "background" : "foreground",
                    strThreadName,
                    iManagedThreadId,
                    KERNEL32.GetCurrentThreadId());
                sb.AppendLine();

                if (bAnnounce)
                {
                    lock (s_traceThreadsToAnnounce)
                    {
                        s_traceThreadsToAnnounce.Remove(iManagedThreadId);
                    }
                }

                // Further lines from this thread skip the announcement until SetTraceInfoName
                // marks it again.
                s_bTracedYet = true;
            }

            sb.AppendFormat("[{0},{1},{2}] {3}", strTime, s_strThreadIdentification, strCategory, strLine);
            sb.AppendLine();
            AppendLogFileText(sb.ToString());
        }

        #region public class TraceCategory

        /// <summary>
        /// One writer per category. Output requires that this category's Enabled is true, that
        /// TraceLogFileEnabled is true, and that the category is not in the omitted set.
        /// </summary>
        public class TraceCategory
        {
            /// <summary>
            /// One nesting level is five spaces; exception reports repeat it per level.
            /// </summary>
            protected const string LEFT_NESTING_MARGIN = "     ";
            
            protected string _strCategory = null;

            protected bool _bEnabled = true;

            /// <summary>
            /// An in-process switch only; it is not stored in the registry.
            /// </summary>
            public bool Enabled
            {
                get { return _bEnabled; }
                set { _bEnabled = value; }
            }
            
            /// <summary>
            /// Checked by every public writer before formatting, and again by WriteLine(int,
            /// string), so disabled tracing costs little.
            /// </summary>
            public bool Permitted
            {
                get
                {
                    if (true == _bEnabled && TraceInfo.TraceLogFileEnabled)
                    {
                        lock (TraceInfo.s_objProcessWideLock)
                        {
                            if (!TraceInfo.TraceLogFileOmittedCategories.Contains(this._strCategory))
                                return true;
                        }
                    }
                    return false;
                }
            }

            /// <summary>
            /// Internal, so only code in this assembly can define categories; a name that fails
            /// IsAlphaNumeric throws.
            /// </summary>
            internal TraceCategory(string strCategory)
            {
                if (!strCategory.IsAlphaNumeric())
                    throw new InvalidOperationException("Trace category names absolutely must be alphanumeric.");

                _strCategory = strCategory;
            }

            /// <summary>
            /// Walks up the stack from iMinimumCallDepthSkip, skipping frames declared by TraceInfo
            /// or TraceCategory, to name the first outside caller. The public overloads pass 2:
            /// frame 0 is this method and frame 1 is the overload, so the search starts at its
            /// caller, and wrappers such as DebugWriteLine are skipped by the loop.
            /// </summary>
            [Conditional("TRACE")]
            protected void WriteLine(int iMinimumCallDepthSkip, string strLine)
            {
                if (!this.Permitted)
                    return;

                try
                {
                    StackFrame frame = null;
                    int iCallDepth = iMinimumCallDepthSkip;
                    do
                    {
                        frame = new StackFrame(iCallDepth);
                        ++iCallDepth;
                    } while (frame.GetMethod().DeclaringType.In(typeof(TraceInfo), typeof(TraceInfo.TraceCategory)));


                    string strFunctionName = TraceInfo.GenerateStackFrameFunctionName(frame);
                    string strMessageAndFunctionName = strFunctionName + " : " + strLine;

                    // The file write and the Trace write happen under one lock, so both outputs
                    // receive lines from this process in the same order.
                    lock (TraceInfo.s_objProcessWideLock)
                    {
                        try
                        {
                            // A file failure is swallowed here so the Trace output below is still
                            // attempted.
                            TraceInfo.LogLine(_strCategory, strMessageAndFunctionName);
                        }
                        catch (Exception)
                        {
                            // At least Trace if we can
                        }

                        try
                        {
                            // Passes the category as the Trace category, which listeners usually
                            // show as a prefix.
                            Trace.WriteLine(strMessageAndFunctionName, _strCategory);
                        }
                        catch (Exception ex)
                        {
                            TraceInfo.HandleExceptionDuringTrace(ex);
                        }

                    }
                }
                catch (Exception ex)
                {
                    TraceInfo.HandleExceptionDuringTrace(ex);
                }
            }

            /// <summary>
            /// Compiled into callers only with DEBUG, then subject to TRACE and Permitted through
            /// WriteLine.
            /// </summary>
            [Conditional("DEBUG")]
            public virtual void DebugWriteLine(string strFormat, params object[] args)
            {
                this.WriteLine(strFormat, args);
            }
            
            /// <summary>
            /// Also compiled into callers only with DEBUG; it formats and writes through WriteLine
            /// immediately.
            /// </summary>
            [Conditional("DEBUG")]
            public virtual void PostedWriteLine(string strFormat, params object[] args)
            {
                this.WriteLine(strFormat, args);
            }

            /// <summary>
            /// With no arguments the text is used as is, so braces in a plain message are not
            /// treated as format items.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void WriteLine(string strFormat, params object[] args)
            {
                if (!this.Permitted)
                    return;

                string strMsg;
                if (args.Length == 0)
                    strMsg = strFormat;
                else
                    strMsg = strFormat.FormatWith(args);

                this.WriteLine(2, strMsg);
            }

            /// <summary>
            /// The condition is evaluated only when the category is permitted, and it is not passed
            /// on.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void WriteLineIf(bool bCondition, string strFormat, params object[] args)
            {
                if (this.Permitted)
                {
                    if (bCondition)
                        this.WriteLine(strFormat, args);
                }
            }

            /// <summary>
            /// Internal name for ReportException; the context message is used without format
            /// arguments.
            /// </summary>
            [Conditional("TRACE")]
            internal virtual void WriteException(Exception sourceException, string strContextMessage = null)
            {
                this.ReportException(sourceException, strContextMessage);
            }

            /// <summary>
            /// StackTrace(1) omits this method; each frame's method signature goes on its own
            /// indented line after a header.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void ReportCallstack()
            {
                if (!this.Permitted)
                    return;

                try
                {
                    StringBuilder sb = new StringBuilder();
                    
                    sb.AppendLine("CALLSTACK DUMP");

                    var stackTrace = new StackTrace(1);
                    StackFrame[] frames = stackTrace.GetFrames();

                    foreach (StackFrame frame in frames)
                    {
                        sb.Append(LEFT_NESTING_MARGIN);
                        sb.AppendLine(frame.GetMethod().ToString());
                    }

                    this.WriteLine(2, sb.ToString());
                }
                catch (Exception ex)
                {
                    TraceInfo.HandleExceptionDuringTrace(ex);
                }
            }

            /// <summary>
            /// Appends a report on sourceException and its InnerException chain to sb, then writes
            /// sb. For each exception it adds the type (Outer first, then Inner after a blank
            /// line), the message with lines trimmed and indented, the decoded HRESULT and the
            /// indented stack trace. For a ReflectionTypeLoadException it recurses into each loader
            /// exception one level deeper.
            /// </summary>
            [Conditional("TRACE")]
            private void ReportExceptionRaw(StringBuilder sb, int iIndentCount, Exception sourceException, string strSituation = null)
            {
                // Repeats the margin iIndentCount times: 1 gives 5 spaces, 2 gives 10.
                string strBaseMargin = Enumerable.Repeat(LEFT_NESTING_MARGIN, iIndentCount).Join((string)null);
                
                if (!strSituation.IsNullOrWhiteSpace())
                    sb.AppendLine(strBaseMargin + "Situation: " + strSituation);

                bool bFirst = true;
                for (Exception ex = sourceException; ex != null; ex = ex.InnerException)
                {
                    if (bFirst)
                    {
                        sb.AppendLine(strBaseMargin + "Outer Exception Type: " + ex.GetType().FullName);
                        bFirst = false;
                    }
                    else
                    {
                        sb.AppendLine();
                        sb.AppendLine(strBaseMargin + "Inner Exception Type: " + ex.GetType().FullName);
                    }

                    // Messages are split on newlines with empty lines dropped; continuation lines
                    // get one extra margin level.
                    string[] aMessage = ex.Message.TrimToEmpty().Split(StringSplitOptions.RemoveEmptyEntries, Environment.NewLine);
                    string strMessage = aMessage.Select(str => str.Trim()).Join(Environment.NewLine + strBaseMargin + LEFT_NESTING_MARGIN);
                    if (!strMessage.IsNullOrWhiteSpace())
                        sb.AppendLine(strBaseMargin + "Message: " + strMessage);

                    HRESULT hr = ex.GetHResultByReflection();
                    HResultFacility facility = hr.HRESULT_FACILITY();
                    ushort code = hr.HRESULT_CODE();
                    // HRESULTs follow the standard layout: bit 31 marks failure, bits 16–26 the
                    // facility and the low 16 bits the code. For 0x80070005 the error bit reads
                    // FAILED, the facility is 7 (FACILITY_WIN32) and the code is 5, which is then
                    // printed as a Win32ErrorCode.
                    sb.AppendFormat(strBaseMargin + "HRESULT: 0x{0:X8} (Official ID (if app.) = {1}, Error Bit = {2}, Facility = {3}, Code = {4})", (uint)hr, hr, hr.SUCCEEDED() ? "SUCCEEDED" : "FAILED", facility, facility == HResultFacility.FACILITY_WIN32 ? (Win32ErrorCode)code : (object)code);
                    sb.AppendLine();

                    string[] aStackTrace = ex.StackTrace.TrimToEmpty().Split(StringSplitOptions.RemoveEmptyEntries, Environment.NewLine);
                    string strStackTrace = aStackTrace.Select(str => (strBaseMargin + LEFT_NESTING_MARGIN + str.Trim())).Join(Environment.NewLine);
                    if (!strStackTrace.IsNullOrWhiteSpace())
                    {
                        sb.AppendLine(strBaseMargin + "Call Stack:");
                        sb.AppendLine(strStackTrace);
                    }

                    // Loader exceptions are not inner exceptions, so they are reported separately
                    // and numbered from 1.
                    if (ex is ReflectionTypeLoadException)
                    {
                        sb.AppendLine();
                        Exception[] aLoaderExceptions = (ex as ReflectionTypeLoadException).LoaderExceptions;
                        if (aLoaderExceptions.Length > 0)
                        {
                            for (int i = 0; i < aLoaderExceptions.Length; ++i)
                            {
                                sb.AppendFormat(strBaseMargin + "LOADER EXCEPTION #{0}", i + 1);
                                sb.AppendLine();
                                this.ReportExceptionRaw(sb, iIndentCount + 1, aLoaderExceptions[i], null);
                            }
                        }
                        else
                        {
                            // This line uses only the fixed margin, not strBaseMargin.
                            sb.AppendFormat(LEFT_NESTING_MARGIN + "NO LOADER EXCEPTIONS FOUND");
                        }
                        sb.AppendLine();
                    }
                }

                this.WriteLine(2, sb.ToString());
            }

            /// <summary>
            /// Writes a header line, then the details at one margin level. The context message is
            /// formatted with args and its newlines are turned into spaces, so the Situation stays
            /// on one line.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void ReportException(Exception sourceException, string strContextMessage = null, params object[] args)
            {
                if (!this.Permitted)
                    return;

                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("EXCEPTION! (see below)");
                                sb.AppendLine();
                    string strSituation = (strContextMessage == null) ? null : strContextMessage.FormatWith(args).Replace("\n", " ");

                    this.ReportExceptionRaw(sb, 1, sourceException, strSituation);
                }
                catch (Exception ex)
                {
                    TraceInfo.HandleExceptionDuringTrace(ex);
                }
            }

            /// <summary>
            /// Falls back to process.StartInfo when startInfo is null; the path comes from the
            /// process itself through GetEntryModulePath.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void ReportProcessLaunched(Process process, ProcessStartInfo startInfo = null)
            {
                if (!this.Permitted)
                    return;

                try
                {
                    if (startInfo == null)
                        startInfo = process.StartInfo;

                    this.WriteLine(2, "Process launched (ID={0}, Path=\"{1}\", Arguments=\"{2}\").".FormatWith(process.Id, process.GetEntryModulePath(), startInfo.Arguments));
                }
                catch (Exception ex)
                {
                    TraceInfo.HandleExceptionDuringTrace(ex);
                }
            }
            
            /// <summary>
            /// bExited only chooses between "exited" and "killed". The exit code is looked up by
            /// process ID.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void ReportProcessTermination(Process process, bool bExited = true)
            {
                if (!this.Permitted)
                    return;

                try
                {
                    string strArgExplained;
                    // Reading StartInfo can throw for processes this object did not start; the
                    // arguments are then shown as "n/a".
                    try
                    {
                        strArgExplained = '"' + process.StartInfo.Arguments + '"';
                    }
                    catch
                    {
                        strArgExplained = "n/a";
                    }

                    this.WriteLine(2, "Process {0} (ID={1}, ExitCode={2}, Path=\"{3}\", Arguments={4}).".FormatWith((bExited) ? "exited" : "killed", process.Id, ProcessExtensions.GetExitCodeProcess((uint)process.Id), process.GetEntryModulePath(), strArgExplained));
                }
                catch (Exception ex)
                {
                    TraceInfo.HandleExceptionDuringTrace(ex);
                }
            }
            
            /// <summary>
            /// Does not check Permitted itself; WriteLine does. The first list entry is empty, so
            /// after joining the report starts on a new line and each item is indented.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void ReportSystemVersion()
            {
                try
                {
                    List<string> lstLines = new List<string>();
                    lstLines.Add("");
                    lstLines.AddFormat("Using: " + System.Reflection.Assembly.GetExecutingAssembly().FullName);
                    lstLines.AddFormat("OS: " + Telerik.TestingFramework.Interop.Environment.FullOSName);
                    lstLines.AddFormat(".NET version: " + System.Environment.Version);

                    this.WriteLine(lstLines.Join(Environment.NewLine + LEFT_NESTING_MARGIN));
                }
                catch (Exception ex)
                {
                    TraceInfo.HandleExceptionDuringTrace(ex);
                }
            }

            /// <summary>
            /// Writes a fixed start marker through WriteLine, so the caller's function name is
            /// attached.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void StartFunctionScope()
            {
                this.WriteLine("------- Function Start -------");
            }

            /// <summary>
            /// The matching end marker for StartFunctionScope; nothing checks that the two are
            /// paired.
            /// </summary>
            [Conditional("TRACE")]
            public virtual void EndFunctionScope()
            {
                this.WriteLine("------- Function End -------");
            }
        };
        #endregion public class TraceCategory
    }
}
