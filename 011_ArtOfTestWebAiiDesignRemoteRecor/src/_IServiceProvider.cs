/*
 * Declares a COM interface, imported by its GUID with an IUnknown layout, whose QueryService
 * returns the object for a given service and interface GUID.
 */
using System;
using System.Runtime.InteropServices;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace ArtOfTest.WebAii.Design.RemoteRecorder
{
    [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface _IServiceProvider
    {
        void QueryService(ref Guid guid, ref Guid riid, [MarshalAs(UnmanagedType.Interface)]out Object Obj);
    }
}
