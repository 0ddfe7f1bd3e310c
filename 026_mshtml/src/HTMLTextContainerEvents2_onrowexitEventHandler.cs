/*
 * Declares the handler for a text container's row-exit event; it returns a bool to the raising
 * source.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTextContainerEvents2_onrowexitEventHandler")]
    public delegate bool HTMLTextContainerEvents2_onrowexitEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
