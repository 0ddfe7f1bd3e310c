/*
 * Handler whose bool result goes back to the COM code raising the event, unlike the void handlers.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onmovestartEventHandler")]
    public delegate bool HTMLStyleElementEvents2_onmovestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
