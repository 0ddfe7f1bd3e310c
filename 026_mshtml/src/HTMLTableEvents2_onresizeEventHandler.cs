/*
 * Handler for a table's resize event, taking the event object marshaled as an interface.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTableEvents2_onresizeEventHandler")]
    public delegate void HTMLTableEvents2_onresizeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
