/*
 * Signature of the ondatasetchanged event: it receives the IHTMLEventObj as an input interface and
 * returns nothing.
 */
using System.Runtime.InteropServices;

namespace mshtml;

[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLStyleElementEvents2_ondatasetchangedEventHandler")]
public delegate void HTMLStyleElementEvents2_ondatasetchangedEventHandler(
    [MarshalAs(UnmanagedType.Interface)] [In]
    IHTMLEventObj pEvtObj);
