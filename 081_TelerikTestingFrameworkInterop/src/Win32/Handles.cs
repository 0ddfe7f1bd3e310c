using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// Pointer-sized unsigned value (UINT_PTR / SIZE_T / LPVOID). One pointer field, so it marshals
    /// exactly like a native pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UINT_PTR : IEquatable<UINT_PTR>, IComparable<UINT_PTR>
    {
        private IntPtr _value;

        public static readonly UINT_PTR Zero;

        public UINT_PTR(IntPtr value) { _value = value; }

        public bool IsZero { get { return _value == IntPtr.Zero; } }

        public static implicit operator IntPtr(UINT_PTR value) { return value._value; }
        public static implicit operator UINT_PTR(IntPtr value) { return new UINT_PTR(value); }
        public static explicit operator UINT_PTR(int value) { return new UINT_PTR((IntPtr)unchecked((long)(uint)value)); }
        public static explicit operator UINT_PTR(uint value) { return new UINT_PTR((IntPtr)(long)value); }
        public static explicit operator UINT_PTR(long value) { return new UINT_PTR((IntPtr)value); }
        public static explicit operator UINT_PTR(ulong value) { return new UINT_PTR((IntPtr)unchecked((long)value)); }
        public static unsafe explicit operator UINT_PTR(void* value) { return new UINT_PTR((IntPtr)value); }
        public static explicit operator int(UINT_PTR value) { return unchecked((int)value._value.ToInt64()); }
        public static explicit operator uint(UINT_PTR value) { return unchecked((uint)value._value.ToInt64()); }
        public static explicit operator long(UINT_PTR value) { return value._value.ToInt64(); }
        public static explicit operator ulong(UINT_PTR value) { return unchecked((ulong)value._value.ToInt64()); }
        public static unsafe explicit operator void*(UINT_PTR value) { return value._value.ToPointer(); }

        public static UINT_PTR operator +(UINT_PTR a, UINT_PTR b) { return (UINT_PTR)unchecked((ulong)a + (ulong)b); }
        public static UINT_PTR operator -(UINT_PTR a, UINT_PTR b) { return (UINT_PTR)unchecked((ulong)a - (ulong)b); }
        public static UINT_PTR operator +(UINT_PTR a, int b) { return (UINT_PTR)unchecked((long)a + b); }
        public static bool operator ==(UINT_PTR a, UINT_PTR b) { return a._value == b._value; }
        public static bool operator !=(UINT_PTR a, UINT_PTR b) { return a._value != b._value; }
        public static bool operator <(UINT_PTR a, UINT_PTR b) { return (ulong)a < (ulong)b; }
        public static bool operator >(UINT_PTR a, UINT_PTR b) { return (ulong)a > (ulong)b; }
        public static bool operator <=(UINT_PTR a, UINT_PTR b) { return (ulong)a <= (ulong)b; }
        public static bool operator >=(UINT_PTR a, UINT_PTR b) { return (ulong)a >= (ulong)b; }

        public bool Equals(UINT_PTR other) { return _value == other._value; }
        public int CompareTo(UINT_PTR other) { return ((ulong)this).CompareTo((ulong)other); }
        public override bool Equals(object obj) { return obj is UINT_PTR && Equals((UINT_PTR)obj); }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return "0x" + ((ulong)this).ToString("X"); }
    }

    /// <summary>
    /// Pointer-sized signed value (INT_PTR / LPARAM).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct INT_PTR
    {
        private IntPtr _value;

        public static readonly INT_PTR Zero;

        public static implicit operator IntPtr(INT_PTR value) { return value._value; }
        public static implicit operator INT_PTR(IntPtr value) { return new INT_PTR { _value = value }; }
        public static explicit operator INT_PTR(long value) { return new INT_PTR { _value = (IntPtr)value }; }
        public static explicit operator long(INT_PTR value) { return value._value.ToInt64(); }
        public static explicit operator INT_PTR(UINT_PTR value) { return new INT_PTR { _value = value }; }
        public static bool operator ==(INT_PTR a, INT_PTR b) { return a._value == b._value; }
        public static bool operator !=(INT_PTR a, INT_PTR b) { return a._value != b._value; }
        public override bool Equals(object obj) { return obj is INT_PTR && ((INT_PTR)obj)._value == _value; }
        public override int GetHashCode() { return _value.GetHashCode(); }
        public override string ToString() { return _value.ToString(); }
    }

    /// <summary>Kernel object handle. One pointer field, so it marshals as the native HANDLE.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HANDLE
    {
        private IntPtr _handle;
        public static readonly HANDLE NULL;
        /// <summary>INVALID_HANDLE_VALUE, ((HANDLE)(LONG_PTR)-1).</summary>
        public static readonly HANDLE INVALID_HANDLE_VALUE = new HANDLE { _handle = (IntPtr)(-1) };
        public bool IsNull { get { return _handle == IntPtr.Zero; } }
        /// <summary>NULL or INVALID_HANDLE_VALUE: what the handle-returning calls give on failure.</summary>
        public bool IsNullOrInvalid { get { return _handle == IntPtr.Zero || _handle == (IntPtr)(-1); } }
        public static implicit operator IntPtr(HANDLE h) { return h._handle; }
        public static implicit operator HANDLE(IntPtr p) { return new HANDLE { _handle = p }; }
        public static explicit operator HANDLE(UINT_PTR p) { return new HANDLE { _handle = p }; }
        public static bool operator ==(HANDLE a, HANDLE b) { return a._handle == b._handle; }
        public static bool operator !=(HANDLE a, HANDLE b) { return a._handle != b._handle; }
        public override bool Equals(object obj) { return obj is HANDLE && ((HANDLE)obj)._handle == _handle; }
        public override int GetHashCode() { return _handle.GetHashCode(); }
        public override string ToString() { return "0x" + _handle.ToString("X"); }
    }

    /// <summary>Window handle.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HWND
    {
        private IntPtr _handle;
        public static readonly HWND NULL;
        public bool IsNull { get { return _handle == IntPtr.Zero; } }
        public static implicit operator IntPtr(HWND h) { return h._handle; }
        public static explicit operator HWND(IntPtr p) { return new HWND { _handle = p }; }
        public static bool operator ==(HWND a, HWND b) { return a._handle == b._handle; }
        public static bool operator !=(HWND a, HWND b) { return a._handle != b._handle; }
        public override bool Equals(object obj) { return obj is HWND && ((HWND)obj)._handle == _handle; }
        public override int GetHashCode() { return _handle.GetHashCode(); }
        public override string ToString() { return "0x" + _handle.ToString("X"); }
    }

    /// <summary>
    /// Registry key handle. The predefined roots are the fixed values of winreg.h.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HKEY
    {
        private IntPtr _handle;
        public static readonly HKEY NULL;
        public static readonly HKEY HKEY_CURRENT_USER = new HKEY { _handle = (IntPtr)unchecked((int)0x80000001) };
        public static readonly HKEY HKEY_LOCAL_MACHINE = new HKEY { _handle = (IntPtr)unchecked((int)0x80000002) };
        public bool IsNull { get { return _handle == IntPtr.Zero; } }
        public static implicit operator IntPtr(HKEY h) { return h._handle; }
        public static bool operator ==(HKEY a, HKEY b) { return a._handle == b._handle; }
        public static bool operator !=(HKEY a, HKEY b) { return a._handle != b._handle; }
        public override bool Equals(object obj) { return obj is HKEY && ((HKEY)obj)._handle == _handle; }
        public override int GetHashCode() { return _handle.GetHashCode(); }
        public override string ToString() { return "0x" + _handle.ToString("X"); }
    }

    /// <summary>Module handle (HINSTANCE / HMODULE); NULL names the process's own executable.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HINSTANCE
    {
        private IntPtr _handle;
        public static readonly HINSTANCE NULL;
        public bool IsNull { get { return _handle == IntPtr.Zero; } }
        public static implicit operator IntPtr(HINSTANCE h) { return h._handle; }
        public static explicit operator HINSTANCE(IntPtr p) { return new HINSTANCE { _handle = p }; }
    }

    /// <summary>Menu handle.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HMENU
    {
        private IntPtr _handle;
        public static readonly HMENU NULL;
        public static implicit operator IntPtr(HMENU h) { return h._handle; }
        public static explicit operator HMENU(IntPtr p) { return new HMENU { _handle = p }; }
    }

    /// <summary>Display monitor handle.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HMONITOR
    {
        private IntPtr _handle;
        public static readonly HMONITOR NULL;
        public static implicit operator IntPtr(HMONITOR h) { return h._handle; }
        public static explicit operator HMONITOR(IntPtr p) { return new HMONITOR { _handle = p }; }
    }

    /// <summary>WinINet session/connection handle; NULL sets process-wide options.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HINTERNET
    {
        private IntPtr _handle;
        public static readonly HINTERNET NULL;
        public static implicit operator IntPtr(HINTERNET h) { return h._handle; }
        public static explicit operator HINTERNET(IntPtr p) { return new HINTERNET { _handle = p }; }
    }

    /// <summary>PDH query handle.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PDH_HQUERY
    {
        private IntPtr _handle;
        public static readonly PDH_HQUERY NULL;
        public bool IsNull { get { return _handle == IntPtr.Zero; } }
        public override string ToString() { return "0x" + _handle.ToString("X"); }
    }

    /// <summary>PDH counter handle.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PDH_HCOUNTER
    {
        private IntPtr _handle;
        public static readonly PDH_HCOUNTER NULL;
        public bool IsNull { get { return _handle == IntPtr.Zero; } }
        public override string ToString() { return "0x" + _handle.ToString("X"); }
    }

    /// <summary>Pointer to a native SAFEARRAY descriptor.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LPSAFEARRAY
    {
        private IntPtr _pointer;
        public static readonly LPSAFEARRAY NULL;
        public bool IsNull { get { return _pointer == IntPtr.Zero; } }
        public static implicit operator IntPtr(LPSAFEARRAY p) { return p._pointer; }
        public static explicit operator LPSAFEARRAY(IntPtr p) { return new LPSAFEARRAY { _pointer = p }; }
    }

    /// <summary>ESE (JET) handles and ids, as declared in esent.h.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct JET_INSTANCE { public UINT_PTR Value; }

    [StructLayout(LayoutKind.Sequential)]
    public struct JET_SESID { public UINT_PTR Value; }

    [StructLayout(LayoutKind.Sequential)]
    public struct JET_TABLEID { public UINT_PTR Value; }

    [StructLayout(LayoutKind.Sequential)]
    public struct JET_COLUMNID { public uint Value; }

    /// <summary>
    /// Service control manager / service handle (SC_HANDLE); closed with CloseServiceHandle.
    /// </summary>
    public sealed class SC_HANDLE : SafeHandleZeroOrMinusOneIsInvalid
    {
        public SC_HANDLE() : base(true) { }

        protected override bool ReleaseHandle()
        {
            return ADVAPI32.CloseServiceHandle(handle);
        }
    }
}
