/*
 * Exposes only compatMode from the MSHTML document interface with this GUID. The value arrives as
 * a COM BSTR and is marshalled to a managed string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace mshtml
{
    [ComImport]
    [Guid("3050F80C-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLDocument5
    {
        [DispId(1102)]
        string compatMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1102)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
