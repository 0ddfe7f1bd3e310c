/*
 * Void handler type; TypeIdentifier lets definitions with an equal GUID and name in separate
 * assemblies count as one type.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLStyleElementEvents2_onpropertychangeEventHandler")]
    public delegate void HTMLStyleElementEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
