#pragma warning disable CS0109
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// Each event here is named after a method of HTMLDocumentEvents2, and its delegate must have
    /// the same return type and parameter as that method. For example, onhelp uses a bool-returning
    /// delegate because HTMLDocumentEvents2.onhelp returns bool, while onkeydown uses a void one.
    /// The first ComEventInterface argument names the source interface, and the TypeIdentifier
    /// scope GUID and name must stay exactly as they are for equivalence to hold.
    /// </summary>
    [ComEventInterface(typeof(HTMLDocumentEvents2), typeof(HTMLDocumentEvents2)), TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_Event")]
    public interface HTMLDocumentEvents2_Event
    {
        // Events
        event HTMLDocumentEvents2_onhelpEventHandler onhelp;

        /// <summary>
        /// onclick's delegate returns bool, mirroring the sink method at DispId -600, so a
        /// handler's answer is carried back through that method.
        /// </summary>
        event HTMLDocumentEvents2_onclickEventHandler onclick;

        event HTMLDocumentEvents2_ondblclickEventHandler ondblclick;

        event HTMLDocumentEvents2_onkeydownEventHandler onkeydown;

        event HTMLDocumentEvents2_onkeyupEventHandler onkeyup;

        event HTMLDocumentEvents2_onkeypressEventHandler onkeypress;

        event HTMLDocumentEvents2_onmousedownEventHandler onmousedown;

        event HTMLDocumentEvents2_onmousemoveEventHandler onmousemove;

        event HTMLDocumentEvents2_onmouseupEventHandler onmouseup;

        event HTMLDocumentEvents2_onmouseoutEventHandler onmouseout;

        event HTMLDocumentEvents2_onmouseoverEventHandler onmouseover;

        /// <summary>
        /// This event uses the document-specific onreadystatechange delegate. The
        /// HTMLControlElementEvents2 delegate further down has the same shape but is a separate
        /// type, so the two cannot be swapped here.
        /// </summary>
        event HTMLDocumentEvents2_onreadystatechangeEventHandler onreadystatechange;

        event HTMLDocumentEvents2_onbeforeupdateEventHandler onbeforeupdate;

        event HTMLDocumentEvents2_onafterupdateEventHandler onafterupdate;

        event HTMLDocumentEvents2_onrowexitEventHandler onrowexit;

        event HTMLDocumentEvents2_onrowenterEventHandler onrowenter;

        event HTMLDocumentEvents2_ondragstartEventHandler ondragstart;

        event HTMLDocumentEvents2_onselectstartEventHandler onselectstart;

        event HTMLDocumentEvents2_onerrorupdateEventHandler onerrorupdate;

        event HTMLDocumentEvents2_oncontextmenuEventHandler oncontextmenu;

        event HTMLDocumentEvents2_onstopEventHandler onstop;

        event HTMLDocumentEvents2_onrowsdeleteEventHandler onrowsdelete;

        event HTMLDocumentEvents2_onrowsinsertedEventHandler onrowsinserted;

        event HTMLDocumentEvents2_oncellchangeEventHandler oncellchange;

        /// <summary>
        /// As with onreadystatechange, the delegate must be the HTMLDocumentEvents2 one, even
        /// though an HTMLControlElementEvents2 onpropertychange delegate with an identical
        /// signature is declared below.
        /// </summary>
        event HTMLDocumentEvents2_onpropertychangeEventHandler onpropertychange;

        event HTMLDocumentEvents2_ondatasetchangedEventHandler ondatasetchanged;

        event HTMLDocumentEvents2_ondataavailableEventHandler ondataavailable;

        event HTMLDocumentEvents2_ondatasetcompleteEventHandler ondatasetcomplete;

        event HTMLDocumentEvents2_onbeforeeditfocusEventHandler onbeforeeditfocus;

        event HTMLDocumentEvents2_onselectionchangeEventHandler onselectionchange;

        event HTMLDocumentEvents2_oncontrolselectEventHandler oncontrolselect;

        event HTMLDocumentEvents2_onmousewheelEventHandler onmousewheel;

        event HTMLDocumentEvents2_onfocusinEventHandler onfocusin;

        event HTMLDocumentEvents2_onfocusoutEventHandler onfocusout;

        event HTMLDocumentEvents2_onactivateEventHandler onactivate;

        event HTMLDocumentEvents2_ondeactivateEventHandler ondeactivate;

        event HTMLDocumentEvents2_onbeforeactivateEventHandler onbeforeactivate;

        event HTMLDocumentEvents2_onbeforedeactivateEventHandler onbeforedeactivate;
    }

    /// <summary>
    /// The document fires these methods through IDispatch.Invoke with each method's DispId, so
    /// their order in this interface has no effect; only the DispId values must be exact. For
    /// example, onkeypress (-603) is declared before onkeyup (-604) without consequence. The Guid
    /// must match the interface the document's connection point offers, or no sink can be
    /// connected.
    /// </summary>
    [ComImport(), TypeIdentifier, Guid("3050F613-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface HTMLDocumentEvents2
    {
        /// <summary>
        /// PreserveSig keeps bool or void as the real result instead of mapping it to an HRESULT,
        /// so a bool method hands the handler's value back to the caller of Invoke. InternalCall
        /// marks the body as supplied by the runtime, which is why no implementation is written.
        /// </summary>
        [DispId(-2147418102), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onhelp([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        /// <summary>
        /// The values -600 through -609 used here and below are the standard OLE stock event
        /// DISPIDs for click, double-click, key and mouse events and ready-state change.
        /// </summary>
        [DispId(-600), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onclick([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-601), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ondblclick([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        /// <summary>
        /// onkeydown and onkeyup return void, so their handlers cannot report a result, unlike
        /// onkeypress below.
        /// </summary>
        [DispId(-602), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onkeydown([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-604), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onkeyup([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-603), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onkeypress([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-605), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onmousedown([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-606), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onmousemove([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-607), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onmouseup([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        /// <summary>
        /// These large negative DispIds are kept as given. Each must equal the number the document
        /// passes to Invoke, so copy them exactly when adding or changing a member.
        /// </summary>
        [DispId(-2147418103), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onmouseout([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418104), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onmouseover([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-609), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onreadystatechange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418108), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onbeforeupdate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418107), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onafterupdate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418106), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onrowexit([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418105), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onrowenter([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418101), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ondragstart([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418100), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onselectstart([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418099), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onerrorupdate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        /// <summary>
        /// Positive DispIds such as 1023 are dispatched the same way as the negative ones; only a
        /// match with the incoming number matters.
        /// </summary>
        [DispId(1023), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool oncontextmenu([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1026), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onstop([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418080), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onrowsdelete([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418079), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onrowsinserted([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418078), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void oncellchange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418093), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onpropertychange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418098), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ondatasetchanged([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418097), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ondataavailable([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(-2147418096), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ondatasetcomplete([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1027), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onbeforeeditfocus([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1037), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onselectionchange([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        /// <summary>
        /// oncontrolselect and onmousewheel return bool, while most of the focus and activation
        /// methods after them return void. Keep each delegate's return type in step with its method
        /// here.
        /// </summary>
        [DispId(1036), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool oncontrolselect([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1033), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onmousewheel([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1048), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onfocusin([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1049), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onfocusout([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1044), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void onactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1045), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ondeactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        [DispId(1047), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onbeforeactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

        /// <summary>
        /// onbeforedeactivate has DispId 1034, next to onmousewheel's 1033 rather than beside
        /// onbeforeactivate's 1047. The values, not their grouping, decide which method a call
        /// reaches.
        /// </summary>
        [DispId(1034), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool onbeforedeactivate([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
    }

    /// <summary>
    /// Delegates for the HTMLDocumentEvents2_Event events: each takes the IHTMLEventObj of the
    /// firing event, marshaled as a COM interface, and mirrors the return type of the sink method
    /// with the same name. The TypeIdentifier name must equal the delegate's full name for type
    /// equivalence to apply.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onafterupdateEventHandler")]
    public delegate void HTMLDocumentEvents2_onafterupdateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The bool return is required because HTMLDocumentEvents2.onbeforedeactivate returns bool; a
    /// void delegate would not fit that event's signature.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onbeforedeactivateEventHandler")]
    public delegate bool HTMLDocumentEvents2_onbeforedeactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onbeforeactivateEventHandler")]
    public delegate bool HTMLDocumentEvents2_onbeforeactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onactivateEventHandler")]
    public delegate void HTMLDocumentEvents2_onactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onbeforeeditfocusEventHandler")]
    public delegate void HTMLDocumentEvents2_onbeforeeditfocusEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The HTMLControlElementEvents2 delegates share this file's scope GUID but are named for a
    /// different event interface. They are distinct types from the HTMLDocumentEvents2 delegates
    /// even where the signatures agree, so a handler typed as one cannot be attached to an event
    /// declared with the other.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onpropertychangeEventHandler")]
    public delegate void HTMLControlElementEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onreadystatechangeEventHandler")]
    public delegate void HTMLControlElementEvents2_onreadystatechangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onrowexit returns bool, just like the document sink's onrowexit, whereas onrowenter just
    /// below returns void.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onrowexitEventHandler")]
    public delegate bool HTMLControlElementEvents2_onrowexitEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onrowenterEventHandler")]
    public delegate void HTMLControlElementEvents2_onrowenterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onselectstartEventHandler")]
    public delegate bool HTMLControlElementEvents2_onselectstartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onscroll, onpage and the three resize delegates have no counterpart in HTMLDocumentEvents2;
    /// of these, only onresizestart returns bool.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onscrollEventHandler")]
    public delegate void HTMLControlElementEvents2_onscrollEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onpageEventHandler")]
    public delegate void HTMLControlElementEvents2_onpageEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onresizestartEventHandler")]
    public delegate bool HTMLControlElementEvents2_onresizestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onresizeEventHandler")]
    public delegate void HTMLControlElementEvents2_onresizeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onresizeendEventHandler")]
    public delegate void HTMLControlElementEvents2_onresizeendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onrowsdeleteEventHandler")]
    public delegate void HTMLControlElementEvents2_onrowsdeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onrowsinsertedEventHandler")]
    public delegate void HTMLControlElementEvents2_onrowsinsertedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// Like the other bool delegates, onpaste's return value is passed back to whatever invoked the
    /// handler, so a void signature here would change what callers receive.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLControlElementEvents2_onpasteEventHandler")]
    public delegate bool HTMLControlElementEvents2_onpasteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
