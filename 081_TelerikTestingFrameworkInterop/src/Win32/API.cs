/*
 * Declares Win32 interop types: access-right flag enums for kernel transaction and
 * transaction-manager objects, event-tracing codes, URL query and WMI analysis codes, two structs
 * laid out to match native memory, and two Winsock imports. Nothing here holds state or runs
 * logic. Each value crosses into native code as a raw number, so every member value and every
 * struct field order must match what the native side expects. Several enums give one number more
 * than one name, which matters when values are printed or parsed.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// Marked [Flags] so members combine with |, and the uint base lets GENERIC_READ (0x80000000)
    /// fit where an int would overflow.
    /// </summary>
    [Flags]
    public enum TransactionAccessRights : uint
    {
        TRANSACTION_QUERY_INFORMATION = 0x0001,
        TRANSACTION_SET_INFORMATION = 0x0002,
        TRANSACTION_ENLIST = 0x0004,
        TRANSACTION_COMMIT = 0x0008,
        TRANSACTION_ROLLBACK = 0x0010,
        TRANSACTION_PROPAGATE = 0x0020,
        TRANSACTION_RIGHT_RESERVED1 = 0x0040,
        /// <summary>
        /// 0x00120000 is SYNCHRONIZE (0x00100000) | READ_CONTROL (0x00020000) from this enum, so
        /// GENERIC_READ works out to 0x00120001.
        /// </summary>
        TRANSACTION_GENERIC_READ = 0x00120000 | TRANSACTION_QUERY_INFORMATION,
        TRANSACTION_GENERIC_WRITE = 0x00120000 | TRANSACTION_SET_INFORMATION | TRANSACTION_COMMIT | TRANSACTION_ENLIST | TRANSACTION_ROLLBACK | TRANSACTION_PROPAGATE,
        TRANSACTION_GENERIC_EXECUTE = 0x00120000 | TRANSACTION_COMMIT | TRANSACTION_ROLLBACK,
        /// <summary>
        /// 0x001F0000 equals STANDARD_RIGHTS_ALL, and ORing the six specific rights (0x3F) gives
        /// 0x001F003F, which does not include RIGHT_RESERVED1 (0x0040).
        /// </summary>
        TRANSACTION_ALL_ACCESS = 0x001F0000 | TRANSACTION_QUERY_INFORMATION | TRANSACTION_SET_INFORMATION | TRANSACTION_ENLIST | TRANSACTION_COMMIT | TRANSACTION_ROLLBACK | TRANSACTION_PROPAGATE,
        TRANSACTION_RESOURCE_MANAGER_RIGHTS = 0x00120000 | TRANSACTION_QUERY_INFORMATION | TRANSACTION_SET_INFORMATION | TRANSACTION_ENLIST | TRANSACTION_ROLLBACK | TRANSACTION_PROPAGATE,
        DELETE = 0x00010000,
        READ_CONTROL = 0x00020000,
        SYNCHRONIZE = 0x00100000,
        WRITE_DAC = 0x00040000,
        WRITE_OWNER = 0x00080000,
        STANDARD_RIGHTS_ALL = 0x001F0000,
        STANDARD_RIGHTS_EXECUTE = 0x00020000,
        /// <summary>
        /// STANDARD_RIGHTS_READ, WRITE and EXECUTE all share READ_CONTROL's value, so Enum.ToString
        /// may print any of these names for 0x00020000.
        /// </summary>
        STANDARD_RIGHTS_READ = 0x00020000,
        STANDARD_RIGHTS_REQUIRED = 0x000F0000,
        STANDARD_RIGHTS_WRITE = 0x00020000,
        GENERIC_ALL = 0x10000000,
        GENERIC_EXECUTE = 0x20000000,
        GENERIC_WRITE = 0x40000000,
        GENERIC_READ = 0x80000000,
    }

    /// <summary>
    /// Byte-sized levels run from NONE (0) to VERBOSE (5), so a larger number means more detail.
    /// </summary>
    public enum TraceLevel : byte
    {
        TRACE_LEVEL_NONE = 0,
        TRACE_LEVEL_CRITICAL = 1,
        TRACE_LEVEL_ERROR = 2,
        TRACE_LEVEL_WARNING = 3,
        TRACE_LEVEL_INFORMATION = 4,
        TRACE_LEVEL_VERBOSE = 5,
    }

    /// <summary>
    /// Not marked [Flags], although the first eight members are single bits, and FLAG_MASK keeps
    /// the low 16 bits of a flags word.
    /// </summary>
    public enum TraceMessageFlags : uint
    {
        TRACE_MESSAGE_SEQUENCE = 0x0001,
        TRACE_MESSAGE_GUID = 0x0002,
        TRACE_MESSAGE_COMPONENTID = 0x0004,
        TRACE_MESSAGE_TIMESTAMP = 0x0008,
        TRACE_MESSAGE_PERFORMANCE_TIMESTAMP = 0x0010,
        TRACE_MESSAGE_SYSTEMINFO = 0x0020,
        TRACE_MESSAGE_POINTER32 = 0x0040,
        TRACE_MESSAGE_POINTER64 = 0x0080,
        TRACE_MESSAGE_FLAG_MASK = 0xFFFF,
        /// <summary>
        /// This is 8192, a size and not one of the single-bit flags above.
        /// </summary>
        TRACE_MESSAGE_MAXIMUM_SIZE = 1024 * 8,
    }

    public enum TraceProviderFlags : uint
    {
        TRACE_PROVIDER_FLAG_LEGACY = 0x0001,
        TRACE_PROVIDER_FLAG_PRE_ENABLE = 0x0002,
    }


    /// <summary>
    /// Several names share a value (END and STOP are 2, RESUME equals DEQUEUE at 7, SUSPEND equals
    /// CHECKPOINT at 8), so ToString cannot tell these names apart.
    /// </summary>
    public enum TraceType : byte
    {
        EVENT_TRACE_TYPE_INFO = 0x00,
        EVENT_TRACE_TYPE_START = 0x01,
        EVENT_TRACE_TYPE_END = 0x02,
        EVENT_TRACE_TYPE_STOP = 0x02,
        EVENT_TRACE_TYPE_DC_START = 0x03,
        EVENT_TRACE_TYPE_DC_END = 0x04,
        EVENT_TRACE_TYPE_EXTENSION = 0x05,
        EVENT_TRACE_TYPE_REPLY = 0x06,
        EVENT_TRACE_TYPE_DEQUEUE = 0x07,
        EVENT_TRACE_TYPE_RESUME = EVENT_TRACE_TYPE_DEQUEUE,
        EVENT_TRACE_TYPE_CHECKPOINT = 0x08,
        EVENT_TRACE_TYPE_SUSPEND = EVENT_TRACE_TYPE_CHECKPOINT,
        EVENT_TRACE_TYPE_WINEVT_SEND = 0x09,
        EVENT_TRACE_TYPE_WINEVT_RECEIVE = 0xF0,
    }

    [Flags]
    public enum TransactionManagerAccessRights : uint
    {
        TRANSACTIONMANAGER_QUERY_INFORMATION = 0x0001,
        TRANSACTIONMANAGER_SET_INFORMATION = 0x0002,
        TRANSACTIONMANAGER_RECOVER = 0x0004,
        TRANSACTIONMANAGER_RENAME = 0x0008,
        TRANSACTIONMANAGER_CREATE_RM = 0x0010,
        /// <summary>
        /// Using this name by its identifier triggers an [Obsolete] build warning, but its bit 0x20
        /// is still part of TRANSACTIONMANAGER_ALL_ACCESS through the 0x000F0020 literal.
        /// </summary>
        [Obsolete] TRANSACTIONMANAGER_BIND_TRANSACTION = 0x0020,
        TRANSACTIONMANAGER_GENERIC_READ = 0x00020000 | TRANSACTIONMANAGER_QUERY_INFORMATION,
        TRANSACTIONMANAGER_GENERIC_WRITE = 0x00020000 | TRANSACTIONMANAGER_SET_INFORMATION | TRANSACTIONMANAGER_RECOVER | TRANSACTIONMANAGER_RENAME | TRANSACTIONMANAGER_CREATE_RM,
        TRANSACTIONMANAGER_GENERIC_EXECUTE = 0x00020000,
        /// <summary>
        /// 0x000F0020 is STANDARD_RIGHTS_REQUIRED (0x000F0000) plus 0x20, and ORing the five rights
        /// (0x1F) gives 0x000F003F, which carries no SYNCHRONIZE bit, unlike
        /// TRANSACTION_ALL_ACCESS.
        /// </summary>
        TRANSACTIONMANAGER_ALL_ACCESS = 0x000F0020 | TRANSACTIONMANAGER_QUERY_INFORMATION | TRANSACTIONMANAGER_SET_INFORMATION | TRANSACTIONMANAGER_RECOVER | TRANSACTIONMANAGER_RENAME | TRANSACTIONMANAGER_CREATE_RM,
        DELETE = 0x00010000,
        READ_CONTROL = 0x00020000,
        SYNCHRONIZE = 0x00100000,
        WRITE_DAC = 0x00040000,
        WRITE_OWNER = 0x00080000,
        STANDARD_RIGHTS_ALL = 0x001F0000,
        STANDARD_RIGHTS_EXECUTE = 0x00020000,
        STANDARD_RIGHTS_READ = 0x00020000,
        STANDARD_RIGHTS_REQUIRED = 0x000F0000,
        STANDARD_RIGHTS_WRITE = 0x00020000,
        GENERIC_ALL = 0x10000000,
        GENERIC_EXECUTE = 0x20000000,
        GENERIC_WRITE = 0x40000000,
        GENERIC_READ = 0x80000000,
    }

    /// <summary>
    /// With no explicit values, URLIS_URL is 0 and each following member is one more, up to
    /// URLIS_HASQUERY at 6, so reordering members changes the numbers sent to native code.
    /// </summary>
    public enum URLIS
    {
        URLIS_URL,
        URLIS_OPAQUE,
        URLIS_NOHISTORY,
        URLIS_FILEURL,
        URLIS_APPLIABLE,
        URLIS_DIRECTORY,
        URLIS_HASQUERY
    } 

    /// <summary>
    /// Sequential layout keeps the fields in declaration order, so adding or moving a field breaks
    /// the match with the native struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct WINHTTP_AUTOPROXY_OPTIONS
    {
        public WinHttpAutoProxyFlags dwFlags;
        public WinHttpAutoDetectFlags dwAutoDetectFlags;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string lpszAutoConfigUrl;
        public UINT_PTR lpvReserved;
        public uint dwReserved;
        /// <summary>
        /// Marshals as a 4-byte Win32 BOOL rather than a 1-byte bool, keeping the field size equal
        /// to the native one.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool fAutoLogonIfChallenged;
    }

    public static class WS2_32
    {
        /// <summary>
        /// ExactSpelling stops the runtime from looking for an A- or W-suffixed name, the string
        /// goes out as null-terminated ANSI, and SetLastError exposes the error code through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("ws2_32.dll", EntryPoint = "inet_addr", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern uint inet_addr([In, MarshalAs(UnmanagedType.LPStr)] String cp);
        /// <summary>
        /// The return is a raw native pointer, not a string, so the caller must read the text
        /// itself, for example with Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("ws2_32.dll", EntryPoint = "inet_ntoa", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern UINT_PTR inet_ntoa([In]IN_ADDR inaddr);
    }

    /// <summary>
    /// CharSet.Auto makes ByValTStr strings Unicode on Windows NT-based systems, so each SizeConst
    /// below counts characters and the struct's byte size follows from that choice.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct WTSINFO
    {
        public WTS_CONNECTSTATE_CLASS State;
        public Int32 SessionId;
        public Int32 IncomingBytes;
        public Int32 OutgoingBytes;
        public Int32 IncomingFrames;
        public Int32 OutgoingFrames;
        public Int32 IncomingCompressedBytes;
        public Int32 OutgoingCompressedBytes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string WinStationName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
        public string Domain;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
        public string UserName;
        [MarshalAs(UnmanagedType.I8)]
        public Int64 ConnectTime;
        [MarshalAs(UnmanagedType.I8)]
        public Int64 DisconnectTime;
        [MarshalAs(UnmanagedType.I8)]
        public Int64 LastInputTime;
        [MarshalAs(UnmanagedType.I8)]
        public Int64 LogonTime;
        [MarshalAs(UnmanagedType.I8)]
        public Int64 CurrentTime;
    }

    /// <summary>
    /// Values start at 1, so default(WMIQ_ANALYSIS_TYPE) is 0 and matches no named member.
    /// </summary>
    public enum WMIQ_ANALYSIS_TYPE
    {
        WMIQ_ANALYSIS_RPN_SEQUENCE = 1,
        WMIQ_ANALYSIS_ASSOC_QUERY = 2,
        WMIQ_ANALYSIS_PROP_ANALYSIS_MATRIX = 3,
        WMIQ_ANALYSIS_QUERY_TEXT = 4,
        WMIQ_ANALYSIS_RESERVED = 134217728
    }
}
