/*
 * Signature of the oncellchange event: it receives the IHTMLEventObj and returns nothing to the
 * source.
 */
using System.Runtime.InteropServices;

namespace mshtml;

[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLStyleElementEvents2_oncellchangeEventHandler")]
public delegate void HTMLStyleElementEvents2_oncellchangeEventHandler(
    [MarshalAs(UnmanagedType.Interface)] [In]
    IHTMLEventObj pEvtObj);
