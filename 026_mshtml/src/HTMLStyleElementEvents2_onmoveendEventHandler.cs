/*
 * Same void handler shape, matched to its COM counterpart by the GUID and name in TypeIdentifier.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onmoveendEventHandler")]
    public delegate void HTMLStyleElementEvents2_onmoveendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
