/*
 * Handler for rowexit; like resizestart and selectstart, it returns a bool instead of void.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLTableEvents2_onrowexitEventHandler")]
    public delegate bool HTMLTableEvents2_onrowexitEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
