/*
 * Declares the handler for a text container's move-start event, which takes the event object and
 * returns a bool to the caller that raises it.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTextContainerEvents2_onmovestartEventHandler")]
    public delegate bool HTMLTextContainerEvents2_onmovestartEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
