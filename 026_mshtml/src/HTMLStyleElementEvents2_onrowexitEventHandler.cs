/*
 * Bool-returning COM event handler that shares its TypeIdentifier GUID with the other handler
 * types.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onrowexitEventHandler")]
    public delegate bool HTMLStyleElementEvents2_onrowexitEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
