/*
 * Declares the managed events that a caller subscribes to on a COM-wrapped HTML style element, one
 * event for each entry of the source interface HTMLStyleElementEvents2. A handler is attached with
 * += on the object cast to this interface. The runtime's COM event provider then connects a sink
 * that calls the delegate, passing the IHTMLEventObj that describes each firing. Removing the
 * handler with -= disconnects it. Each event has its own delegate type, and some return void while
 * others return bool, so handler signatures differ from event to event.
 */
using System.Runtime.InteropServices;

namespace mshtml;

/// <summary>
/// TypeIdentifier marks this as an embedded interop type that is matched by its scope and name
/// strings rather than by assembly, so it is treated as the same type as an equally identified copy
/// elsewhere; changing either string breaks that equivalence.
/// </summary>
[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLStyleElementEvents2_Event")]
[ComEventInterface(typeof(HTMLStyleElementEvents2), typeof(HTMLStyleElementEvents2))]
public interface HTMLStyleElementEvents2_Event
{
    /// <summary>
    /// onhelp's delegate returns bool, and the value a handler returns is marshaled back to the
    /// event source as the result of the call.
    /// </summary>
    event HTMLStyleElementEvents2_onhelpEventHandler onhelp;

    /// <summary>
    /// onclick and ondblclick also return bool, while onkeydown and onkeyup return void and
    /// onkeypress returns bool, so check each delegate before writing a handler.
    /// </summary>
    event HTMLStyleElementEvents2_onclickEventHandler onclick;

    event HTMLStyleElementEvents2_ondblclickEventHandler ondblclick;

    event HTMLStyleElementEvents2_onkeypressEventHandler onkeypress;

    event HTMLStyleElementEvents2_onkeydownEventHandler onkeydown;

    event HTMLStyleElementEvents2_onkeyupEventHandler onkeyup;

    /// <summary>
    /// The mouse movement and button events here use void delegates, so nothing a handler produces
    /// reaches the source.
    /// </summary>
    event HTMLStyleElementEvents2_onmouseoutEventHandler onmouseout;

    event HTMLStyleElementEvents2_onmouseoverEventHandler onmouseover;

    event HTMLStyleElementEvents2_onmousemoveEventHandler onmousemove;

    event HTMLStyleElementEvents2_onmousedownEventHandler onmousedown;

    event HTMLStyleElementEvents2_onmouseupEventHandler onmouseup;

    event HTMLStyleElementEvents2_onselectstartEventHandler onselectstart;

    event HTMLStyleElementEvents2_onfilterchangeEventHandler onfilterchange;

    event HTMLStyleElementEvents2_ondragstartEventHandler ondragstart;

    event HTMLStyleElementEvents2_onbeforeupdateEventHandler onbeforeupdate;

    event HTMLStyleElementEvents2_onafterupdateEventHandler onafterupdate;

    event HTMLStyleElementEvents2_onerrorupdateEventHandler onerrorupdate;

    event HTMLStyleElementEvents2_onrowexitEventHandler onrowexit;

    event HTMLStyleElementEvents2_onrowenterEventHandler onrowenter;

    event HTMLStyleElementEvents2_ondatasetchangedEventHandler ondatasetchanged;

    event HTMLStyleElementEvents2_ondataavailableEventHandler ondataavailable;

    event HTMLStyleElementEvents2_ondatasetcompleteEventHandler ondatasetcomplete;

    event HTMLStyleElementEvents2_onlosecaptureEventHandler onlosecapture;

    event HTMLStyleElementEvents2_onpropertychangeEventHandler onpropertychange;

    event HTMLStyleElementEvents2_onscrollEventHandler onscroll;

    event HTMLStyleElementEvents2_onfocusEventHandler onfocus;

    event HTMLStyleElementEvents2_onblurEventHandler onblur;

    event HTMLStyleElementEvents2_onresizeEventHandler onresize;

    /// <summary>
    /// ondrag, ondragenter, ondragover and ondrop return bool, while ondragend and ondragleave
    /// return void.
    /// </summary>
    event HTMLStyleElementEvents2_ondragEventHandler ondrag;

    event HTMLStyleElementEvents2_ondragendEventHandler ondragend;

    event HTMLStyleElementEvents2_ondragenterEventHandler ondragenter;

    event HTMLStyleElementEvents2_ondragoverEventHandler ondragover;

    event HTMLStyleElementEvents2_ondragleaveEventHandler ondragleave;

    event HTMLStyleElementEvents2_ondropEventHandler ondrop;

    /// <summary>
    /// The before-clipboard events return bool, and so do oncut and oncopy.
    /// </summary>
    event HTMLStyleElementEvents2_onbeforecutEventHandler onbeforecut;

    event HTMLStyleElementEvents2_oncutEventHandler oncut;

    event HTMLStyleElementEvents2_onbeforecopyEventHandler onbeforecopy;

    event HTMLStyleElementEvents2_oncopyEventHandler oncopy;

    event HTMLStyleElementEvents2_onbeforepasteEventHandler onbeforepaste;

    event HTMLStyleElementEvents2_onpasteEventHandler onpaste;

    event HTMLStyleElementEvents2_oncontextmenuEventHandler oncontextmenu;

    event HTMLStyleElementEvents2_onrowsdeleteEventHandler onrowsdelete;

    event HTMLStyleElementEvents2_onrowsinsertedEventHandler onrowsinserted;

    event HTMLStyleElementEvents2_oncellchangeEventHandler oncellchange;

    event HTMLStyleElementEvents2_onreadystatechangeEventHandler onreadystatechange;

    event HTMLStyleElementEvents2_onlayoutcompleteEventHandler onlayoutcomplete;

    event HTMLStyleElementEvents2_onpageEventHandler onpage;

    event HTMLStyleElementEvents2_onmouseenterEventHandler onmouseenter;

    event HTMLStyleElementEvents2_onmouseleaveEventHandler onmouseleave;

    /// <summary>
    /// onactivate and ondeactivate return void, while onbeforeactivate and onbeforedeactivate
    /// return bool.
    /// </summary>
    event HTMLStyleElementEvents2_onactivateEventHandler onactivate;

    event HTMLStyleElementEvents2_ondeactivateEventHandler ondeactivate;

    event HTMLStyleElementEvents2_onbeforedeactivateEventHandler onbeforedeactivate;

    event HTMLStyleElementEvents2_onbeforeactivateEventHandler onbeforeactivate;

    event HTMLStyleElementEvents2_onfocusinEventHandler onfocusin;

    event HTMLStyleElementEvents2_onfocusoutEventHandler onfocusout;

    event HTMLStyleElementEvents2_onmoveEventHandler onmove;

    event HTMLStyleElementEvents2_oncontrolselectEventHandler oncontrolselect;

    event HTMLStyleElementEvents2_onmovestartEventHandler onmovestart;

    event HTMLStyleElementEvents2_onmoveendEventHandler onmoveend;

    event HTMLStyleElementEvents2_onresizestartEventHandler onresizestart;

    event HTMLStyleElementEvents2_onresizeendEventHandler onresizeend;

    /// <summary>
    /// onmousewheel returns bool, unlike the mouse events declared above.
    /// </summary>
    event HTMLStyleElementEvents2_onmousewheelEventHandler onmousewheel;

    /// <summary>
    /// onload and onerror use void delegates that only receive the event object.
    /// </summary>
    event HTMLStyleElementEvents2_onloadEventHandler onload;

    event HTMLStyleElementEvents2_onerrorEventHandler onerror;
}
