/*
 * Void handler signature taking a single input-only COM interface event object.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate void HTMLLinkElementEvents2_onscrollEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
