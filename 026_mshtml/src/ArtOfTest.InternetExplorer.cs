/*
 * Declares delegate types for label-element events raised through a COM event source, each taking
 * the event object as a COM interface pointer. Every delegate carries a TypeIdentifier that pairs
 * one shared scope GUID with its own full type name. The runtime treats any two declarations with
 * the same pair as the same type, so these delegates can stand in for other assemblies' copies.
 * Four delegates return bool, and that value is handed back to the event source; the other eight
 * return nothing.
 */
namespace mshtml
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;


    #region Delegate definitions exposed by Coclasses


    /// <summary>
    /// The bool result is marshaled back to the code that raised the event. The [In] marshaling
    /// sends the event object only one way, so nothing is copied back to the caller through the
    /// parameter.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onpasteEventHandler")]
    public delegate bool
    HTMLLabelEvents2_onpasteEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    /// <summary>
    /// The identifier string must keep matching the delegate's full name and namespace. Renaming
    /// one without the other breaks the pairing that type equivalence relies on.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onpropertychangeEventHandler")]
    public delegate void
    HTMLLabelEvents2_onpropertychangeEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onreadystatechangeEventHandler")]
    public delegate void
    HTMLLabelEvents2_onreadystatechangeEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onresizeEventHandler")]
    public delegate void
    HTMLLabelEvents2_onresizeEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onresizeendEventHandler")]
    public delegate void
    HTMLLabelEvents2_onresizeendEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    /// <summary>
    /// Like paste and rowexit, resizestart returns bool, while resize and resizeend return void.
    /// Keep each return type as declared.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onresizestartEventHandler")]
    public delegate bool
    HTMLLabelEvents2_onresizestartEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onrowenterEventHandler")]
    public delegate void
    HTMLLabelEvents2_onrowenterEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onrowexitEventHandler")]
    public delegate bool
    HTMLLabelEvents2_onrowexitEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    /// <summary>
    /// Neither row-change handler returns anything, so it cannot pass a result back to the event
    /// source.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onrowsdeleteEventHandler")]
    public delegate void
    HTMLLabelEvents2_onrowsdeleteEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onrowsinsertedEventHandler")]
    public delegate void
    HTMLLabelEvents2_onrowsinsertedEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onscrollEventHandler")]
    public delegate void
    HTMLLabelEvents2_onscrollEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    

    /// <summary>
    /// This is the last of the four bool-returning delegates, after paste, resizestart and rowexit.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLLabelEvents2_onselectstartEventHandler")]
    public delegate bool
    HTMLLabelEvents2_onselectstartEventHandler(

#line hidden
[In] [MarshalAs(UnmanagedType.Interface)]
IHTMLEventObj pEvtObj);
    
    #endregion
}
