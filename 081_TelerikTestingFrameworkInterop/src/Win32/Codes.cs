using System;

namespace Telerik.TestingFramework.Interop.Win32
{
    // Scalar Win32 types and code lists, with the values of the Windows SDK headers.

    /// <summary>COM status code (winerror.h); bit 31 is the severity.</summary>
    public enum HRESULT : uint
    {
        S_OK = 0x00000000,
        S_FALSE = 0x00000001,
        E_NOTIMPL = 0x80004001,
        E_NOINTERFACE = 0x80004002,
        E_POINTER = 0x80004003,
        E_ABORT = 0x80004004,
        E_FAIL = 0x80004005,
        E_UNEXPECTED = 0x8000FFFF,
        E_ACCESSDENIED = 0x80070005,
        E_HANDLE = 0x80070006,
        E_OUTOFMEMORY = 0x8007000E,
        E_INVALIDARG = 0x80070057,
        OLE_E_OLEVERB = 0x80040000,
        OLE_S_USEREG = 0x00040000,
        WBEM_S_NEW_STYLE = 0x000400FF,
        DRAGDROP_E_NOTREGISTERED = 0x80040100,
        DRAGDROP_S_DROP = 0x00040100,
        CLASS_E_NOAGGREGATION = 0x80040110,
        DATA_S_SAMEFORMATETC = 0x00040130,
        VIEW_E_DRAW = 0x80040140,
        VIEW_S_ALREADY_FROZEN = 0x00040140,
        REGDB_E_READREGDB = 0x80040150,
        CAT_E_CATIDNOEXIST = 0x80040160,
        CAT_E_NODESCRIPTION = 0x80040161,
        CS_E_INTERNAL_ERROR = 0x8004016F,
        CACHE_E_NOCACHE_UPDATED = 0x80040170,
        CACHE_S_FORMATETC_NOTSUPPORTED = 0x00040170,
        OLEOBJ_E_NOVERBS = 0x80040180,
        OLEOBJ_S_INVALIDVERB = 0x00040180,
        INPLACE_E_NOTUNDOABLE = 0x800401A0,
        INPLACE_S_TRUNCATED = 0x000401A0,
        CONVERT10_E_OLESTREAM_GET = 0x800401C0,
        CONVERT10_S_NO_PRESENTATION = 0x000401C0,
        CLIPBRD_E_CANT_OPEN = 0x800401D0,
        MK_E_CONNECTMANUALLY = 0x800401E0,
        MK_E_ENUMERATION_FAILED = 0x800401EF,
        CO_E_NOTINITIALIZED = 0x800401F0,
        CO_E_RELEASED = 0x800401FF,
        EVENT_S_SOME_SUBSCRIBERS_FAILED = 0x00040200,
        XACT_E_ALREADYOTHERSINGLEPHASE = 0x8004D000,
        XACT_E_PULL_COMM_FAILURE = 0x8004D02B,
        XACT_S_ASYNC = 0x0004D000,
        XACT_S_LASTRESOURCEMANAGER = 0x0004D010,
        CO_E_ISOLEVELMISMATCH = 0x8004E02F,
    }

    /// <summary>NT status code (ntstatus.h); the top two bits give the severity.</summary>
    public enum NTSTATUS : uint
    {
        STATUS_SUCCESS = 0x00000000,
        STATUS_BUFFER_OVERFLOW = 0x80000005,
        STATUS_NO_MORE_ENTRIES = 0x8000001A,
        STATUS_INVALID_HANDLE = 0xC0000008,
        STATUS_INVALID_PARAMETER = 0xC000000D,
        STATUS_ACCESS_DENIED = 0xC0000022,
        STATUS_BUFFER_TOO_SMALL = 0xC0000023,
        STATUS_INFO_LENGTH_MISMATCH = 0xC0000004,
    }

    /// <summary>System error codes (winerror.h), as returned by GetLastError.</summary>
    public enum Win32ErrorCode : uint
    {
        ERROR_SUCCESS = 0,
        ERROR_FILE_NOT_FOUND = 2,
        ERROR_PATH_NOT_FOUND = 3,
        ERROR_ACCESS_DENIED = 5,
        ERROR_INVALID_HANDLE = 6,
        ERROR_NOT_ENOUGH_MEMORY = 8,
        ERROR_INVALID_PARAMETER = 87,
        ERROR_INSUFFICIENT_BUFFER = 122,
        ERROR_NO_DATA = 232,
        WAIT_TIMEOUT = 258,
        ERROR_MORE_DATA = 234,
        ERROR_NO_MORE_ITEMS = 259,
        ERROR_FILE_INVALID = 1006,
    }

