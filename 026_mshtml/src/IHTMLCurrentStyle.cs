/*
 * Reads a computed style value by attribute name. It passes the name as a BSTR and returns the
 * value as a VARIANT-marshalled object.
 */
namespace mshtml
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("3050F3DB-98B5-11CF-BB82-00AA00BDCE0B"), ComImport]
    public interface IHTMLCurrentStyle
    {
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-2147417610)]
        object getAttribute([In, MarshalAs(UnmanagedType.BStr)] string strAttributeName, [In] int lFlags = 0);
    }
}
