/*
 * Declares the handler that a text container's rows-inserted event calls with the event object,
 * and it returns nothing.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTextContainerEvents2_onrowsinsertedEventHandler")]
    public delegate void HTMLTextContainerEvents2_onrowsinsertedEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
