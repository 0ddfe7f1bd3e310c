/*
 * Delegate taking a COM interface event object and returning a bool result.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate bool HTMLLinkElementEvents2_onpasteEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
