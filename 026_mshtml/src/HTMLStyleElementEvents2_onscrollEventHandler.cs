/*
 * Void COM event callback that receives the event object as a marshaled interface and returns no
 * value.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onscrollEventHandler")]
    public delegate void HTMLStyleElementEvents2_onscrollEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
