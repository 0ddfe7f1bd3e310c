/*
 * Exposes a window's COM event source as eleven ordinary .NET events. ComEventInterface ties them
 * to the HTMLWindowEvents2 source interface, so a handler added with += is called when the window
 * raises that callback. Each event uses its own delegate type, declared in the neighbouring files.
 * Most of these delegates take the IHTMLEventObj; onerror and onhelp differ.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLWindowEvents2_Event")]
    [ComEventInterface(typeof(HTMLWindowEvents2), typeof(HTMLWindowEvents2))]
    public interface HTMLWindowEvents2_Event
    {
        event HTMLWindowEvents2_onloadEventHandler onload;

        event HTMLWindowEvents2_onunloadEventHandler onunload;

        /// <summary>
        /// The onhelp handler returns a bool, which goes back to the source that raised the event.
        /// </summary>
        event HTMLWindowEvents2_onhelpEventHandler onhelp;

        event HTMLWindowEvents2_onfocusEventHandler onfocus;

        event HTMLWindowEvents2_onblurEventHandler onblur;

        /// <summary>
        /// Unlike the other events here, onerror passes no event object: it passes a description
        /// and a url as BSTR strings, plus an int line.
        /// </summary>
        event HTMLWindowEvents2_onerrorEventHandler onerror;

        event HTMLWindowEvents2_onresizeEventHandler onresize;

        event HTMLWindowEvents2_onscrollEventHandler onscroll;

        event HTMLWindowEvents2_onbeforeunloadEventHandler onbeforeunload;

        event HTMLWindowEvents2_onbeforeprintEventHandler onbeforeprint;

        event HTMLWindowEvents2_onafterprintEventHandler onafterprint;

    }
}
