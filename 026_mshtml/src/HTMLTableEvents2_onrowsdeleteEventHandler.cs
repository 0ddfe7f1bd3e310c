/*
 * Delegate for the table's rowsdelete event, receiving the event object through COM interface
 * marshaling.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTableEvents2_onrowsdeleteEventHandler")]
    public delegate void HTMLTableEvents2_onrowsdeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