    /// <summary>Registry value types (winnt.h REG_*), as RegQueryValueEx reports and RegSetValueEx takes them.</summary>
    public enum RegistryValueType : uint
    {
        REG_NONE = 0,
        REG_SZ = 1,
        REG_EXPAND_SZ = 2,
        REG_BINARY = 3,
        REG_DWORD = 4,
        REG_DWORD_BIG_ENDIAN = 5,
        REG_LINK = 6,
        REG_MULTI_SZ = 7,
        REG_QWORD = 11,
    }

    /// <summary>PDH status codes (pdhmsg.h). The top two bits are the severity.</summary>
    public enum PDH_STATUS : uint
    {
        ERROR_SUCCESS = 0x00000000,
        PDH_CSTATUS_NEW_DATA = 0x00000001,
        InformationalMask = 0x40000000,
        WarningMask = 0x80000000,
        ErrorMask = 0xC0000000,
        PDH_CSTATUS_NO_MACHINE = 0x800007D0,
        PDH_CSTATUS_NO_INSTANCE = 0x800007D1,
        PDH_MORE_DATA = 0x800007D2,
        PDH_CSTATUS_ITEM_NOT_VALIDATED = 0x800007D3,
        PDH_RETRY = 0x800007D4,
        PDH_NO_DATA = 0x800007D5,
        PDH_CALC_NEGATIVE_DENOMINATOR = 0x800007D6,
        PDH_CALC_NEGATIVE_TIMEBASE = 0x800007D7,
        PDH_CALC_NEGATIVE_VALUE = 0x800007D8,
        PDH_CSTATUS_NO_OBJECT = 0xC0000BB8,
        PDH_CSTATUS_NO_COUNTER = 0xC0000BB9,
        PDH_CSTATUS_INVALID_DATA = 0xC0000BBA,
        PDH_INVALID_HANDLE = 0xC0000BBC,
        PDH_INVALID_ARGUMENT = 0xC0000BBD,
        PDH_CSTATUS_BAD_COUNTERNAME = 0xC0000BC0,
        PDH_INSUFFICIENT_BUFFER = 0xC0000BC2,
        PDH_INVALID_DATA = 0xC0000BC6,
    }

    /// <summary>Window message ids (winuser.h).</summary>
    public enum WindowMessageId : uint
    {
        WM_NULL = 0x0000,
        WM_SETTINGCHANGE = 0x001A,
        WM_KEYDOWN = 0x0100,
        WM_KEYUP = 0x0101,
        WM_CHAR = 0x0102,
        WM_YOMICHAR = 0x0108,
        WM_IME_COMPOSITION = 0x010F,
        WM_MOUSEMOVE = 0x0200,
        WM_LBUTTONDOWN = 0x0201,
        WM_LBUTTONUP = 0x0202,
        WM_MOUSEWHEEL = 0x020A,
        WM_MOUSEHWHEEL = 0x020E,
        WM_USER = 0x0400,
        /// <summary>WM_USER: the first message a window class defines for itself.</summary>
        User = WM_USER,
        WM_APP = 0x8000,
    }

    /// <summary>WinEvent ids (winuser.h).</summary>
    public enum WinEventCode : uint
    {
        EVENT_SYSTEM_SOUND = 0x0001,
        EVENT_SYSTEM_FOREGROUND = 0x0003,
        EVENT_OBJECT_CREATE = 0x8000,
        EVENT_OBJECT_DESTROY = 0x8001,
    }

    /// <summary>Locale id: language id in the low word, sort id above it.</summary>
    public enum LCID : uint
    {
        LOCALE_NEUTRAL = 0x0000,
        LOCALE_INVARIANT = 0x007F,
        LOCALE_USER_DEFAULT = 0x0400,
        LOCALE_SYSTEM_DEFAULT = 0x0800,
    }

