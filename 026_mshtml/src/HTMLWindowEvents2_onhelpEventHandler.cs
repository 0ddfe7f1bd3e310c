/*
 * Declares the handler for a window's help event, which returns a bool to the source that raised
 * it.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLWindowEvents2_onhelpEventHandler")]
    public delegate bool HTMLWindowEvents2_onhelpEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
