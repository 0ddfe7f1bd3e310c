/*
 * Declares delegate signatures for handlers of events raised on HTML area elements, each taking
 * the event object as a COM interface pointer. The paste, resizestart, rowexit and selectstart
 * handlers return bool, and the rest return nothing. Each delegate carries a type-identifier
 * attribute so the runtime can match it, by scope GUID and name, with identically identified
 * copies in other assemblies.
 */
namespace mshtml
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// The first attribute argument is the scope GUID, which every delegate here shares, and the
    /// second is the full type name; both must equal those of another copy for the runtime to treat
    /// the two types as equivalent.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onpasteEventHandler")]
    public delegate bool HTMLAreaEvents2_onpasteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onpropertychangeEventHandler")]
    public delegate void HTMLAreaEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onreadystatechangeEventHandler")]
    public delegate void HTMLAreaEvents2_onreadystatechangeEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onresizeEventHandler")]
    public delegate void HTMLAreaEvents2_onresizeEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onresizeendEventHandler")]
    public delegate void HTMLAreaEvents2_onresizeendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onresizestartEventHandler")]
    public delegate bool HTMLAreaEvents2_onresizestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onrowenterEventHandler")]
    public delegate void HTMLAreaEvents2_onrowenterEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);

    /// <summary>
    /// Like onpaste, this handler returns bool, so its result reaches the caller.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onrowexitEventHandler")]
    public delegate bool HTMLAreaEvents2_onrowexitEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onrowsdeleteEventHandler")]
    public delegate void HTMLAreaEvents2_onrowsdeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onrowsinsertedEventHandler")]
    public delegate void HTMLAreaEvents2_onrowsinsertedEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onscrollEventHandler")]
    public delegate void HTMLAreaEvents2_onscrollEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLAreaEvents2_onselectstartEventHandler")]
    public delegate bool HTMLAreaEvents2_onselectstartEventHandler([MarshalAs(UnmanagedType.Interface), In] IHTMLEventObj pEvtObj);
}
