/*
 * Reads a document's compatibility mode as a read-only string, marshalled from a BSTR.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3050F80C-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLDocument5
    {
        [DispId(0x44e)]
        string compatMode { [DispId(0x44e), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
