/*
 * Signature of the onkeydown event: it takes the IHTMLEventObj and returns nothing, unlike
 * onkeypress.
 */
using System.Runtime.InteropServices;

namespace mshtml;

[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLStyleElementEvents2_onkeydownEventHandler")]
public delegate void HTMLStyleElementEvents2_onkeydownEventHandler(
    [MarshalAs(UnmanagedType.Interface)] [In]
    IHTMLEventObj pEvtObj);
