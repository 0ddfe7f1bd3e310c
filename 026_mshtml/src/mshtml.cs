/*
 * Declares the managed side of the HTMLInputTextElementEvents2 COM event source for a text input
 * element: one interface that exposes each event as a C# event, plus one delegate type per event
 * that fixes its signature. All types carry TypeIdentifier with one shared scope string, so the
 * runtime can treat them as equivalent to types with the same scope and name in other assemblies.
 * A caller subscribes with += on the interface. The runtime's COM event support uses the source
 * interface named by ComEventInterface to join the element's connection point and calls the
 * delegate with an IHTMLEventObj each time the event fires. Each delegate takes that one argument
 * and returns bool or void, and that split has to match the source interface.
 */
namespace mshtml {
    using System.Runtime.InteropServices;
    
    using mshtml;

    /// <summary>
    /// Both attribute arguments name HTMLInputTextElementEvents2: the first is the source interface
    /// and the second is the event provider type. COM event support reads the source interface from
    /// this attribute to decide which outgoing interface to connect to, so changing it would send
    /// every subscription below to a different sink interface. The TypeIdentifier that follows
    /// gives the interface its equivalence identity as scope plus full name, and both parts must
    /// stay as they are for casts between equivalent copies to succeed.
    /// </summary>
    [ComEventInterface(typeof(HTMLInputTextElementEvents2), typeof(HTMLInputTextElementEvents2))]
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_Event")]
    public interface HTMLInputTextElementEvents2_Event
    {
        /// <summary>
        /// Each event is typed by the delegate with the same suffix declared below. Attaching a
        /// handler adds it to that event's sink, and detaching removes it by delegate equality, so
        /// -= needs the same target object and method that were passed to +=.
        /// </summary>
        event HTMLInputTextElementEvents2_onhelpEventHandler onhelp;

        /// <summary>
        /// Because the onclick delegate returns bool, only one value can go back to the source.
        /// When several handlers share the event, that value comes from the last handler run:
        /// handlers returning true and then false yield false.
        /// </summary>
        event HTMLInputTextElementEvents2_onclickEventHandler onclick;

        event HTMLInputTextElementEvents2_ondblclickEventHandler ondblclick;

        event HTMLInputTextElementEvents2_onkeypressEventHandler onkeypress;

        /// <summary>
        /// The key events differ by return type: onkeypress returns bool, but onkeydown and onkeyup
        /// return void, so a keydown or keyup handler hands nothing back to the source.
        /// </summary>
        event HTMLInputTextElementEvents2_onkeydownEventHandler onkeydown;

        event HTMLInputTextElementEvents2_onkeyupEventHandler onkeyup;

        /// <summary>
        /// All five pointer events in this run, out, over, move, down and up, use void delegates.
        /// Their handlers act only through the event object they receive.
        /// </summary>
        event HTMLInputTextElementEvents2_onmouseoutEventHandler onmouseout;

        event HTMLInputTextElementEvents2_onmouseoverEventHandler onmouseover;

        event HTMLInputTextElementEvents2_onmousemoveEventHandler onmousemove;

        event HTMLInputTextElementEvents2_onmousedownEventHandler onmousedown;

        event HTMLInputTextElementEvents2_onmouseupEventHandler onmouseup;

        /// <summary>
        /// onselectstart returns bool, and onfilterchange right after it returns void, so handlers
        /// for these two adjacent events cannot share one method signature.
        /// </summary>
        event HTMLInputTextElementEvents2_onselectstartEventHandler onselectstart;

        event HTMLInputTextElementEvents2_onfilterchangeEventHandler onfilterchange;

        event HTMLInputTextElementEvents2_ondragstartEventHandler ondragstart;

        /// <summary>
        /// Of the three update events, onbeforeupdate and onerrorupdate return bool and
        /// onafterupdate returns void. Code that handles all three needs two method shapes.
        /// </summary>
        event HTMLInputTextElementEvents2_onbeforeupdateEventHandler onbeforeupdate;

        event HTMLInputTextElementEvents2_onafterupdateEventHandler onafterupdate;

        event HTMLInputTextElementEvents2_onerrorupdateEventHandler onerrorupdate;

        event HTMLInputTextElementEvents2_onrowexitEventHandler onrowexit;

        event HTMLInputTextElementEvents2_onrowenterEventHandler onrowenter;

        /// <summary>
        /// The three data events, dataset changed, data available and dataset complete, all return
        /// void.
        /// </summary>
        event HTMLInputTextElementEvents2_ondatasetchangedEventHandler ondatasetchanged;

        event HTMLInputTextElementEvents2_ondataavailableEventHandler ondataavailable;

        event HTMLInputTextElementEvents2_ondatasetcompleteEventHandler ondatasetcomplete;

        event HTMLInputTextElementEvents2_onlosecaptureEventHandler onlosecapture;

        event HTMLInputTextElementEvents2_onpropertychangeEventHandler onpropertychange;

        event HTMLInputTextElementEvents2_onscrollEventHandler onscroll;

