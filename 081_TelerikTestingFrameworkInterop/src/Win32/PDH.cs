/*
 * Declares the PDH performance counter layouts passed to native code: a counter path split into
 * its parts, a formatted value with its status, and an opaque log handle.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedMemberInSuper.Global
// ReSharper disable InconsistentNaming

#pragma warning disable 1591

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// Sequential layout keeps the fields in native order, and the two strings are marshalled as
    /// UTF-16 pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    public struct PDH_DATA_ITEM_PATH_ELEMENTS
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szMachineName;
        [MarshalAs(UnmanagedType.Struct)]
        public System.Guid ObjectGUID;
        public uint dwItemId;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string szInstanceName;
    }
    
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
    public struct PDH_FMT_COUNTERVALUE
    {
        /// <summary>
        /// The status says whether the value below holds usable data, so it should be checked
        /// before the union is read.
        /// </summary>
        public PDH_STATUS CStatus;
        public DUMMYUNIONNAME _valueUnion;
    
        /// <summary>
        /// Every field starts at offset 0, so they overlap, and only the one matching the format
        /// asked for holds meaningful data.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct DUMMYUNIONNAME
        {
            [FieldOffset(0)]
            public int longValue;
            [FieldOffset(0)]
            public double doubleValue;
            [FieldOffset(0)]
            public ulong largeValue;
            [FieldOffset(0)]
            public UINT_PTR AnsiStringValue;
            [FieldOffset(0)]
            public UINT_PTR WideStringValue;
        }
    }

    [StructLayout(LayoutKind.Explicit, CharSet=CharSet.Unicode)]
    public struct PDH_HLOG
    {
        /// <summary>
        /// A single pointer-sized value kept as an opaque handle, so the struct is the width of a
        /// native pointer; it needs compiling with unsafe code allowed.
        /// </summary>
        [FieldOffset(0)]
        private unsafe void* _handle;
    }
}
