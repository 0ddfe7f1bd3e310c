/*
 * Signature of the onbeforeactivate event: it takes the IHTMLEventObj, and its bool result is
 * passed back to the source.
 */
using System.Runtime.InteropServices;

namespace mshtml;

[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLStyleElementEvents2_onbeforeactivateEventHandler")]
public delegate bool HTMLStyleElementEvents2_onbeforeactivateEventHandler(
    [MarshalAs(UnmanagedType.Interface)] [In]
    IHTMLEventObj pEvtObj);
