/*
 * Declares the handler for a window's resize event; it receives the event object and returns
 * nothing.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLWindowEvents2_onresizeEventHandler")]
    public delegate void HTMLWindowEvents2_onresizeEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
