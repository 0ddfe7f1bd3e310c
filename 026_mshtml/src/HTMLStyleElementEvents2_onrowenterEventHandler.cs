/*
 * Void event callback; pEvtObj arrives as a COM interface reference, so calls on its members go
 * through COM.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onrowenterEventHandler")]
    public delegate void HTMLStyleElementEvents2_onrowenterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
