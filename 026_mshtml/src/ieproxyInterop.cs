/*
 * Declares managed delegate signatures for the event handlers of an HTML map element's event
 * interface, each taking the event object as a COM interface pointer. Every delegate carries a
 * TypeIdentifier pairing one shared type-library GUID with its full type name. The runtime uses
 * that pair to treat the delegate as the same type as an identically identified delegate in
 * another assembly. Eight handlers return nothing and three return bool.
 */
namespace mshtml
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Keep the GUID and the name string exactly as written, because type equivalence matches on
    /// both and any change makes this a separate type. The In and MarshalAs Interface attributes
    /// pass pEvtObj one way, as an IHTMLEventObj reference to the caller's COM object.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onpropertychangeEventHandler")]
    public delegate void HTMLMapEvents2_onpropertychangeEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onreadystatechangeEventHandler")]
    public delegate void HTMLMapEvents2_onreadystatechangeEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onresizeEventHandler")]
    public delegate void HTMLMapEvents2_onresizeEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onresizeendEventHandler")]
    public delegate void HTMLMapEvents2_onresizeendEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// Unlike the void handlers, this signature returns bool, and that value goes back to the event
    /// source as the handler's result.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onresizestartEventHandler")]
    public delegate bool HTMLMapEvents2_onresizestartEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onrowenterEventHandler")]
    public delegate void HTMLMapEvents2_onrowenterEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// Returns bool like onresizestart, so the handler's result is handed back to the event source.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onrowexitEventHandler")]
    public delegate bool HTMLMapEvents2_onrowexitEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onrowsdeleteEventHandler")]
    public delegate void HTMLMapEvents2_onrowsdeleteEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onrowsinsertedEventHandler")]
    public delegate void HTMLMapEvents2_onrowsinsertedEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onscrollEventHandler")]
    public delegate void HTMLMapEvents2_onscrollEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The third and last bool-returning handler, with the same shared GUID as every other delegate
    /// in the namespace.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLMapEvents2_onselectstartEventHandler")]
    public delegate bool HTMLMapEvents2_onselectstartEventHandler(
        [In][MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);


} // END NAMESPACE