    /// <summary>Language id: primary language in the low 10 bits, sublanguage in the top 6.</summary>
    public enum LANGID : ushort
    {
        LANG_NEUTRAL = 0x0000,
        LANG_INVARIANT = 0x007F,
        LANG_USER_DEFAULT = 0x0400,
        LANG_SYSTEM_DEFAULT = 0x0800,
        ENGLISH_US = 0x0409,
    }

    public enum PrimaryLanguageId : ushort
    {
        LANG_NEUTRAL = 0x00,
        LANG_INVARIANT = 0x7F,
        LANG_GERMAN = 0x07,
        LANG_ENGLISH = 0x09,
        LANG_FRENCH = 0x0C,
    }

    public enum SubLanguageId : ushort
    {
        SUBLANG_NEUTRAL = 0x00,
        SUBLANG_DEFAULT = 0x01,
        SUBLANG_SYS_DEFAULT = 0x02,
        SUBLANG_ENGLISH_UK = 0x02,
    }

    /// <summary>The one-byte BOOLEAN of the native API.</summary>
    public enum BOOLEAN : byte
    {
        FALSE = 0,
        TRUE = 1,
    }

    /// <summary>Dispatch member id.</summary>
    public enum DISPID : int
    {
        DISPID_UNKNOWN = -1,
        DISPID_VALUE = 0,
        DISPID_PROPERTYPUT = -3,
        DISPID_NEWENUM = -4,
    }

    /// <summary>VARIANT type tags (wtypes.h).</summary>
    public enum VARTYPE : ushort
    {
        VT_EMPTY = 0, VT_NULL = 1, VT_I2 = 2, VT_I4 = 3, VT_R4 = 4, VT_R8 = 5, VT_CY = 6, VT_DATE = 7,
        VT_BSTR = 8, VT_DISPATCH = 9, VT_ERROR = 10, VT_BOOL = 11, VT_VARIANT = 12, VT_UNKNOWN = 13,
        VT_DECIMAL = 14, VT_I1 = 16, VT_UI1 = 17, VT_UI2 = 18, VT_UI4 = 19, VT_I8 = 20, VT_UI8 = 21,
        VT_INT = 22, VT_UINT = 23, VT_LPSTR = 30, VT_LPWSTR = 31, VT_RECORD = 36,
        VT_ARRAY = 0x2000, VT_BYREF = 0x4000,
    }

    /// <summary>WMI property types (wbemcli.h).</summary>
    public enum CIMTYPE : int
    {
        CIM_ILLEGAL = 0xfff, CIM_EMPTY = 0, CIM_SINT8 = 16, CIM_UINT8 = 17, CIM_SINT16 = 2, CIM_UINT16 = 18,
        CIM_SINT32 = 3, CIM_UINT32 = 19, CIM_SINT64 = 20, CIM_UINT64 = 21, CIM_REAL32 = 4, CIM_REAL64 = 5,
        CIM_BOOLEAN = 11, CIM_STRING = 8, CIM_DATETIME = 101, CIM_REFERENCE = 102, CIM_CHAR16 = 103,
        CIM_OBJECT = 13, CIM_FLAG_ARRAY = 0x2000,
    }

    /// <summary>Multimedia result codes (mmsystem.h).</summary>
    public enum MMRESULT : uint
    {
        MMSYSERR_NOERROR = 0,
        MMSYSERR_ERROR = 1,
        MMSYSERR_BADDEVICEID = 2,
        MMSYSERR_INVALHANDLE = 5,
        MMSYSERR_NODRIVER = 6,
        MMSYSERR_NOMEM = 7,
        MMSYSERR_INVALPARAM = 11,
    }

    [Flags]
    public enum CLSCTX : uint
    {
        CLSCTX_INPROC_SERVER = 0x1,
        CLSCTX_INPROC_HANDLER = 0x2,
        CLSCTX_LOCAL_SERVER = 0x4,
        CLSCTX_REMOTE_SERVER = 0x10,
        CLSCTX_INPROC = CLSCTX_INPROC_SERVER | CLSCTX_INPROC_HANDLER,
        CLSCTX_SERVER = CLSCTX_INPROC_SERVER | CLSCTX_LOCAL_SERVER | CLSCTX_REMOTE_SERVER,
        CLSCTX_ALL = CLSCTX_SERVER | CLSCTX_INPROC_HANDLER,
    }

