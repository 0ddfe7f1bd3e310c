/*
 * Declares the handler that a text container's scroll event calls with its event object, returning
 * nothing.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTextContainerEvents2_onscrollEventHandler")]
    public delegate void HTMLTextContainerEvents2_onscrollEventHandler([In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
