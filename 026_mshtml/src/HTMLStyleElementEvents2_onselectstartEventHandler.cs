/*
 * Bool-returning COM event handler; the value it returns is handed back across the COM boundary to
 * the caller.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onselectstartEventHandler")]
    public delegate bool HTMLStyleElementEvents2_onselectstartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
