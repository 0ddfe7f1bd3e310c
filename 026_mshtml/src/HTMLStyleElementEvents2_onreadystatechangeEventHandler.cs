/*
 * Event callback taking the IHTMLEventObj argument; because it is void, it reports nothing back to
 * the sender.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onreadystatechangeEventHandler")]
    public delegate void HTMLStyleElementEvents2_onreadystatechangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
