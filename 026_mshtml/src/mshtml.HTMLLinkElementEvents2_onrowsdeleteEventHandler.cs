/*
 * Void delegate whose event object argument crosses as an input COM interface.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate void HTMLLinkElementEvents2_onrowsdeleteEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
