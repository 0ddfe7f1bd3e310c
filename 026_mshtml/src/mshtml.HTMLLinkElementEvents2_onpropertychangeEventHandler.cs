/*
 * Void handler delegate whose event object is passed in as a COM interface.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    public delegate void HTMLLinkElementEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
