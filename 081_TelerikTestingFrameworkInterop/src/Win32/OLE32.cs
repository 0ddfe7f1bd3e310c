/*
 * Declares P/Invoke bindings to COM functions in ole32.dll: object creation, per-thread COM
 * initialization and teardown, and COM task-memory allocation. Each call reports failure through
 * its return value, and SetLastError is on, so Marshal.GetLastWin32Error is also available
 * afterwards.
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
    public static class OLE32
    {
        /// <summary>
        /// LPStruct marshalling passes each Guid by pointer, as the native class ID and interface
        /// ID arguments expect, and the created object comes back through ppv as a managed COM
        /// wrapper.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("ole32.dll", EntryPoint = "CoCreateInstance", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT CoCreateInstance([In] [MarshalAs(UnmanagedType.LPStruct)] Guid rclsid, [In] IUnknown pUnkOuter, [In] CLSCTX dwClsContext, [In] [MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.Interface)] out object ppv);
    
        /// <summary>
        /// SizeParamIndex=4 is zero-based, so the length of pResults is taken from dwCount; passing
        /// three MULTI_QI entries needs dwCount set to 3.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("ole32.dll", EntryPoint = "CoCreateInstanceEx", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT CoCreateInstanceEx([In] [MarshalAs(UnmanagedType.LPStruct)] Guid rclsid, [In] IUnknown pUnkOuter, [In] CLSCTX dwClsContext, [In] ref COSERVERINFO pServerInfo, [In] uint dwCount, [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=4)] MULTI_QI[] pResults);

        [DllImportAttribute("ole32.dll", EntryPoint = "CoInitialize", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT CoInitialize(UINT_PTR pvReserved);
    
        /// <summary>
        /// When no mode is given the thread joins a single-threaded apartment; every successful
        /// initialization on a thread has to be matched by one CoUninitialize on that same thread.
        /// </summary>
        [DllImportAttribute("ole32.dll", EntryPoint = "CoInitializeEx", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HRESULT CoInitializeEx([In] UINT_PTR pvReserved, [In] COINIT dwCoInit = COINIT.COINIT_APARTMENTTHREADED);

        /// <summary>
        /// A block obtained here must be released with CoTaskMemFree, and CoTaskMemRealloc may
        /// return a different address from the one it was given.
        /// </summary>
        [DllImportAttribute("ole32.dll", EntryPoint = "CoTaskMemAlloc", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern UINT_PTR CoTaskMemAlloc(UINT_PTR cb);

        [DllImportAttribute("ole32.dll", EntryPoint = "CoTaskMemFree", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern void CoTaskMemFree(UINT_PTR pv);

        [DllImportAttribute("ole32.dll", EntryPoint = "CoTaskMemRealloc", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern UINT_PTR CoTaskMemRealloc(UINT_PTR pv, UINT_PTR cb);
    
        [DllImportAttribute("ole32.dll", EntryPoint = "CoUninitialize", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern void CoUninitialize();
    }
}