    [Flags]
    public enum COINIT : uint
    {
        COINIT_MULTITHREADED = 0x0,
        COINIT_APARTMENTTHREADED = 0x2,
        COINIT_DISABLE_OLE1DDE = 0x4,
        COINIT_SPEED_OVER_MEMORY = 0x8,
    }

    [Flags]
    public enum ADVF : uint
    {
        ADVF_NODATA = 1, ADVF_PRIMEFIRST = 2, ADVF_ONLYONCE = 4, ADVF_DATAONSTOP = 64,
        ADVFCACHE_NOHANDLER = 8, ADVFCACHE_FORCEBUILTIN = 16, ADVFCACHE_ONSAVE = 32,
    }

    [Flags]
    public enum TYMED : uint
    {
        TYMED_NULL = 0, TYMED_HGLOBAL = 1, TYMED_FILE = 2, TYMED_ISTREAM = 4, TYMED_ISTORAGE = 8,
        TYMED_GDI = 16, TYMED_MFPICT = 32, TYMED_ENHMF = 64,
    }

    [Flags]
    public enum BINDF : uint
    {
        BINDF_ASYNCHRONOUS = 0x1, BINDF_ASYNCSTORAGE = 0x2, BINDF_NOPROGRESSIVERENDERING = 0x4,
        BINDF_OFFLINEOPERATION = 0x8, BINDF_GETNEWESTVERSION = 0x10, BINDF_NOWRITECACHE = 0x20,
        BINDF_NEEDFILE = 0x40, BINDF_PULLDATA = 0x80, BINDF_IGNORESECURITYPROBLEM = 0x100,
        BINDF_RESYNCHRONIZE = 0x200, BINDF_HYPERLINK = 0x400, BINDF_NO_UI = 0x800, BINDF_SILENTOPERATION = 0x1000,
        BINDF_PRAGMA_NO_CACHE = 0x2000, BINDF_GETCLASSOBJECT = 0x4000, BINDF_FROMURLMON = 0x10000,
    }

    /// <summary>IFileDialog options (shobjidl.h).</summary>
    [Flags]
    public enum FILEOPENDIALOGOPTIONS : uint
    {
        FOS_OVERWRITEPROMPT = 0x2, FOS_STRICTFILETYPES = 0x4, FOS_NOCHANGEDIR = 0x8, FOS_PICKFOLDERS = 0x20,
        FOS_FORCEFILESYSTEM = 0x40, FOS_ALLNONSTORAGEITEMS = 0x80, FOS_NOVALIDATE = 0x100,
        FOS_ALLOWMULTISELECT = 0x200, FOS_PATHMUSTEXIST = 0x800, FOS_FILEMUSTEXIST = 0x1000,
        FOS_CREATEPROMPT = 0x2000, FOS_SHAREAWARE = 0x4000, FOS_NOREADONLYRETURN = 0x8000,
        FOS_NOTESTFILECREATE = 0x10000, FOS_HIDEMRUPLACES = 0x20000, FOS_HIDEPINNEDPLACES = 0x40000,
        FOS_NODEREFERENCELINKS = 0x100000, FOS_DONTADDTORECENT = 0x2000000, FOS_FORCESHOWHIDDEN = 0x10000000,
        FOS_DEFAULTNOMINIMODE = 0x20000000, FOS_FORCEPREVIEWPANEON = 0x40000000,
    }

    public enum FDAP : uint { FDAP_BOTTOM = 0, FDAP_TOP = 1 }

    public enum FDE_OVERWRITE_RESPONSE : uint { FDEOR_DEFAULT = 0, FDEOR_ACCEPT = 1, FDEOR_REFUSE = 2 }

    public enum FDE_SHAREVIOLATION_RESPONSE : uint { FDESVR_DEFAULT = 0, FDESVR_ACCEPT = 1, FDESVR_REFUSE = 2 }

    /// <summary>IShellItem.GetDisplayName forms (shobjidl.h).</summary>
    public enum SIGDN : uint
    {
        SIGDN_NORMALDISPLAY = 0x00000000,
        SIGDN_PARENTRELATIVEPARSING = 0x80018001,
        SIGDN_DESKTOPABSOLUTEPARSING = 0x80028000,
        SIGDN_PARENTRELATIVEEDITING = 0x80031001,
        SIGDN_DESKTOPABSOLUTEEDITING = 0x8004c000,
        SIGDN_FILESYSPATH = 0x80058000,
        SIGDN_URL = 0x80068000,
    }

