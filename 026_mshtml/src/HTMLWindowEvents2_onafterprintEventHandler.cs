/*
 * Declares the handler for a window's after-print event; it receives the event object and returns
 * nothing.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLWindowEvents2_onafterprintEventHandler")]
    public delegate void HTMLWindowEvents2_onafterprintEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
