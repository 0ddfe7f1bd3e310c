/*
 * Delegate taking one COM event object and returning a bool to its caller.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate bool HTMLLinkElementEvents2_onselectstartEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
