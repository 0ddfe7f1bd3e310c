using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.InternetExplorer
{
    /// <summary>
    /// Class contexts of CoGetClassObject (objbase.h).
    /// </summary>
    [Flags]
    public enum CLSCTX : uint
    {
        CLSCTX_INPROC_SERVER = 0x1,
        CLSCTX_INPROC_HANDLER = 0x2,
        CLSCTX_LOCAL_SERVER = 0x4,
        CLSCTX_REMOTE_SERVER = 0x10
    }

    /// <summary>
    /// IClassFactory (unknwn.h), as returned by CoGetClassObject for the MIME filter.
    /// </summary>
    [ComImport, Guid("00000001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClassFactory
    {
        void CreateInstance([MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, ref Guid riid, out IntPtr ppvObject);
        void LockServer(bool fLock);
    }

    /// <summary>
    /// The URL moniker session (urlmon.h), through which FilterUtils registers its MIME filter. The
    /// two methods before RegisterMimeFilter keep its place in the vtable.
    /// </summary>
    [ComImport, Guid("79EAC9E7-BAF9-11CE-8C82-00AA004BA90B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInternetSession
    {
        void RegisterNameSpace(IClassFactory pCF, ref Guid rclsid, [MarshalAs(UnmanagedType.LPWStr)] string pwzProtocol, uint cPatterns, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr)] string[] ppwzPatterns, uint dwReserved);
        void UnregisterNameSpace(IClassFactory pCF, [MarshalAs(UnmanagedType.LPWStr)] string pszProtocol);
        void RegisterMimeFilter(IClassFactory pCF, ref Guid rclsid, [MarshalAs(UnmanagedType.LPWStr)] string pwzType);
    }
}