    /// <summary>IContextMenu.GetCommandString flags (shobjidl.h).</summary>
    public enum GetCommandStringCode : uint
    {
        GCS_VERBA = 0x0, GCS_HELPTEXTA = 0x1, GCS_VALIDATEA = 0x2,
        GCS_VERBW = 0x4, GCS_HELPTEXTW = 0x5, GCS_VALIDATEW = 0x6,
    }

    /// <summary>Internet feature control ids (urlmon.h).</summary>
    public enum INTERNETFEATURELIST : uint
    {
        FEATURE_OBJECT_CACHING = 0, FEATURE_ZONE_ELEVATION = 1, FEATURE_MIME_HANDLING = 2, FEATURE_MIME_SNIFFING = 3,
        FEATURE_WINDOW_RESTRICTIONS = 4, FEATURE_WEBOC_POPUPMANAGEMENT = 5, FEATURE_BEHAVIORS = 6,
        FEATURE_DISABLE_MK_PROTOCOL = 7, FEATURE_LOCALMACHINE_LOCKDOWN = 8, FEATURE_SECURITYBAND = 9,
        FEATURE_RESTRICT_ACTIVEXINSTALL = 10, FEATURE_VALIDATE_NAVIGATE_URL = 11, FEATURE_RESTRICT_FILEDOWNLOAD = 12,
        FEATURE_ADDON_MANAGEMENT = 13, FEATURE_PROTOCOL_LOCKDOWN = 14, FEATURE_HTTP_USERNAME_PASSWORD_DISABLE = 15,
        FEATURE_SAFE_BINDTOOBJECT = 16, FEATURE_UNC_SAVEDFILECHECK = 17, FEATURE_GET_URL_DOM_FILEPATH_UNENCODED = 18,
        FEATURE_TABBED_BROWSING = 19, FEATURE_SSLUX = 20, FEATURE_DISABLE_NAVIGATION_SOUNDS = 21,
        FEATURE_DISABLE_LEGACY_COMPRESSION = 22, FEATURE_FORCE_ADDR_AND_STATUS = 23, FEATURE_XMLHTTP = 24,
        FEATURE_DISABLE_TELNET_PROTOCOL = 25, FEATURE_FEEDS = 26, FEATURE_BLOCK_INPUT_PROMPTS = 27,
        FEATURE_ENTRY_COUNT = 28,
    }

    /// <summary>CoInternetSetFeatureEnabled scope flags.</summary>
    [Flags]
    public enum CoInternetSetFeatureCode : uint
    {
        SET_FEATURE_ON_THREAD = 0x1, SET_FEATURE_ON_PROCESS = 0x2, SET_FEATURE_IN_REGISTRY = 0x4,
        SET_FEATURE_ON_THREAD_LOCALMACHINE = 0x8, SET_FEATURE_ON_THREAD_INTRANET = 0x10,
        SET_FEATURE_ON_THREAD_TRUSTED = 0x20, SET_FEATURE_ON_THREAD_INTERNET = 0x40, SET_FEATURE_ON_THREAD_RESTRICTED = 0x80,
    }

    /// <summary>CoInternetIsFeatureEnabled scope flags.</summary>
    [Flags]
    public enum CoInternetGetFeatureCode : uint
    {
        GET_FEATURE_FROM_THREAD = 0x1, GET_FEATURE_FROM_PROCESS = 0x2, GET_FEATURE_FROM_REGISTRY = 0x4,
        GET_FEATURE_FROM_THREAD_LOCALMACHINE = 0x8, GET_FEATURE_FROM_THREAD_INTRANET = 0x10,
        GET_FEATURE_FROM_THREAD_TRUSTED = 0x20, GET_FEATURE_FROM_THREAD_INTERNET = 0x40, GET_FEATURE_FROM_THREAD_RESTRICTED = 0x80,
    }

