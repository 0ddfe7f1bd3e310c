/*
 * Delegate for rowsinserted on a table; its type identity comes from the GUID and name in
 * TypeIdentifier.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTableEvents2_onrowsinsertedEventHandler")]
    public delegate void HTMLTableEvents2_onrowsinsertedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
