/*
 * Delegate for a table's propertychange event; the event object arrives marshaled as a COM
 * interface.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTableEvents2_onpropertychangeEventHandler")]
    public delegate void HTMLTableEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
