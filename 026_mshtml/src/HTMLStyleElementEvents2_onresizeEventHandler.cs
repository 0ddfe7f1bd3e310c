/*
 * Void COM event handler; type equivalence depends on keeping both the GUID and the full name
 * string unchanged.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onresizeEventHandler")]
    public delegate void HTMLStyleElementEvents2_onresizeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