        /// <summary>
        /// onfocus and onblur return void, as do onfocusin and onfocusout further down, so none of
        /// the four focus events passes a value back.
        /// </summary>
        event HTMLInputTextElementEvents2_onfocusEventHandler onfocus;

        event HTMLInputTextElementEvents2_onblurEventHandler onblur;

        event HTMLInputTextElementEvents2_onresizeEventHandler onresize;

        /// <summary>
        /// Among the drag events, ondrag, ondragenter, ondragover and ondrop return bool, while
        /// ondragend and ondragleave return void. Swapping a handler between them requires a change
        /// of return type.
        /// </summary>
        event HTMLInputTextElementEvents2_ondragEventHandler ondrag;

        event HTMLInputTextElementEvents2_ondragendEventHandler ondragend;

        event HTMLInputTextElementEvents2_ondragenterEventHandler ondragenter;

        event HTMLInputTextElementEvents2_ondragoverEventHandler ondragover;

        event HTMLInputTextElementEvents2_ondragleaveEventHandler ondragleave;

        event HTMLInputTextElementEvents2_ondropEventHandler ondrop;

        /// <summary>
        /// The six clipboard events come in before and after pairs for cut, copy and paste, and
        /// every one of them returns bool.
        /// </summary>
        event HTMLInputTextElementEvents2_onbeforecutEventHandler onbeforecut;

        event HTMLInputTextElementEvents2_oncutEventHandler oncut;

        event HTMLInputTextElementEvents2_onbeforecopyEventHandler onbeforecopy;

        event HTMLInputTextElementEvents2_oncopyEventHandler oncopy;

        event HTMLInputTextElementEvents2_onbeforepasteEventHandler onbeforepaste;

        event HTMLInputTextElementEvents2_onpasteEventHandler onpaste;

        /// <summary>
        /// oncontextmenu returns bool, the same as the clipboard events just above it.
        /// </summary>
        event HTMLInputTextElementEvents2_oncontextmenuEventHandler oncontextmenu;

        event HTMLInputTextElementEvents2_onrowsdeleteEventHandler onrowsdelete;

        event HTMLInputTextElementEvents2_onrowsinsertedEventHandler onrowsinserted;

        event HTMLInputTextElementEvents2_oncellchangeEventHandler oncellchange;

        event HTMLInputTextElementEvents2_onreadystatechangeEventHandler onreadystatechange;

        event HTMLInputTextElementEvents2_onlayoutcompleteEventHandler onlayoutcomplete;

        event HTMLInputTextElementEvents2_onpageEventHandler onpage;

        event HTMLInputTextElementEvents2_onmouseenterEventHandler onmouseenter;

        event HTMLInputTextElementEvents2_onmouseleaveEventHandler onmouseleave;

        /// <summary>
        /// The activation events split by timing: onactivate and ondeactivate return void, while
        /// onbeforeactivate and onbeforedeactivate return bool.
        /// </summary>
        event HTMLInputTextElementEvents2_onactivateEventHandler onactivate;

        event HTMLInputTextElementEvents2_ondeactivateEventHandler ondeactivate;

        event HTMLInputTextElementEvents2_onbeforedeactivateEventHandler onbeforedeactivate;

        event HTMLInputTextElementEvents2_onbeforeactivateEventHandler onbeforeactivate;

        event HTMLInputTextElementEvents2_onfocusinEventHandler onfocusin;

        event HTMLInputTextElementEvents2_onfocusoutEventHandler onfocusout;

        event HTMLInputTextElementEvents2_onmoveEventHandler onmove;

        event HTMLInputTextElementEvents2_oncontrolselectEventHandler oncontrolselect;

        event HTMLInputTextElementEvents2_onmovestartEventHandler onmovestart;

        event HTMLInputTextElementEvents2_onmoveendEventHandler onmoveend;

        event HTMLInputTextElementEvents2_onresizestartEventHandler onresizestart;

        event HTMLInputTextElementEvents2_onresizeendEventHandler onresizeend;

        /// <summary>
        /// onmousewheel is the last pointer event in the interface, and it is declared well after
        /// the other mouse events rather than next to them.
        /// </summary>
        event HTMLInputTextElementEvents2_onmousewheelEventHandler onmousewheel;

        event HTMLInputTextElementEvents2_onchangeEventHandler onchange;

        event HTMLInputTextElementEvents2_onselectEventHandler onselect;

        event HTMLInputTextElementEvents2_onloadEventHandler onload;

        event HTMLInputTextElementEvents2_onerrorEventHandler onerror;

        /// <summary>
        /// onabort ends the interface. Adding an event requires a delegate named
        /// mshtml.HTMLInputTextElementEvents2_&lt;event&gt;EventHandler with the same
        /// TypeIdentifier scope, which is the pattern every delegate below follows.
        /// </summary>
        event HTMLInputTextElementEvents2_onabortEventHandler onabort;
    }

