/*
 * Delegate type for void handlers of one COM-marshalled event object.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate void HTMLLinkElementEvents2_onrowsinsertedEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