    /// <summary>IUri property ids (urlmon.h).</summary>
    public enum Uri_PROPERTY : uint
    {
        Uri_PROPERTY_ABSOLUTE_URI = 0, Uri_PROPERTY_DISPLAY_URI = 1, Uri_PROPERTY_DOMAIN = 2, Uri_PROPERTY_EXTENSION = 3,
        Uri_PROPERTY_FRAGMENT = 4, Uri_PROPERTY_HOST = 5, Uri_PROPERTY_PASSWORD = 6, Uri_PROPERTY_PATH = 7,
        Uri_PROPERTY_PATH_AND_QUERY = 8, Uri_PROPERTY_QUERY = 9, Uri_PROPERTY_RAW_URI = 10, Uri_PROPERTY_SCHEME_NAME = 11,
        Uri_PROPERTY_USER_INFO = 12, Uri_PROPERTY_USER_NAME = 13, Uri_PROPERTY_HOST_TYPE = 14, Uri_PROPERTY_PORT = 15,
        Uri_PROPERTY_SCHEME = 16, Uri_PROPERTY_ZONE = 17,
    }

    /// <summary>TaskDialog common buttons (commctrl.h).</summary>
    [Flags]
    public enum TASKDIALOG_COMMON_BUTTON_FLAGS : uint
    {
        TDCBF_OK_BUTTON = 0x1, TDCBF_YES_BUTTON = 0x2, TDCBF_NO_BUTTON = 0x4,
        TDCBF_CANCEL_BUTTON = 0x8, TDCBF_RETRY_BUTTON = 0x10, TDCBF_CLOSE_BUTTON = 0x20,
    }

    /// <summary>Predefined TaskDialog icons (MAKEINTRESOURCEW(-1 .. -4)).</summary>
    public enum TaskDialogIcon : ushort
    {
        None = 0,
        TD_WARNING_ICON = 0xFFFF,
        TD_ERROR_ICON = 0xFFFE,
        TD_INFORMATION_ICON = 0xFFFD,
        TD_SHIELD_ICON = 0xFFFC,
    }

    /// <summary>Dialog button ids (winuser.h), as TaskDialog reports them.</summary>
    public enum DialogResultType : int
    {
        None = 0, IDOK = 1, IDCANCEL = 2, IDABORT = 3, IDRETRY = 4, IDIGNORE = 5, IDYES = 6, IDNO = 7, IDCLOSE = 8,
    }

    /// <summary>Object-manager directory access rights (DIRECTORY_*).</summary>
    [Flags]
    public enum DirectoryAccessRights : uint
    {
        DIRECTORY_QUERY = 0x0001, DIRECTORY_TRAVERSE = 0x0002, DIRECTORY_CREATE_OBJECT = 0x0004,
        DIRECTORY_CREATE_SUBDIRECTORY = 0x0008, DIRECTORY_ALL_ACCESS = 0xF000F,
    }

    /// <summary>LCMapString flags (winnls.h).</summary>
    [Flags]
    public enum LocaleMappingFlags : uint
    {
        LCMAP_LOWERCASE = 0x100, LCMAP_UPPERCASE = 0x200, LCMAP_SORTKEY = 0x400, LCMAP_BYTEREV = 0x800,
        NORM_IGNORECASE = 0x1, NORM_IGNORENONSPACE = 0x2, NORM_IGNORESYMBOLS = 0x4,
    }

    [Flags]
    public enum ServiceType : uint
    {
        SERVICE_KERNEL_DRIVER = 0x1, SERVICE_FILE_SYSTEM_DRIVER = 0x2, SERVICE_ADAPTER = 0x4,
        SERVICE_RECOGNIZER_DRIVER = 0x8, SERVICE_WIN32_OWN_PROCESS = 0x10, SERVICE_WIN32_SHARE_PROCESS = 0x20,
        SERVICE_INTERACTIVE_PROCESS = 0x100,
    }

    public enum ServiceState : uint
    {
        SERVICE_STOPPED = 1, SERVICE_START_PENDING = 2, SERVICE_STOP_PENDING = 3, SERVICE_RUNNING = 4,
        SERVICE_CONTINUE_PENDING = 5, SERVICE_PAUSE_PENDING = 6, SERVICE_PAUSED = 7,
    }

    [Flags]
    public enum ServiceControlsAccepted : uint
    {
        SERVICE_ACCEPT_STOP = 0x1, SERVICE_ACCEPT_PAUSE_CONTINUE = 0x2, SERVICE_ACCEPT_SHUTDOWN = 0x4,
        SERVICE_ACCEPT_PARAMCHANGE = 0x8, SERVICE_ACCEPT_NETBINDCHANGE = 0x10, SERVICE_ACCEPT_HARDWAREPROFILECHANGE = 0x20,
        SERVICE_ACCEPT_POWEREVENT = 0x40, SERVICE_ACCEPT_SESSIONCHANGE = 0x80, SERVICE_ACCEPT_PRESHUTDOWN = 0x100,
    }

