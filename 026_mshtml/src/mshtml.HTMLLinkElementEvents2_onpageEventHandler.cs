/*
 * Void delegate type whose one argument is marshalled as a COM interface.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate void HTMLLinkElementEvents2_onpageEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
