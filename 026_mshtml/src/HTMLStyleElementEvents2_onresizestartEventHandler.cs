/*
 * Bool-returning handler; its result is marshaled back to the COM caller as the event's return
 * value.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onresizestartEventHandler")]
    public delegate bool HTMLStyleElementEvents2_onresizestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