    /// <summary>NtQueryInformationProcess information classes.</summary>
    public enum PROCESSINFOCLASS : uint
    {
        ProcessBasicInformation = 0,
        ProcessWow64Information = 26,
        ProcessImageFileName = 27,
    }

    /// <summary>ICMP echo status (ipexport.h).</summary>
    public enum IP_STATUS : uint
    {
        IP_SUCCESS = 0, IP_BUF_TOO_SMALL = 11001, IP_DEST_NET_UNREACHABLE = 11002, IP_DEST_HOST_UNREACHABLE = 11003,
        IP_DEST_PROT_UNREACHABLE = 11004, IP_DEST_PORT_UNREACHABLE = 11005, IP_NO_RESOURCES = 11006,
        IP_BAD_OPTION = 11007, IP_HW_ERROR = 11008, IP_PACKET_TOO_BIG = 11009, IP_REQ_TIMED_OUT = 11010,
        IP_BAD_REQ = 11011, IP_BAD_ROUTE = 11012, IP_TTL_EXPIRED_TRANSIT = 11013, IP_GENERAL_FAILURE = 11050,
    }

    /// <summary>Terminal-services session states (wtsapi32.h).</summary>
    public enum WTS_CONNECTSTATE_CLASS
    {
        WTSActive, WTSConnected, WTSConnectQuery, WTSShadow, WTSDisconnected, WTSIdle, WTSListen, WTSReset, WTSDown, WTSInit,
    }

    [Flags]
    public enum WinHttpAutoProxyFlags : uint
    {
        WINHTTP_AUTOPROXY_AUTO_DETECT = 0x1, WINHTTP_AUTOPROXY_CONFIG_URL = 0x2, WINHTTP_AUTOPROXY_RUN_INPROCESS = 0x10000,
        WINHTTP_AUTOPROXY_RUN_OUTPROCESS_ONLY = 0x20000,
    }

    [Flags]
    public enum WinHttpAutoDetectFlags : uint
    {
        WINHTTP_AUTO_DETECT_TYPE_DHCP = 0x1, WINHTTP_AUTO_DETECT_TYPE_DNS_A = 0x2,
    }

    /// <summary>PDH formatting flags (pdh.h).</summary>
    [Flags]
    public enum PdhFormat : uint
    {
        PDH_FMT_RAW = 0x10, PDH_FMT_ANSI = 0x20, PDH_FMT_UNICODE = 0x40, PDH_FMT_LONG = 0x100,
        PDH_FMT_DOUBLE = 0x200, PDH_FMT_LARGE = 0x400, PDH_FMT_NOSCALE = 0x1000, PDH_FMT_1000 = 0x2000,
        PDH_FMT_NODATA = 0x4000, PDH_FMT_NOCAP100 = 0x8000,
    }

    /// <summary>PDH detail levels (pdh.h).</summary>
    public enum PerformanceCounterDetailLevel : uint
    {
        PERF_DETAIL_NOVICE = 100, PERF_DETAIL_ADVANCED = 200, PERF_DETAIL_EXPERT = 300, PERF_DETAIL_WIZARD = 400,
    }

    /// <summary>MonitorFromPoint/MonitorFromWindow flags (MONITOR_DEFAULTTO*).</summary>
    public enum DefaultMonitorCode : uint
    {
        NULLMONITOR = 0,
        PRIMARYMONITOR = 1,
        NEARESTMONITOR = 2,
    }

    /// <summary>Enum holder for shcore.dll declarations.</summary>
    public static class Enums
    {
        public enum ProcessDPIAwareness
        {
            PROCESS_DPI_UNAWARE = 0,
            PROCESS_SYSTEM_DPI_AWARE = 1,
            PROCESS_PER_MONITOR_DPI_AWARE = 2,
            Unaware = PROCESS_DPI_UNAWARE,
            SystemDPIAware = PROCESS_SYSTEM_DPI_AWARE,
            PerMonitorDPIAware = PROCESS_PER_MONITOR_DPI_AWARE,
        }
    }
}
