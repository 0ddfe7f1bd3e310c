/*
 * Exposes only documentElement from the MSHTML document interface with this GUID. The root element
 * comes back as a COM interface pointer marshalled to IHTMLElement.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace mshtml
{
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLDocument3
    {
        [DispId(1075)]
        IHTMLElement documentElement
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1075)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
}
