using System;
using System.ComponentModel;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// This class only holds values. Fields written as const are copied into calling assemblies at
    /// compile time, so changing one requires rebuilding those assemblies, while the static
    /// readonly fields are read at run time.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// 0xFFFFFFFF passed as the process id means the parent process, not a real id. Reading it
        /// as a signed int gives -1.
        /// </summary>
        public const uint ATTACH_PARENT_PROCESS = 0xFFFFFFFF;
        /// <summary>
        /// Device name buffers are 32 characters, terminating null included.
        /// </summary>
        public const Int32 CCHDEVICENAME = 32;
        /// <summary>
        /// OR-ing this bit into an NTSTATUS value turns it into an HRESULT. That keeps NT status
        /// codes apart from Win32-derived HRESULTs that share the same low bits.
        /// </summary>
        public const uint FACILITY_NT_BIT = 0x10000000;
        public const uint IGNORE = 0;
        /// <summary>
        /// INFINITE and WAIT_FAILED share the bit pattern 0xFFFFFFFF (uint.MaxValue, or -1 as int).
        /// INFINITE is only meaningful as a timeout argument, and WAIT_FAILED only as a wait return
        /// value, so the two must not be compared across those roles.
        /// </summary>
        public const uint INFINITE = 0xFFFFFFFF;
        /// <summary>
        /// These JET sizes are counts used to size fixed buffers. They must agree with the native
        /// definitions, or marshalled structures will be misaligned.
        /// </summary>
        public const Int32 JET_BASE_NAME_LENGTH = 3;
        public const Int32 JET_cbBookmarkMost = 256;
        public const Int32 JET_cbNameMost = 64;
        public const int JET_IOPriorityNormal = 0;
        public const int JET_IOPriorityLow = 1;
        public const Int32 JET_MAX_COMPUTERNAME_LENGTH = 15;
        /// <summary>
        /// 0x80000000 is a uint literal, so unchecked is needed to reinterpret it as int.MinValue
        /// (-2147483648). With JET_MoveLast, which is int.MaxValue, it brackets the relative moves
        /// -1 and +1, so any offset between the extremes is an ordinary relative step.
        /// </summary>
        public const int JET_MoveFirst = unchecked((int)0x80000000);
        public const int JET_MovePrevious = -1;
        public const int JET_MoveNext = 1;
        /// <summary>
        /// int.MaxValue is used as the "move to the end" sentinel, so no real relative offset can
        /// reach it.
        /// </summary>
        public const int JET_MoveLast = 0x7FFFFFFF;
        public const Int32 MAX_COUNTER_PATH = 256;
        /// <summary>
        /// MAX_MODULE_NAME32 is 255, so a module-name buffer needs 256 characters to hold the
        /// terminator.
        /// </summary>
        public const Int32 MAX_MODULE_NAME32 = 255;
        /// <summary>
        /// 260 characters include the terminating null, leaving 259 usable characters in a buffer
        /// of this size.
        /// </summary>
        public const Int32 MAX_PATH = 260;
        public const Int32 MAX_TRANSACTION_DESCRIPTION_LENGTH = 64;
        public const Int32 MAX_RESOURCEMANAGER_DESCRIPTION_LENGTH = 64;
        public const Int32 MAXPNAMELEN = 32;
        public const Int32 PDH_MAX_COUNTER_NAME = 1024;
        public const Int32 PDH_MAX_COUNTER_PATH = 2048;
        public const Int32 PDH_MAX_DATASOURCE_PATH = 1024;
        public const Int32 PDH_MAX_INSTANCE_NAME = 1024;
        public const Int32 PDH_MAX_SCALE = 7;
        /// <summary>
        /// PDH scale factors are powers of ten, so valid scales run from 10^-7 to 10^7 inclusive. A
        /// value outside -7..7 is out of range.
        /// </summary>
        public const Int32 PDH_MIN_SCALE = -7;
        /// <summary>
        /// -1 in the instance count marks an object type with no instances, as opposed to zero
        /// current instances.
        /// </summary>
        public const Int32 PERF_NO_INSTANCES = -1;
        /// <summary>
        /// -1 means instances are identified by name rather than by a unique id.
        /// </summary>
        public const Int32 PERF_NO_UNIQUE_ID = -1;
        /// <summary>
        /// Severity is the top bit of an HRESULT, so a code built with SEVERITY_ERROR has the high
        /// bit set and reads as negative when taken as an int.
        /// </summary>
        public const uint SEVERITY_SUCCESS = 0;
        public const uint SEVERITY_ERROR = 1;
        /// <summary>
        /// GetExitCodeProcess reports this value while the process is running. A process that
        /// really exits with code 259 looks the same, so this value alone cannot prove the process
        /// is alive.
        /// </summary>
        public const uint STILL_ACTIVE = 259;
        /// <summary>
        /// WAIT_ABANDONED is added to the index of the mutex in multi-object waits. A result from
        /// 0x80 up to 0x80 + count - 1 means an abandoned mutex, not a failure of the wait.
        /// </summary>
        public const uint WAIT_ABANDONED = 0x00000080;
        /// <summary>
        /// This is returned by a wait call on failure. It is the same value as INFINITE, so check
        /// it only against a wait result.
        /// </summary>
        public const uint WAIT_FAILED = 0xFFFFFFFF;
        /// <summary>
        /// A wait timeout is 258 (0x102). It is distinct from WAIT_FAILED, so a timeout does not
        /// set a last-error code.
        /// </summary>
        public const uint WAIT_TIMEOUT = 258;

        /// <summary>
        /// Task dialog messages are offsets from WM_USER, so TDM_NAVIGATE_PAGE is 0x0400 + 101 =
        /// 0x0465. The offsets skip 109. These are static readonly rather than const, so they
        /// cannot be used as switch case labels or attribute arguments.
        /// </summary>
        public static readonly WindowMessageId TDM_NAVIGATE_PAGE = WindowMessageId.WM_USER + 101;
        public static readonly WindowMessageId TDM_CLICK_BUTTON = WindowMessageId.WM_USER + 102;
        public static readonly WindowMessageId TDM_SET_MARQUEE_PROGRESS_BAR = WindowMessageId.WM_USER + 103;
        public static readonly WindowMessageId TDM_SET_PROGRESS_BAR_STATE = WindowMessageId.WM_USER + 104;
        public static readonly WindowMessageId TDM_SET_PROGRESS_BAR_RANGE = WindowMessageId.WM_USER + 105;
        public static readonly WindowMessageId TDM_SET_PROGRESS_BAR_POS = WindowMessageId.WM_USER + 106;
        public static readonly WindowMessageId TDM_SET_PROGRESS_BAR_MARQUEE = WindowMessageId.WM_USER + 107;
        public static readonly WindowMessageId TDM_SET_ELEMENT_TEXT = WindowMessageId.WM_USER + 108;
        public static readonly WindowMessageId TDM_CLICK_RADIO_BUTTON = WindowMessageId.WM_USER + 110;
        public static readonly WindowMessageId TDM_ENABLE_BUTTON = WindowMessageId.WM_USER + 111;
        public static readonly WindowMessageId TDM_ENABLE_RADIO_BUTTON = WindowMessageId.WM_USER + 112;
        public static readonly WindowMessageId TDM_CLICK_VERIFICATION = WindowMessageId.WM_USER + 113;
        public static readonly WindowMessageId TDM_UPDATE_ELEMENT_TEXT = WindowMessageId.WM_USER + 114;
        public static readonly WindowMessageId TDM_SET_BUTTON_ELEVATION_REQUIRED_STATE = WindowMessageId.WM_USER + 115;
        public static readonly WindowMessageId TDM_UPDATE_ICON = WindowMessageId.WM_USER + 116;
        /// <summary>
        /// These first/last pairs are inclusive bounds for message filtering, and they alias
        /// existing enum members. Changing an alias moves every range check that uses it.
        /// </summary>
        public static readonly WindowMessageId WM_KEYFIRST = WindowMessageId.WM_KEYDOWN;
        public static readonly WindowMessageId WM_KEYLAST = WindowMessageId.WM_YOMICHAR;
        public static readonly WindowMessageId WM_IME_KEYLAST = WindowMessageId.WM_IME_COMPOSITION;
        /// <summary>
        /// WM_MOUSELAST is the horizontal wheel message, so a filter from WM_MOUSEFIRST to
        /// WM_MOUSELAST also admits horizontal wheel input.
        /// </summary>
        public static readonly WindowMessageId WM_MOUSEFIRST = WindowMessageId.WM_MOUSEMOVE;
        public static readonly WindowMessageId WM_MOUSELAST = WindowMessageId.WM_MOUSEHWHEEL;
        /// <summary>
        /// Each pair from here to WM_MM_RESERVED_LAST is an inclusive block of message numbers, for
        /// example 0x0240..0x024F, which is 16 numbers. The blocks do not overlap, so a message can
        /// be classified by range tests alone.
        /// </summary>
        public static readonly WindowMessageId WM_TOUCH = (WindowMessageId)0x0240;
        public static readonly WindowMessageId WM_TOUCHLAST = (WindowMessageId)0x024F;
        public static readonly WindowMessageId WM_TABLET_FIRST = (WindowMessageId)0x02C0;
        public static readonly WindowMessageId WM_TABLET_LAST = (WindowMessageId)0x02DF;
        public static readonly WindowMessageId WM_HANDHELDFIRST = (WindowMessageId)0x0358;
        public static readonly WindowMessageId WM_HANDHELDLAST = (WindowMessageId)0x035F;
        public static readonly WindowMessageId WM_AFXFIRST = (WindowMessageId)0x0360;
        public static readonly WindowMessageId WM_AFXLAST = (WindowMessageId)0x037F;
        public static readonly WindowMessageId WM_PENWINFIRST = (WindowMessageId)0x0380;
        public static readonly WindowMessageId WM_PENWINLAST = (WindowMessageId)0x038F;
        public static readonly WindowMessageId WM_COALESCEFIRST = (WindowMessageId)0x0390;
        public static readonly WindowMessageId WM_COALESCELAST = (WindowMessageId)0x039F;
        public static readonly WindowMessageId WM_MM_RESERVED_FIRST = (WindowMessageId)0x03A0;
        public static readonly WindowMessageId WM_MM_RESERVED_LAST = (WindowMessageId)0x03DF;
        /// <summary>
        /// WM_WININICHANGE shares its number with WM_SETTINGCHANGE, so a handler cannot tell them
        /// apart and should treat them as one message.
        /// </summary>
        public static readonly WindowMessageId WM_WININICHANGE = WindowMessageId.WM_SETTINGCHANGE;
        /// <summary>
        /// Control panel launch messages sit 0x1000 above WM_USER, at 0x1400 and 0x1401, which
        /// keeps them clear of the task dialog offsets above.
        /// </summary>
        public static readonly WindowMessageId WM_CPL_LAUNCH = WindowMessageId.WM_USER + 0x1000;
        public static readonly WindowMessageId WM_CPL_LAUNCHED = WindowMessageId.WM_USER + 0x1001;

        // Special value for current hserver.  
        public static readonly HANDLE WTS_CURRENT_SERVER = HANDLE.NULL; // ((HANDLE)NULL)
        /// <summary>
        /// Both names hold the null handle, which the WTS functions read as the local server. They
        /// are interchangeable.
        /// </summary>
        public static readonly HANDLE WTS_CURRENT_SERVER_HANDLE = HANDLE.NULL; // ((HANDLE)NULL)

        // Value to indicate the current session
        public const uint WTS_CURRENT_SESSION = 0xFFFFFFFF;

        // Value to indicate any session
        public const uint WTS_ANY_SESSION = 0xFFFFFFFE;

        // Special value for current server name.
        public const string WTS_CURRENT_SERVER_NAME = null;

        /// <summary>
        /// The identifiers here come from RegisterWindowMessage, so their values are fixed only at
        /// run time and can differ between sessions. They are assigned in this nested class's type
        /// initializer, which runs on first access to any member. Registering the same string from
        /// any process returns the same identifier, which is what lets windows in different
        /// processes agree on it.
        /// </summary>
        public static class RegisteredMessageIds
        {
            /// <summary>
            /// Registered message identifiers always fall in this inclusive range, 0xC000 through
            /// 0xFFFF. A message number in the range can be checked against the fields below, but
            /// not mapped back to its string from here.
            /// </summary>
            public static readonly WindowMessageId First = (WindowMessageId)0xc000;
            public static readonly WindowMessageId Last = (WindowMessageId)0xffff;
            /// <summary>
            /// RegisterWindowMessage returns 0 on failure, so this field can hold 0 instead of a
            /// value in the First..Last range. Compare it only with messages from the same session.
            /// </summary>
            public static readonly WindowMessageId ShellHook = USER32.RegisterWindowMessage("SHELLHOOK");
            public static readonly WindowMessageId TaskbarCreated = USER32.RegisterWindowMessage("TaskbarCreated");
        }


        /// <summary>
        /// These names are compile-time constants so that they can be used as DllImport arguments,
        /// since attribute arguments must be constant. Each name is resolved by the loader's search
        /// order at first call, not when this class loads.
        /// </summary>
        public static class ModuleNames
        {
            public const string ADVAPI32 = "advapi32.dll";
            public const string COMCTL32 = "comctl32.dll";
            public const string DWMAPI = "dwmapi.dll";
            public const string ESENT = "esent.dll";
            public const string IPHLPAPI = "iphlpapi.dll";
            public const string KERNEL32 = "kernel32.dll";
            public const string KTMW32 = "ktmw32.dll";
            public const string MSVCRT = "msvcrt.dll";
            public const string NETAPI32 = "netapi32.dll";
            public const string NTDLL = "ntdll.dll";
            public const string OLE32 = "ole32.dll";
            public const string OLEAUT32 = "oleaut32.dll";
            public const string PDH = "pdh.dll";
            public const string PSAPI = "psapi.dll";
            /// <summary>
            /// This entry names an executable, not a library, so it is for launching a process
            /// rather than for DllImport.
            /// </summary>
            public const string RUNDLL32 = "rundll32.exe";
            public const string SCRNSAVE = "scrnsave.dll";
            public const string SECUR32 = "secur32.dll";
            public const string SHELL32 = "shell32.dll";
            public const string SHLWAPI = "shlwapi.dll";
            public const string URLMON = "urlmon.dll";
            public const string USER32 = "user32.dll";
            public const string USERENV = "userenv.dll";
            public const string WINHTTP = "winhttp.dll";
            public const string WININET = "wininet.dll";
            public const string WINMM = "winmm.dll";
            public const string WS2_32 = "ws2_32.dll";
            public const string WTSAPI = "wtsapi32.dll";
            public const string SHCORE = "shcore.dll";
        }

        /// <summary>
        /// These are fixed event tracing session names. A session with one of these names is the
        /// system's own session, so starting or stopping it affects logging outside this process.
        /// </summary>
        public const string KERNEL_LOGGER_NAME = "NT Kernel Logger";
        public const string GLOBAL_LOGGER_NAME = "GlobalLogger";
        public const string EVENT_LOGGER_NAME = "EventLog";
        public const string DIAG_LOGGER_NAME = "DiagLog";

        /// <summary>
        /// EVENT_MIN and EVENT_MAX span every WinEvent code, so a hook registered with this pair
        /// receives all events.
        /// </summary>
        public const WinEventCode EVENT_MIN = WinEventCode.EVENT_SYSTEM_SOUND;
        /// <summary>
        /// 0x7FFFFFFF is the largest positive int, so EVENT_MAX stays positive and any signed range
        /// comparison against it holds.
        /// </summary>
        public const WinEventCode EVENT_MAX = unchecked ((WinEventCode)0x7FFFFFFF);

        /// <summary>
        /// Each *_END value closes an inclusive block of event codes. For example, the OEM block
        /// runs from 0x0101 through 0x01FF, which is 255 codes.
        /// </summary>
        public const WinEventCode EVENT_SYSTEM_END = (WinEventCode)0x000000FF;
        public const WinEventCode EVENT_OEM_DEFINED_START = (WinEventCode)0x00000101;
        public const WinEventCode EVENT_OEM_DEFINED_END = (WinEventCode)0x000001FF;
        public const WinEventCode EVENT_CONSOLE_END = (WinEventCode)0x000040FF;
        /// <summary>
        /// UI Automation event identifiers are mapped into 0x4E00..0x4EFF and property identifiers
        /// into 0x7500..0x75FF. A WinEvent in either block carries a UI Automation id, not a
        /// classic object event.
        /// </summary>
        public const WinEventCode EVENT_UIA_EVENTID_START = (WinEventCode)0x00004E00;
        public const WinEventCode EVENT_UIA_EVENTID_END = (WinEventCode)0x00004EFF;
        public const WinEventCode EVENT_UIA_PROPID_START = (WinEventCode)0x00007500;
        public const WinEventCode EVENT_UIA_PROPID_END = (WinEventCode)0x000075FF;
        public const WinEventCode EVENT_OBJECT_END = (WinEventCode)0x000080FF;
        /// <summary>
        /// This block, 0xA000..0xAFFF, is 4096 codes, separate from the system and object ranges
        /// above, so range tests on them never overlap it.
        /// </summary>
        public const WinEventCode EVENT_AIA_START = (WinEventCode)0x0000A000;
        public const WinEventCode EVENT_AIA_END = (WinEventCode)0x0000AFFF;

        /// <summary>
        ///  Base value of OLE error codes
        /// </summary>
        public const HRESULT OLE_E_FIRST = HRESULT.OLE_E_OLEVERB;

        /// <summary>
        ///  Last predefined value of OLE error codes
        /// </summary>
        public const HRESULT OLE_E_LAST = (HRESULT)0x800400FF;

        /// <summary>
        ///  Base value of OLE success codes
        /// </summary>
        public const HRESULT OLE_S_FIRST = HRESULT.OLE_S_USEREG;

        /// <summary>
        ///  Last predefined value of OLE success codes
        /// </summary>
        public const HRESULT OLE_S_LAST = HRESULT.WBEM_S_NEW_STYLE;

        /// <summary>
        ///  Base value of DragDrop error codes
        /// </summary>
        public const HRESULT DRAGDROP_E_FIRST = HRESULT.DRAGDROP_E_NOTREGISTERED;

        /// <summary>
        ///  Last predefined value of DragDrop error codes
        /// </summary>
        public const HRESULT DRAGDROP_E_LAST = (HRESULT)0x8004010F;

        /// <summary>
        ///  Base value of DragDrop success codes
        /// </summary>
        public const HRESULT DRAGDROP_S_FIRST = HRESULT.DRAGDROP_S_DROP;

        /// <summary>
        ///  Last predefined value of DragDrop success codes
        /// </summary>
        public const HRESULT DRAGDROP_S_LAST = (HRESULT)0x0004010F;

        /// <summary>
        /// Base value of ClassFactory error codes
        /// </summary>
        public const HRESULT CLASSFACTORY_E_FIRST = HRESULT.CLASS_E_NOAGGREGATION;

        /// <summary>
        /// Last predefined value of ClassFactory error codes
        /// </summary>
        public const HRESULT CLASSFACTORY_E_LAST = (HRESULT)0x8004011F;

        /// <summary>
        /// Base value of ClassFactory success codes
        /// </summary>
        public const HRESULT CLASSFACTORY_S_FIRST = (HRESULT)0x00040110;

        /// <summary>
        /// Last predefined value of ClassFactory success codes
        /// </summary>
        public const HRESULT CLASSFACTORY_S_LAST = (HRESULT)0x0004011F;

        /// <summary>
        /// Base value of Marshal error codes
        /// </summary>
        public const HRESULT MARSHAL_E_FIRST = (HRESULT)0x80040120;

        /// <summary>
        /// Last predefined value of Marshal error codes
        /// </summary>
        public const HRESULT MARSHAL_E_LAST = (HRESULT)0x8004012F;

        /// <summary>
        /// Base value of Marshal success codes
        /// </summary>
        public const HRESULT MARSHAL_S_FIRST = (HRESULT)0x00040120;

        /// <summary>
        /// Last predefined value of Marshal success codes
        /// </summary>
        public const HRESULT MARSHAL_S_LAST = (HRESULT)0x0004012F;

        /// <summary>
        /// Base value of DataObject error codes
        /// </summary>
        public const HRESULT DATA_E_FIRST = (HRESULT)0x80040130;

        /// <summary>
        /// Last predefined value of DataObject error codes
        /// </summary>
        public const HRESULT DATA_E_LAST = (HRESULT)0x8004013F;

        /// <summary>
        /// Base value of DataObject success codes
        /// </summary>
        public const HRESULT DATA_S_FIRST = HRESULT.DATA_S_SAMEFORMATETC;

        /// <summary>
        /// Last predefined value of DataObject success codes
        /// </summary>
        public const HRESULT DATA_S_LAST = (HRESULT)0x0004013F;

        /// <summary>
        /// Base value of View error codes
        /// </summary>
        public const HRESULT VIEW_E_FIRST = HRESULT.VIEW_E_DRAW;

        /// <summary>
        /// Last predefined value of View error codes
        /// </summary>
        public const HRESULT VIEW_E_LAST = (HRESULT)0x8004014F;

        /// <summary>
        /// Base value of View success codes
        /// </summary>
        public const HRESULT VIEW_S_FIRST = HRESULT.VIEW_S_ALREADY_FROZEN;

        /// <summary>
        /// Last predefined value of View success codes
        /// </summary>
        public const HRESULT VIEW_S_LAST = (HRESULT)0x0004014F;

        /// <summary>
        /// Base value of RegDB error codes
        /// </summary>
        public const HRESULT REGDB_E_FIRST = HRESULT.REGDB_E_READREGDB;

        /// <summary>
        /// Last predefined value of RegDB error codes
        /// </summary>
        public const HRESULT REGDB_E_LAST = (HRESULT)0x8004015F;

        /// <summary>
        /// Base value of RegDB success codes
        /// </summary>
        public const HRESULT REGDB_S_FIRST = (HRESULT)0x00040150;

        /// <summary>
        /// Last predefined value of RegDB success codes
        /// </summary>
        public const HRESULT REGDB_S_LAST = (HRESULT)0x0004015F;

        /// <summary>
        /// Base value of Category error codes
        /// </summary>
        public const HRESULT CAT_E_FIRST = HRESULT.CAT_E_CATIDNOEXIST;

        /// <summary>
        /// Last predefined value for Category error code
        /// </summary>
        public const HRESULT CAT_E_LAST = HRESULT.CAT_E_NODESCRIPTION;

        /// <summary>
        /// Last predefined value for Cluster Service error code
        /// </summary>
        public const HRESULT CS_E_LAST = HRESULT.CS_E_INTERNAL_ERROR;

        /// <summary>
        /// Base value of Cache error codes
        /// </summary>
        public const HRESULT CACHE_E_FIRST = HRESULT.CACHE_E_NOCACHE_UPDATED;

        /// <summary>
        /// Last predefined value of Cache error codes
        /// </summary>
        public const HRESULT CACHE_E_LAST = (HRESULT)0x8004017F;

        /// <summary>
        /// Base value of Cache success codes
        /// </summary>
        public const HRESULT CACHE_S_FIRST = HRESULT.CACHE_S_FORMATETC_NOTSUPPORTED;

        /// <summary>
        /// Last predefined value of Cache success codes
        /// </summary>
        public const HRESULT CACHE_S_LAST = (HRESULT)0x0004017F;

        /// <summary>
        /// Base value of OleObject error codes
        /// </summary>
        public const HRESULT OLEOBJ_E_FIRST = HRESULT.OLEOBJ_E_NOVERBS;

        /// <summary>
        /// Last predefined value of OleObject error codes
        /// </summary>
        public const HRESULT OLEOBJ_E_LAST = (HRESULT)0x8004018F;

        /// <summary>
        /// Base value of OleObject success codes
        /// </summary>
        public const HRESULT OLEOBJ_S_FIRST = HRESULT.OLEOBJ_S_INVALIDVERB;

        /// <summary>
        /// Last predefined value of OleObject success codes
        /// </summary>
        public const HRESULT OLEOBJ_S_LAST = (HRESULT)0x0004018F;

        /// <summary>
        /// Base value of ClientSite error codes
        /// </summary>
        public const HRESULT CLIENTSITE_E_FIRST = (HRESULT)0x80040190;

        /// <summary>
        /// Last predefined value of ClientSite error codes
        /// </summary>
        public const HRESULT CLIENTSITE_E_LAST = (HRESULT)0x8004019F;

        /// <summary>
        /// Base value of ClientSite success codes
        /// </summary>
        public const HRESULT CLIENTSITE_S_FIRST = (HRESULT)0x00040190;

        /// <summary>
        /// Last predefined value of ClientSite success codes
        /// </summary>
        public const HRESULT CLIENTSITE_S_LAST = (HRESULT)0x0004019F;

        /// <summary>
        /// Base value of Inplace error codes
        /// </summary>
        public const HRESULT INPLACE_E_FIRST = HRESULT.INPLACE_E_NOTUNDOABLE;

        /// <summary>
        /// Last predefined value of Inplace error codes
        /// </summary>
        public const HRESULT INPLACE_E_LAST = (HRESULT)0x800401AF;

        /// <summary>
        /// Base value of Inplace success codes
        /// </summary>
        public const HRESULT INPLACE_S_FIRST = HRESULT.INPLACE_S_TRUNCATED;

        /// <summary>
        /// Last predefined value of Inplace success codes
        /// </summary>
        public const HRESULT INPLACE_S_LAST = (HRESULT)0x000401AF;

        /// <summary>
        /// Base value of Enumeration error codes
        /// </summary>
        public const HRESULT ENUM_E_FIRST = (HRESULT)0x800401B0;

        /// <summary>
        /// Last predefined value of Enumeration error codes
        /// </summary>
        public const HRESULT ENUM_E_LAST = (HRESULT)0x800401BF;

        /// <summary>
        /// Base value of Enumeration success codes
        /// </summary>
        public const HRESULT ENUM_S_FIRST = (HRESULT)0x000401B0;

        /// <summary>
        /// Last predefined value of Enumeration success codes
        /// </summary>
        public const HRESULT ENUM_S_LAST = (HRESULT)0x000401BF;

        /// <summary>
        /// Base value of Convert error codes
        /// </summary>
        public const HRESULT CONVERT10_E_FIRST = HRESULT.CONVERT10_E_OLESTREAM_GET;

        /// <summary>
        /// Last predefined value of Convert error codes
        /// </summary>
        public const HRESULT CONVERT10_E_LAST = (HRESULT)0x800401CF;

        /// <summary>
        /// Base value of Convert success codes
        /// </summary>
        public const HRESULT CONVERT10_S_FIRST = HRESULT.CONVERT10_S_NO_PRESENTATION;

        /// <summary>
        /// Last predefined value of Convert success codes
        /// </summary>
        public const HRESULT CONVERT10_S_LAST = (HRESULT)0x000401CF;

        /// <summary>
        /// Base value of Clipboard error codes
        /// </summary>
        public const HRESULT CLIPBRD_E_FIRST = HRESULT.CLIPBRD_E_CANT_OPEN;

        /// <summary>
        /// Last predefined value of Clipboard error codes
        /// </summary>
        public const HRESULT CLIPBRD_E_LAST = (HRESULT)0x800401DF;

        /// <summary>
        /// Base value of Clipboard success codes
        /// </summary>
        public const HRESULT CLIPBRD_S_FIRST = (HRESULT)0x000401D0;

        /// <summary>
        /// Last predefined value of Clipboard success codes
        /// </summary>
        public const HRESULT CLIPBRD_S_LAST = (HRESULT)0x000401DF;

        /// <summary>
        /// Base value of Moniker error codes
        /// </summary>
        public const HRESULT MK_E_FIRST = HRESULT.MK_E_CONNECTMANUALLY;

        /// <summary>
        /// Last predefined value of Moniker error codes
        /// </summary>
        public const HRESULT MK_E_LAST = HRESULT.MK_E_ENUMERATION_FAILED;

        /// <summary>
        /// Base value of Moniker success codes
        /// </summary>
        public const HRESULT MK_S_FIRST = (HRESULT)0x000401E0;

        /// <summary>
        /// Last predefined value of Moniker success codes
        /// </summary>
        public const HRESULT MK_S_LAST = (HRESULT)0x000401EF;

        /// <summary>
        /// Base value for Ole COM Initialization / Uninitialization error codes
        /// </summary>
        public const HRESULT CO_E_FIRST = HRESULT.CO_E_NOTINITIALIZED;

        /// <summary>
        /// Last predefined value for Ole COM Initialization / Uninitialization error codes
        /// </summary>
        public const HRESULT CO_E_LAST = HRESULT.CO_E_RELEASED;

        /// <summary>
        /// Base value for Ole COM Initialization / Uninitialization success codes
        /// </summary>
        public const HRESULT CO_S_FIRST = (HRESULT)0x000401F0;

        /// <summary>
        /// Last predefined value for Ole COM Initialization / Uninitialization success codes
        /// </summary>
        public const HRESULT CO_S_LAST = (HRESULT)0x000401FF;

        /// <summary>
        /// Base value for Event error codes
        /// </summary>
        public const HRESULT EVENT_E_FIRST = (HRESULT)0x80040200;

        /// <summary>
        /// Last predefined value for Event error codes
        /// </summary>
        public const HRESULT EVENT_E_LAST = (HRESULT)0x8004021F;

        /// <summary>
        /// Base value for Event success codes
        /// </summary>
        public const HRESULT EVENT_S_FIRST = HRESULT.EVENT_S_SOME_SUBSCRIBERS_FAILED;

        /// <summary>
        /// Last predefined value for Event success codes
        /// </summary>
        public const HRESULT EVENT_S_LAST = (HRESULT)0x0004021F;

        /// <summary>
        /// Base value of XACT error codes
        /// </summary>
        public const HRESULT XACT_E_FIRST = HRESULT.XACT_E_ALREADYOTHERSINGLEPHASE;

        /// <summary>
        /// Last predefined value of XACT error codes
        /// </summary>
        public const HRESULT XACT_E_LAST = HRESULT.XACT_E_PULL_COMM_FAILURE;

        /// <summary>
        /// Base value of XACT success codes
        /// </summary>
        public const HRESULT XACT_S_FIRST = HRESULT.XACT_S_ASYNC;

        /// <summary>
        /// Last predefined value of XACT success codes
        /// </summary>
        public const HRESULT XACT_S_LAST = HRESULT.XACT_S_LASTRESOURCEMANAGER;

        /// <summary>
        /// Base value of Context Management error codes
        /// </summary>
        public const HRESULT CONTEXT_E_FIRST = (HRESULT)0x8004E000;

        /// <summary>
        /// Last predefined value of Context Management error codes
        /// </summary>
        public const HRESULT CONTEXT_E_LAST = HRESULT.CO_E_ISOLEVELMISMATCH;

        /// <summary>
        /// Base value of Context Management success codes
        /// </summary>
        public const HRESULT CONTEXT_S_FIRST = (HRESULT)0x0004E000;

        /// <summary>
        /// Last predefined value of Context Management success codes
        /// </summary>
        public const HRESULT CONTEXT_S_LAST = (HRESULT)0x0004E02F;


        /// <summary>
        /// IIDs.
        /// </summary>
        public static class Guids
        {
            /// <summary>
            /// CLSID of FileOpenDialog.
            /// </summary>
            public const string FileOpenDialogGuid = "DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7";

            /// <summary>
            /// CLSID of FileOperation.
            /// </summary>
            public const string FileOperationGuid = "3ad05575-8857-4850-9277-11b85bdb8e09";

            /// <summary>
            /// CLSID of FileSaveDialog.
            /// </summary>
            public const string FileSaveDialogGuid = "C0B4E2F3-BA21-4773-8DBA-335EC946EB8B";

            /// <summary>
            /// BHID_SFObject
            /// </summary>
            public static readonly Guid BHID_SFObject = new Guid("3981e224-f559-11d3-8e3a-00c04f6837d5");

            /// <summary>
            /// BHID_SFUIObject
            /// </summary>
            public static readonly Guid BHID_SFUIObject = new Guid("3981e225-f559-11d3-8e3a-00c04f6837d5");

            /// <summary>
            /// BHID_SFViewObject
            /// </summary>
            public static readonly Guid BHID_SFViewObject = new Guid("3981e226-f559-11d3-8e3a-00c04f6837d5");

            /// <summary>
            /// BHID_Storage
            /// </summary>
            public static readonly Guid BHID_Storage = new Guid("3981e227-f559-11d3-8e3a-00c04f6837d5");

            /// <summary>
            /// BHID_Stream
            /// </summary>
            public static readonly Guid BHID_Stream = new Guid("1CEBB3AB-7C10-499a-A417-92CA16C4CB83");

            /// <summary>
            /// BHID_LinkTargetItem
            /// </summary>
            public static readonly Guid BHID_LinkTargetItem = new Guid("3981e228-f559-11d3-8e3a-00c04f6837d5");

            /// <summary>
            /// BHID_StorageEnum
            /// </summary>
            public static readonly Guid BHID_StorageEnum = new Guid("4621A4E3-F0D6-4773-8A9C-46E77B174840");

            /// <summary>
            /// BHID_Transfer
            /// </summary>
            public static readonly Guid BHID_Transfer = new Guid("5D080304-FE2C-48fc-84CE-CF620B0F3C53");

            /// <summary>
            /// BHID_PropertyStore
            /// </summary>
            public static readonly Guid BHID_PropertyStore = new Guid("0384e1a4-1523-439c-a4c8-ab911052f586");

            /// <summary>
            /// BHID_ThumbnailHandler
            /// </summary>
            public static readonly Guid BHID_ThumbnailHandler = new Guid("7b2e650a-8e20-4f4a-b09e-6597afc72fb0");

            /// <summary>
            /// BHID_EnumItems
            /// </summary>
            public static readonly Guid BHID_EnumItems = new Guid("94f60519-2850-4924-aa5a-d15e84868039");

            /// <summary>
            /// BHID_DataObject
            /// </summary>
            public static readonly Guid BHID_DataObject = new Guid("B8C0BD9F-ED24-455c-83E6-D5390C4FE8C4");

            /// <summary>
            /// BHID_AssociationArray
            /// </summary>
            public static readonly Guid BHID_AssociationArray = new Guid("bea9ef17-82f1-4f60-9284-4f8db75c3be9");

            /// <summary>
            /// BHID_Filter
            /// </summary>
            public static readonly Guid BHID_Filter = new Guid("38d08778-f557-4690-9ebf-ba54706ad8f7");

            /// <summary>
            /// BHID_EnumAssocHandlers
            /// </summary>
            public static readonly Guid BHID_EnumAssocHandlers = new Guid("b8ab0b9c-c2ec-4f7a-918d-314900e6280a");

            /// <summary>
            /// CLSID_FileOpenDialog
            /// </summary>
            public static readonly Guid CLSID_FileOpenDialog = new Guid("DC1C5A9C-E88A-4dde-A5A1-60F82A20AEF7");

            /// <summary>
            /// CLSID_FileOperation
            /// </summary>
            public static readonly Guid CLSID_FileOperation = new Guid("3ad05575-8857-4850-9277-11b85bdb8e09");

            /// <summary>
            /// CLSID_FileSaveDialog
            /// </summary>
            public static readonly Guid CLSID_FileSaveDialog = new Guid("C0B4E2F3-BA21-4773-8DBA-335EC946EB8B");

            /// <summary>
            /// CLSID_WbemQuery
            /// </summary>
            public static readonly Guid CLSID_WbemQuery = new Guid("EAC8A024-21E2-4523-AD73-A71A0AA2F56A");

            /// <summary>
            /// FOLDERID_ComputerFolder
            /// </summary>
            public static readonly Guid FOLDERID_ComputerFolder = new Guid("0AC0837C-BBF8-452A-850D-79D08E667CA7");

            /// <summary>
            /// FOLDERID_Desktop
            /// </summary>
            public static readonly Guid FOLDERID_Desktop = new Guid("B4BFCC3A-DB2C-424C-B029-7FE99A87C641");

            /// <summary>
            /// IID_IAdviseSink
            /// </summary>
            public static readonly Guid IID_IAdviseSink = new Guid("0000010f-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IBindCtx
            /// </summary>
            public static readonly Guid IID_IBindCtx = new Guid("0000000e-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IContextMenu
            /// </summary>
            public static readonly Guid IID_IContextMenu = new Guid("000214e4-0000-0000-c000-000000000046");

            /// <summary>
            /// IID_IDataObject
            /// </summary>
            public static readonly Guid IID_IDataObject = new Guid("0000010e-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IDispatch
            /// </summary>
            public static readonly Guid IID_IDispatch = new Guid("00020400-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IDownloadManager
            /// </summary>
            public static readonly Guid IID_IDownloadManager = new Guid("988934A4-064B-11D3-BB80-00104B35E7F9");

            /// <summary>
            /// IID_IDropTarget
            /// </summary>
            public static readonly Guid IID_IDropTarget = new Guid("00000122-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IEnumFORMATETC
            /// </summary>
            public static readonly Guid IID_IEnumFORMATETC = new Guid("00000103-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IEnumIDList
            /// </summary>
            public static readonly Guid IID_IEnumIDList = new Guid("000214F2-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IEnumShellItems
            /// </summary>
            public static readonly Guid IID_IEnumShellItems = new Guid("70629033-e363-4a28-a567-0db78006e6d7");

            /// <summary>
            /// IID_IEnumSTATDATA
            /// </summary>
            public static readonly Guid IID_IEnumSTATDATA = new Guid("00000105-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IFileDialog
            /// </summary>
            public static readonly Guid IID_IFileDialog = new Guid("42f85136-db7e-439c-85f1-e4075d135fc8");

            /// <summary>
            /// IID_IFileDialogEvents
            /// </summary>
            public static readonly Guid IID_IFileDialogEvents = new Guid("973510db-7d7f-452b-8975-74a85828d354");

            /// <summary>
            /// IID_IFileOperation
            /// </summary>
            public static readonly Guid IID_IFileOperation = new Guid("947aab5f-0a5c-4c13-b4d6-4bf7836fc9f8");

            /// <summary>
            /// IID_IFileOperationProgressSink
            /// </summary>
            public static readonly Guid IID_IFileOperationProgressSink = new Guid("04b0f1a7-9490-44bc-96e1-4296a31252e2");

            /// <summary>
            /// IID_IFileSaveDialog
            /// </summary>
            public static readonly Guid IID_IFileSaveDialog = new Guid("84bccd23-5fde-4cdb-aea4-af64b83d78ab");

            /// <summary>
            /// IID_IInternetSecurityManager
            /// </summary>
            public static readonly Guid IID_IInternetSecurityManager = new Guid("79eac9ee-baf9-11ce-8c82-00aa004ba90b");

            /// <summary>
            /// IID_IInternetSecurityManagerEx2
            /// </summary>
            public static readonly Guid IID_IInternetSecurityManagerEx2 = new Guid("F1E50292-A795-4117-8E09-2B560A72AC60");

            /// <summary>
            /// IID_IMalloc
            /// </summary>
            public static readonly Guid IID_IMalloc = new Guid("00000002-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IModalWindow
            /// </summary>
            public static readonly Guid IID_IModalWindow = new Guid("b4db1657-70d7-485e-8e3e-6fcb5a5c1802");

            /// <summary>
            /// IID_IMoniker
            /// </summary>
            public static readonly Guid IID_IMoniker = new Guid("0000000f-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IPropertyDescriptionList
            /// </summary>
            public static readonly Guid IID_IPropertyDescriptionList = new Guid("1f9fc1d0-c39b-4b26-817f-011967d3440e");

            /// <summary>
            /// IID_IPropertyStore
            /// </summary>
            public static readonly Guid IID_IPropertyStore = new Guid("886d8eeb-8cf2-4446-8d02-cdba1dbdcf99");

            /// <summary>
            /// IID_IRecordInfo
            /// </summary>
            public static readonly Guid IID_IRecordInfo = new Guid("0000002F-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IShellFolder
            /// </summary>
            public static readonly Guid IID_IShellFolder = new Guid("000214E6-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IShellItem
            /// </summary>
            public static readonly Guid IID_IShellItem = new Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe");

            /// <summary>
            /// IID_IShellItem2
            /// </summary>
            public static readonly Guid IID_IShellItem2 = new Guid("7e9fb0d3-919f-4307-ab2e-9b1860310c93");

            /// <summary>
            /// IID_IShellItemArray
            /// </summary>
            public static readonly Guid IID_IShellItemArray = new Guid("b63ea76d-1f85-456f-a19c-48159efa858b");

            /// <summary>
            /// IID_IShellItemFilter
            /// </summary>
            public static readonly Guid IID_IShellItemFilter = new Guid("2659B475-EEB8-48b7-8F07-B378810F48CF");

            /// <summary>
            /// IID_IShellLinkA
            /// </summary>
            public static readonly Guid IID_IShellLinkA = new Guid("000214EE-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IShellLinkW
            /// </summary>
            public static readonly Guid IID_IShellLinkW = new Guid("000214F9-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_ITypeInfo
            /// </summary>
            public static readonly Guid IID_ITypeInfo = new Guid("00020401-0000-0000-C000-000000000046");

            /// <summary>
            /// IID_IWbemClassObject
            /// </summary>
            public static readonly Guid IID_IWbemClassObject = new Guid("dc12a681-737f-11cf-884d-00aa004b2e24");

            /// <summary>
            /// IID_IWbemContext
            /// </summary>
            public static readonly Guid IID_IWbemContext = new Guid("44aca674-e8fc-11d0-a07c-00c04fb68820");

            /// <summary>
            /// IID_IWbemLocator
            /// </summary>
            public static readonly Guid IID_IWbemLocator = new Guid("dc12a687-737f-11cf-884d-00aa004b2e24");

            /// <summary>
            /// IID_IWbemQualifierSet
            /// </summary>
            public static readonly Guid IID_IWbemQualifierSet = new Guid("dc12a680-737f-11cf-884d-00aa004b2e24");

            /// <summary>
            /// IID_IWbemQuery
            /// </summary>
            public static readonly Guid IID_IWbemQuery = new Guid("81166f58-dd98-11d3-a120-00105a1f515a");

            /// <summary>
            /// IID_IWbemServices
            /// </summary>
            public static readonly Guid IID_IWbemServices = new Guid("9556dc99-828c-11cf-a37e-00aa003240c7");
        }

        /// <summary>
        /// IIDs.
        /// </summary>
        public static class InterfaceGuidStrings
        {
            /// <summary>
            /// IID_IAdviseSink
            /// </summary>
            public const string IAdviseSink = "0000010f-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IBindCtx
            /// </summary>
            public const string IBindCtx = "0000000e-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IContextMenu
            /// </summary>
            public const string IContextMenu = "000214e4-0000-0000-c000-000000000046";

            /// <summary>
            /// IID_IDataObject
            /// </summary>
            public const string IDataObject = "0000010e-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IDispatch
            /// </summary>
            public const string IDispatch = "00020400-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IDownloadManager
            /// </summary>
            public const string IDownloadManager = "988934A4-064B-11D3-BB80-00104B35E7F9";

            /// <summary>
            /// IID_IDropTarget
            /// </summary>
            public const string IDropTarget = "00000122-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IEnumFORMATETC
            /// </summary>
            public const string IEnumFORMATETC = "00000103-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IEnumIDList
            /// </summary>
            public const string IEnumIDList = "000214F2-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IEnumShellItems
            /// </summary>
            public const string IEnumShellItems = "70629033-e363-4a28-a567-0db78006e6d7";

            /// <summary>
            /// IID_IEnumSTATDATA
            /// </summary>
            public const string IEnumSTATDATA = "00000105-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IFileDialog
            /// </summary>
            public const string IFileDialog = "42f85136-db7e-439c-85f1-e4075d135fc8";

            /// <summary>
            /// IID_IFileDialogEvents
            /// </summary>
            public const string IFileDialogEvents = "973510db-7d7f-452b-8975-74a85828d354";

            /// <summary>
            /// IID_IFileOperation
            /// </summary>
            public const string IFileOperation = "947aab5f-0a5c-4c13-b4d6-4bf7836fc9f8";

            /// <summary>
            /// IID_IFileOperationProgressSink
            /// </summary>
            public const string IFileOperationProgressSink = "04b0f1a7-9490-44bc-96e1-4296a31252e2";

            /// <summary>
            /// IID_IFileSaveDialog
            /// </summary>
            public const string IFileSaveDialog = "84bccd23-5fde-4cdb-aea4-af64b83d78ab";

            /// <summary>
            /// IID_IInternetSecurityManager
            /// </summary>
            public const string IInternetSecurityManager = "79eac9ee-baf9-11ce-8c82-00aa004ba90b";

            /// <summary>
            /// IID_IInternetSecurityManagerEx2
            /// </summary>
            public const string IInternetSecurityManagerEx2 = "F1E50292-A795-4117-8E09-2B560A72AC60";

            /// <summary>
            /// IID_IMalloc
            /// </summary>
            public const string IMalloc = "00000002-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IModalWindow
            /// </summary>
            public const string IModalWindow = "b4db1657-70d7-485e-8e3e-6fcb5a5c1802";

            /// <summary>
            /// IID_IMoniker
            /// </summary>
            public const string IMoniker = "0000000f-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IPropertyDescriptionList
            /// </summary>
            public const string IPropertyDescriptionList = "1f9fc1d0-c39b-4b26-817f-011967d3440e";

            /// <summary>
            /// IID_IPropertyStore
            /// </summary>
            public const string IPropertyStore = "886d8eeb-8cf2-4446-8d02-cdba1dbdcf99";

            /// <summary>
            /// IID_IRecordInfo
            /// </summary>
            public const string IRecordInfo = "0000002F-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IShellFolder
            /// </summary>
            public const string IShellFolder = "000214E6-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IShellItem
            /// </summary>
            public const string IShellItem = "43826d1e-e718-42ee-bc55-a1e261c37bfe";

            /// <summary>
            /// IID_IShellItem2
            /// </summary>
            public const string IShellItem2 = "7e9fb0d3-919f-4307-ab2e-9b1860310c93";

            /// <summary>
            /// IID_IShellItemArray
            /// </summary>
            public const string IShellItemArray = "b63ea76d-1f85-456f-a19c-48159efa858b";

            /// <summary>
            /// IID_IShellItemFilter
            /// </summary>
            public const string IShellItemFilter = "2659B475-EEB8-48b7-8F07-B378810F48CF";

            /// <summary>
            /// IID_IShellLinkA
            /// </summary>
            public const string IShellLinkA = "000214EE-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IShellLinkW
            /// </summary>
            public const string IShellLinkW = "000214F9-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_ITypeInfo
            /// </summary>
            public const string ITypeInfo = "00020401-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IUnknown
            /// </summary>
            public const string IUnknown = "00000000-0000-0000-C000-000000000046";

            /// <summary>
            /// IID_IUri
            /// </summary>
            public const string IUri = "A39EE748-6A27-4817-A6F2-13914BEF5890";

            /// <summary>
            /// IID_IWbemClassObject
            /// </summary>
            public const string IWbemClassObject = "dc12a681-737f-11cf-884d-00aa004b2e24";

            /// <summary>
            /// IID_IWbemContext
            /// </summary>
            public const string IWbemContext = "44aca674-e8fc-11d0-a07c-00c04fb68820";

            /// <summary>
            /// IID_IWbemLocator
            /// </summary>
            public const string IWbemLocator = "dc12a687-737f-11cf-884d-00aa004b2e24";

            /// <summary>
            /// IID_IWbemQualifierSet
            /// </summary>
            public const string IWbemQualifierSet = "dc12a680-737f-11cf-884d-00aa004b2e24";

            /// <summary>
            /// IID_IWbemQuery
            /// </summary>
            public const string IWbemQuery = "81166f58-dd98-11d3-a120-00105a1f515a";

            /// <summary>
            /// IID_IWbemServices
            /// </summary>
            public const string IWbemServices = "9556dc99-828c-11cf-a37e-00aa003240c7";
        }
    }
}
