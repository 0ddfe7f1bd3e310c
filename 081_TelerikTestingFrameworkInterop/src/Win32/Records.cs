using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop
{
    /// <summary>
    /// 64-bit count of 100 ns intervals since 1601-01-01 UTC, split in two halves. Declared in the
    /// Interop namespace (which the Win32 declarations also see) so that it is not ambiguous with
    /// System.Runtime.InteropServices.FILETIME where both namespaces are imported.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;

        public static explicit operator long(FILETIME value) { return ((long)value.dwHighDateTime << 32) | value.dwLowDateTime; }
        public static explicit operator FILETIME(long value) { return new FILETIME { dwLowDateTime = unchecked((uint)value), dwHighDateTime = unchecked((uint)(value >> 32)) }; }
    }
}

namespace Telerik.TestingFramework.Interop.Win32
{
    // Native structures, laid out as in the Windows SDK headers.

    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEMTIME
    {
        public ushort wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
    }

    public enum COMPUTER_NAME_FORMAT
    {
        ComputerNameNetBIOS,
        ComputerNameDnsHostname,
        ComputerNameDnsDomain,
        ComputerNameDnsFullyQualified,
        ComputerNamePhysicalNetBIOS,
        ComputerNamePhysicalDnsHostname,
        ComputerNamePhysicalDnsDomain,
        ComputerNamePhysicalDnsFullyQualified,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SYSTEM_INFO
    {
        public ushort wProcessorArchitecture;
        public ushort wReserved;
        public uint dwPageSize;
        public UINT_PTR lpMinimumApplicationAddress;
        public UINT_PTR lpMaximumApplicationAddress;
        public UINT_PTR dwActiveProcessorMask;
        public uint dwNumberOfProcessors;
        public uint dwProcessorType;
        public uint dwAllocationGranularity;
        public ushort wProcessorLevel;
        public ushort wProcessorRevision;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct OSVERSIONINFOEX
    {
        public uint dwOSVersionInfoSize;
        public uint dwMajorVersion;
        public uint dwMinorVersion;
        public uint dwBuildNumber;
        public uint dwPlatformId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szCSDVersion;
        public ushort wServicePackMajor;
        public ushort wServicePackMinor;
        public ushort wSuiteMask;
        public OSVersionProductType wProductType;
        public byte wReserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SERVICE_DESCRIPTION
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpDescription;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINTL
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FORMATETC
    {
        public ushort cfFormat;
        public UINT_PTR ptd;
        public uint dwAspect;
        public int lindex;
        public TYMED tymed;
    }

    /// <summary>
    /// OLE VARIANT: a type tag and a 16-byte (x64) payload; the payload is read according to vt.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct VARIANT
    {
        [FieldOffset(0)] public VARTYPE vt;
        [FieldOffset(2)] public ushort wReserved1;
        [FieldOffset(4)] public ushort wReserved2;
        [FieldOffset(6)] public ushort wReserved3;
        [FieldOffset(8)] public long llVal;
        [FieldOffset(8)] public int lVal;
        [FieldOffset(8)] public double dblVal;
        [FieldOffset(8)] public short boolVal;
        [FieldOffset(8)] public UINT_PTR byref;
        [FieldOffset(16)] public UINT_PTR pRecInfo;
    }

    /// <summary>IPv4 address in network byte order.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IN_ADDR
    {
        public uint S_addr;
    }

    /// <summary>IPv6 address in network byte order.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct IN6_ADDR
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] Byte;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IP_OPTION_INFORMATION
    {
        public byte Ttl;
        public byte Tos;
        public IpOptionInformationFlags Flags;
        public byte OptionsSize;
        public UINT_PTR OptionsData;
    }

    /// <summary>Counted UTF-16 string of the native API; Length and MaximumLength are in bytes.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UNICODE_STRING
    {
        public ushort Length;
        public ushort MaximumLength;
        public UINT_PTR Buffer;

        public override string ToString()
        {
            return Buffer == UINT_PTR.Zero ? null : Marshal.PtrToStringUni(Buffer, Length / 2);
        }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OBJECT_ATTRIBUTES
    {
        public uint Length;
        public HANDLE RootDirectory;
        public UINT_PTR ObjectName; // PUNICODE_STRING
        public ObjectAttributeFlags Attributes;
        public UINT_PTR SecurityDescriptor;
        public UINT_PTR SecurityQualityOfService;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OBJECT_NAME_INFORMATION
    {
        public UNICODE_STRING Name;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PUBLIC_OBJECT_BASIC_INFORMATION
    {
        public uint Attributes;
        public uint GrantedAccess;
        public uint HandleCount;
        public uint PointerCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public uint[] Reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PUBLIC_OBJECT_TYPE_INFORMATION
    {
        public UNICODE_STRING TypeName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public uint[] Reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PROCESS_BASIC_INFORMATION
    {
        public NTSTATUS ExitStatus;
        public UINT_PTR PebBaseAddress;
        public UINT_PTR AffinityMask;
        public int BasePriority;
        public UINT_PTR UniqueProcessId;
        public UINT_PTR InheritedFromUniqueProcessId;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SID_IDENTIFIER_AUTHORITY
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] Value;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MULTI_QI
    {
        public UINT_PTR pIID;
        [MarshalAs(UnmanagedType.IUnknown)]
        public object pItf;
        public HRESULT hr;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct COSERVERINFO
    {
        public uint dwReserved1;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwszName;
        public UINT_PTR pAuthInfo;
        public uint dwReserved2;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct COMDLG_FILTERSPEC
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pszSpec;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct CMINVOKECOMMANDINFOEX
    {
        public uint cbSize;
        public uint fMask;
        public HWND hwnd;
        public UINT_PTR lpVerb;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpParameters;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpDirectory;
        public int nShow;
        public uint dwHotKey;
        public UINT_PTR hIcon;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpTitle;
        public UINT_PTR lpVerbW;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpParametersW;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpDirectoryW;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpTitleW;
        public POINTL ptInvoke;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct BINDINFO
    {
        public uint cbSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szExtraInfo;
        public STGMEDIUM stgmedData;
        public uint grfBindInfoF;
        public uint dwBindVerb;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szCustomVerb;
        public uint cbstgmedData;
        public uint dwOptions;
        public uint dwOptionsFlags;
        public uint dwCodePage;
        public SECURITY_ATTRIBUTES securityAttributes;
        public Guid iid;
        public UINT_PTR pUnk;
        public uint dwReserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_ATTRIBUTES
    {
        public uint nLength;
        public UINT_PTR lpSecurityDescriptor;
        [MarshalAs(UnmanagedType.Bool)]
        public bool bInheritHandle;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DLLVERSIONINFO
    {
        public uint cbSize;
        public uint dwMajorVersion;
        public uint dwMinorVersion;
        public uint dwBuildNumber;
        public uint dwPlatformID;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DLLVERSIONINFO2
    {
        public DLLVERSIONINFO info1;
        public uint dwFlags;
        public ulong ullVersion;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MIDIOUTCAPS
    {
        public ushort wMid;
        public ushort wPid;
        public uint vDriverVersion;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPname;
        public ushort wTechnology;
        public ushort wVoices;
        public ushort wNotes;
        public ushort wChannelMask;
        public uint dwSupport;
    }

    /// <summary>ESE log time: seconds, minutes, hours, day, month, year-1900, then flag bytes.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct JET_LOGTIME
    {
        public byte bSeconds;
        public byte bMinutes;
        public byte bHours;
        public byte bDay;
        public byte bMonth;
        public byte bYear;
        public byte bFiller1;
        public byte bFiller2;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct JET_BKLOGTIME
    {
        public byte bSeconds;
        public byte bMinutes;
        public byte bHours;
        public byte bDay;
        public byte bMonth;
        public byte bYear;
        public byte bFiller1;
        public byte bFiller2;
    }

    /// <summary>
    /// TASKDIALOGCONFIG: Raw is the packed (Pack = 1) layout that TaskDialogIndirect reads.
    /// </summary>
    public static class TASKDIALOGCONFIG
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
        public struct Raw
        {
            public uint cbSize;
            public HWND hwndParent;
            public UINT_PTR hInstance;
            public uint dwFlags;
            public TASKDIALOG_COMMON_BUTTON_FLAGS dwCommonButtons;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszWindowTitle;
            public UINT_PTR hMainIcon;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszMainInstruction;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszContent;
            public uint cButtons;
            public UINT_PTR pButtons;
            public int nDefaultButton;
            public uint cRadioButtons;
            public UINT_PTR pRadioButtons;
            public int nDefaultRadioButton;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszVerificationText;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszExpandedInformation;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszExpandedControlText;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszCollapsedControlText;
            public UINT_PTR hFooterIcon;
            [MarshalAs(UnmanagedType.LPWStr)] public string pszFooter;
            public UINT_PTR pfCallback;
            public UINT_PTR lpCallbackData;
            public uint cxWidth;
        }
    }

    /// <summary>Parts of a counter path (PDH_COUNTER_PATH_ELEMENTS_W).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PDH_COUNTER_PATH_ELEMENTS
    {
        [MarshalAs(UnmanagedType.LPWStr)] public string szMachineName;
        [MarshalAs(UnmanagedType.LPWStr)] public string szObjectName;
        [MarshalAs(UnmanagedType.LPWStr)] public string szInstanceName;
        [MarshalAs(UnmanagedType.LPWStr)] public string szParentInstance;
        public uint dwInstanceIndex;
        [MarshalAs(UnmanagedType.LPWStr)] public string szCounterName;
    }

    /// <summary>
    /// PDH_COUNTER_INFO_W: Raw is the head of the native buffer (its strings point into that
    /// buffer); Managed holds the copied values.
    /// </summary>
    public static class PDH_COUNTER_INFO
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct Raw
        {
            public uint dwLength;
            public PerformanceCounterType dwType;
            public uint CVersion;
            public PDH_STATUS CStatus;
            public int lScale;
            public int lDefaultScale;
            public UINT_PTR dwUserData;
            public UINT_PTR dwQueryUserData;
            public UINT_PTR szFullPath;
            public UINT_PTR szMachineName;
            public UINT_PTR szObjectName;
            public UINT_PTR szInstanceName;
            public UINT_PTR szParentInstance;
            public uint dwInstanceIndex;
            public UINT_PTR szCounterName;
            public UINT_PTR szExplainText;
            public UINT_PTR DataBuffer;
        }

        public class Managed
        {
            public PerformanceCounterType dwType;
            public uint CVersion;
            public PDH_STATUS CStatus;
            public int lScale;
            public int lDefaultScale;
            public string szFullPath;
            public PDH_COUNTER_PATH_ELEMENTS CounterPath;
            public string szExplainText;
        }
    }
}
