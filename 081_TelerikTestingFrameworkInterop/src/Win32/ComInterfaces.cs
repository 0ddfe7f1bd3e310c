using System;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
    // COM interfaces that the declarations of this part pass around. Members are listed in vtable
    // order up to the last one that is called; interfaces only handed through have none.

    /// <summary>IMalloc, in vtable order.</summary>
    [ComImport, Guid(Constants.InterfaceGuidStrings.IMalloc)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMalloc
    {
        [PreserveSig] UINT_PTR Alloc(UINT_PTR cb);
        [PreserveSig] UINT_PTR Realloc(UINT_PTR pv, UINT_PTR cb);
        [PreserveSig] void Free(UINT_PTR pv);
        [PreserveSig] UINT_PTR GetSize(UINT_PTR pv);
        [PreserveSig] int DidAlloc(UINT_PTR pv);
        [PreserveSig] void HeapMinimize();
    }

    /// <summary>IShellItem, in vtable order up to GetDisplayName.</summary>
    [ComImport, Guid(Constants.InterfaceGuidStrings.IShellItem)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellItem
    {
        [PreserveSig]
        HRESULT BindToHandler(UINT_PTR pbc, [In, MarshalAs(UnmanagedType.LPStruct)] Guid bhid, [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, out UINT_PTR ppv);

        [PreserveSig]
        HRESULT GetParent(out IShellItem ppsi);

        [PreserveSig]
        HRESULT GetDisplayName(SIGDN sigdnName, out UINT_PTR ppszName);
    }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IShellItemFilter)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IShellItemFilter { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IMoniker)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMoniker { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IBindCtx)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBindCtx { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IAdviseSink)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAdviseSink { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IEnumFORMATETC)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumFORMATETC { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IEnumSTATDATA)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumSTATDATA { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IInternetSecurityManager)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInternetSecurityManager { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IInternetSecurityManagerEx2)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInternetSecurityManagerEx2 { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IRecordInfo)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRecordInfo { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.ITypeInfo)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITypeInfo { }

    [ComImport, Guid(Constants.InterfaceGuidStrings.IWbemQualifierSet)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWbemQualifierSet { }

    /// <summary>The shell's common open dialog (CLSID_FileOpenDialog).</summary>
    [ComImport, Guid(Constants.Guids.FileOpenDialogGuid)]
    public class FileOpenDialogRCW { }

    /// <summary>The shell's common save dialog (CLSID_FileSaveDialog).</summary>
    [ComImport, Guid(Constants.Guids.FileSaveDialogGuid)]
    public class FileSaveDialogRCW { }
}
