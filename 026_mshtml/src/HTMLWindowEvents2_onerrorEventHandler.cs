/*
 * Declares the window error handler, which takes a BSTR description and a BSTR url, plus the int
 * line, instead of an event object.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLWindowEvents2_onerrorEventHandler")]
    public delegate void HTMLWindowEvents2_onerrorEventHandler([In][MarshalAs(UnmanagedType.BStr)] string description, [In][MarshalAs(UnmanagedType.BStr)] string url, [In] int line);
}
