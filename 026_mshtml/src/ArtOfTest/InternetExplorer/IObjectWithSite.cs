/*
 * Declares the COM IObjectWithSite interface as IUnknown-based, with PreserveSig so that SetSite
 * and GetSite return raw HRESULTs instead of throwing on failure.
 */
using System;
using System.Runtime.InteropServices;
using ArtOfTest.InternetExplorer.BrowserHelper;

namespace ArtOfTest.InternetExplorer
{
    [
        ComVisible(true),
        Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
    ]

    public interface IObjectWithSite
    {
        [PreserveSig]
        int SetSite([MarshalAs(UnmanagedType.IUnknown)]
                        object site);

        [PreserveSig]
        int GetSite(ref Guid guid, out IntPtr ppvSite);
    }
}
