/*
 * Handler for readystatechange on a table; TypeIdentifier makes this type equivalent to others
 * with the same GUID and name.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTableEvents2_onreadystatechangeEventHandler")]
    public delegate void HTMLTableEvents2_onreadystatechangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
