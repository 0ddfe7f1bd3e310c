/*
 * Void event handler type that TypeIdentifier makes equivalent to any delegate declared with the
 * same GUID and name.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onrowsinsertedEventHandler")]
    public delegate void HTMLStyleElementEvents2_onrowsinsertedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
