/*
 * Delegate signature taking a COM event object and returning a bool to its caller.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate bool HTMLLinkElementEvents2_onmovestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
