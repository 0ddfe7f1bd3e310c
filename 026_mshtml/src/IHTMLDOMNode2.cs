/*
 * Gives the document that owns a DOM node, returned as an IDispatch-typed object that callers cast
 * to a document interface.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeIdentifier, Guid("3050F80B-98B5-11CF-BB82-00AA00BDCE0B"), ComImport]
    public interface IHTMLDOMNode2
    {
        [DispId(-2147416999)]
        object ownerDocument { [MethodImpl(MethodImplOptions.InternalCall), DispId(-2147416999)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
