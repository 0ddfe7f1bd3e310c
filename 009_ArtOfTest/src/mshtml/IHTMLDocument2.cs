/*
 * Gives a partial managed view of the MSHTML document COM interface identified by the GUID below,
 * exposing only body and readyState on top of IHTMLDocument. ComImport marks it as an existing COM
 * interface. TypeIdentifier lets the runtime treat it as equivalent to other definitions with the
 * same GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace mshtml
{
    [ComImport]
    [TypeIdentifier]
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        [DispId(1004)]
        IHTMLElement body
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1004)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(1018)]
        string readyState
        {
            // The state arrives from COM as a BSTR and is marshalled to a managed string.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1018)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
