/*
 * Delegate signature returning a bool for a COM-marshalled input event object.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate bool HTMLLinkElementEvents2_onrowexitEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
