/*
 * Signature of the onfocus event: it takes the marshaled IHTMLEventObj and returns nothing.
 */
using System.Runtime.InteropServices;

namespace mshtml;

[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLStyleElementEvents2_onfocusEventHandler")]
public delegate void HTMLStyleElementEvents2_onfocusEventHandler(
    [MarshalAs(UnmanagedType.Interface)] [In]
    IHTMLEventObj pEvtObj);
