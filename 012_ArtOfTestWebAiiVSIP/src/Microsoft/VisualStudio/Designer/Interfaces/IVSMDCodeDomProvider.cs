/*
 * Declares, as a COM-imported interface, access to a designer's code provider, returned through
 * IDispatch as a plain object.
 */
namespace Microsoft.VisualStudio.Designer.Interfaces
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("73E59688-C7C4-4A85-AF64-A538754784C5"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeIdentifier]
    public interface IVSMDCodeDomProvider
    {
        object CodeDomProvider { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
