/*
 * Void COM event handler taking one interface argument that is passed in only, with no result
 * returned.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onrowsdeleteEventHandler")]
    public delegate void HTMLStyleElementEvents2_onrowsdeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
