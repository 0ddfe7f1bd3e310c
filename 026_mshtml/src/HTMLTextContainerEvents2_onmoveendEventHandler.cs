/*
 * Declares the handler that a text container's move-end event calls with its event object; it
 * returns nothing.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTextContainerEvents2_onmoveendEventHandler")]
    public delegate void HTMLTextContainerEvents2_onmoveendEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