    /// <summary>
    /// Every delegate below has this one-parameter shape. The IHTMLEventObj is marshalled in as a
    /// COM interface pointer, so the handler gets a runtime callable wrapper over the event object
    /// and can call its members during the call. [In] keeps the argument itself from being
    /// marshalled back.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onhelpEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onhelpEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The second TypeIdentifier argument equals the delegate's own full name. If it is copied from
    /// another delegate without being changed, this delegate would be matched to that other event's
    /// type.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onclickEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onclickEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondblclickEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_ondblclickEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onkeypress is the only key event whose delegate returns bool. The result is returned to the
    /// source as the value of the dispatched event call.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onkeypressEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onkeypressEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The void return here and on the next delegates means a handler's result is discarded.
    /// Changing void to bool, or bool to void, alters the signature the interface event expects.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onkeydownEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onkeydownEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onkeyupEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onkeyupEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmouseoutEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmouseoutEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmouseoverEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmouseoverEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmousemoveEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmousemoveEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmousedownEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmousedownEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmouseupEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmouseupEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The two event-start delegates, onselectstart here and ondragstart below, both return bool,
    /// while onfilterchange between them returns void.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onselectstartEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onselectstartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onfilterchangeEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onfilterchangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondragstartEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_ondragstartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onbeforeupdate and onerrorupdate return bool, with onafterupdate between them returning
    /// void. This matches the event declarations in the interface above.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onbeforeupdateEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onbeforeupdateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onafterupdateEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onafterupdateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onerrorupdateEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onerrorupdateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The three data delegates below are identical apart from their names and TypeIdentifier
    /// strings, all void with one event-object argument.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondatasetchangedEventHandler")]
    public delegate void HTMLInputTextElementEvents2_ondatasetchangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondataavailableEventHandler")]
    public delegate void HTMLInputTextElementEvents2_ondataavailableEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondatasetcompleteEventHandler")]
    public delegate void HTMLInputTextElementEvents2_ondatasetcompleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onlosecapture returns void and has no paired capture event in this set.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onlosecaptureEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onlosecaptureEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onfocusEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onfocusEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onblurEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onblurEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// ondrag returns bool, but the ondragend delegate that follows returns void. This is the point
    /// where the drag sequence switches return type.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondragEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_ondragEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondragendEventHandler")]
    public delegate void HTMLInputTextElementEvents2_ondragendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// ondragenter and ondragover both return bool, while ondragleave after them returns void.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondragenterEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_ondragenterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondragoverEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_ondragoverEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondragleaveEventHandler")]
    public delegate void HTMLInputTextElementEvents2_ondragleaveEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// ondrop returns bool, like ondrag, ondragenter and ondragover, and closes the drag group.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondropEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_ondropEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The clipboard delegates from here through onpaste all return bool, first the before form and
    /// then the action form for each of cut, copy and paste.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onbeforecutEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onbeforecutEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_oncutEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_oncutEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onbeforecopyEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onbeforecopyEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_oncopyEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_oncopyEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onbeforepasteEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onbeforepasteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onpasteEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onpasteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// oncontextmenu returns bool and is the last bool delegate before the void row and cell
    /// events.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_oncontextmenuEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_oncontextmenuEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// The row insert and row delete events return void, as does cell change. Keep these
    /// signatures intact when editing.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onrowsdeleteEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onrowsdeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onrowsinsertedEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onrowsinsertedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_oncellchangeEventHandler")]
    public delegate void HTMLInputTextElementEvents2_oncellchangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onreadystatechange returns void here, as do the layout and page events after it.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onreadystatechangeEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onreadystatechangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onlayoutcompleteEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onlayoutcompleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onpageEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onpageEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onmouseenter and onmouseleave return void, like the earlier mouse delegates.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmouseenterEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmouseenterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmouseleaveEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmouseleaveEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onactivate and ondeactivate return void, but the two before-activation delegates that follow
    /// return bool.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onactivateEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_ondeactivateEventHandler")]
    public delegate void HTMLInputTextElementEvents2_ondeactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onbeforedeactivate is declared before onbeforeactivate, the reverse of the order used for
    /// the void pair just above. Both return bool.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onbeforedeactivateEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onbeforedeactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onbeforeactivateEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onbeforeactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onfocusin and onfocusout return void, like onfocus and onblur above.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onfocusinEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onfocusinEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onfocusoutEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onfocusoutEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onmove returns void. onmovestart and onmoveend come after oncontrolselect, so the move
    /// delegates are not grouped together.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmoveEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmoveEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// oncontrolselect, onmovestart and onresizestart return bool, while the move and resize end
    /// handlers that follow return void.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_oncontrolselectEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_oncontrolselectEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmovestartEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onmovestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmoveendEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onmoveendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onresizestartEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onresizestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onresizeendEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onresizeendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onchange returns bool, unlike onselect, onload, onerror and onabort, which return void.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onchangeEventHandler")]
    public delegate bool HTMLInputTextElementEvents2_onchangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onselect returns void even though onselectstart returns bool. Code that handles both
    /// selection events cannot reuse one method signature.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onselectEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onselectEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onloadEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onloadEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onerrorEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onerrorEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

    /// <summary>
    /// onabort is the last delegate and returns void. Its TypeIdentifier name ends in
    /// onabortEventHandler, matching the interface's final event.
    /// </summary>
    [TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onabortEventHandler")]
    public delegate void HTMLInputTextElementEvents2_onabortEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
