/*
 * Delegate type for void handlers receiving one input-only COM event object.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate void HTMLLinkElementEvents2_onreadystatechangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
