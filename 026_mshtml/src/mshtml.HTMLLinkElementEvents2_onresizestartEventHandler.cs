/*
 * Bool-returning delegate whose one argument is passed in as a COM interface.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate bool HTMLLinkElementEvents2_onresizestartEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
