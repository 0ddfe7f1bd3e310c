/*
 * Exposes scrollTop and scrollLeft from the MSHTML element interface with this GUID as readable
 * and writable integers, each tagged with its DispId. ComImport and TypeIdentifier let it match
 * any interface definition with the same GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    [Guid("3050F434-98B5-11CF-BB82-00AA00BDCE0B")]
    [ComImport]
    [TypeIdentifier]
    public interface IHTMLElement2
    {
        [DispId(-2147417053)]
        int scrollTop
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417053)]
            get;
            // The In flag marshals the new offset in one direction only, into the COM object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417053)]
            [param: In]
            set;
        }

        [DispId(-2147417052)]
        int scrollLeft
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417052)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(-2147417052)]
            [param: In]
            set;
        }
    }
}
