/*
 * Signature of the onbeforecopy event: it receives the IHTMLEventObj and returns a bool to the
 * event source.
 */
using System.Runtime.InteropServices;

namespace mshtml;

[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLStyleElementEvents2_onbeforecopyEventHandler")]
public delegate bool HTMLStyleElementEvents2_onbeforecopyEventHandler(
    [MarshalAs(UnmanagedType.Interface)] [In]
    IHTMLEventObj pEvtObj);
