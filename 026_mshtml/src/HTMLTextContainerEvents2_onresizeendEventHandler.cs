/*
 * Declares the handler that a text container's resize-end event calls with the event object, and
 * it returns nothing.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTextContainerEvents2_onresizeendEventHandler")]
    public delegate void HTMLTextContainerEvents2_onresizeendEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
