/*
 * Exposes the COM events of HTMLButtonElementEvents2 as .NET events, each typed by one of the
 * handler delegates declared alongside it. A caller casts the COM element object to this interface
 * and attaches handlers with +=. The runtime, guided by the attribute below, then connects a sink
 * to the COM source and forwards each fired event to the attached handlers with the event object.
 * The delegate type of each event decides whether a handler returns a value to the source.
 */
namespace mshtml
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Security.Permissions;

	/// <summary>
	/// ComEventInterface names HTMLButtonElementEvents2 as both the source interface and the event
	/// provider type that the runtime uses to build the sink when a handler is added.
	/// TypeIdentifier marks this as an embedded interop type, which the runtime treats as
	/// equivalent to any type with the same scope GUID and name, so both strings must keep
	/// matching.
	/// </summary>
	[ComEventInterface(typeof(HTMLButtonElementEvents2), typeof(HTMLButtonElementEvents2)), TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLButtonElementEvents2_Event")]
	public interface HTMLButtonElementEvents2_Event
	{
		/// <summary>
		/// Handlers for onhelp return a bool, which goes back to the COM source as the result of
		/// the fired event method, unlike void handlers such as onmousedown.
		/// </summary>
		event HTMLButtonElementEvents2_onhelpEventHandler onhelp;
		event HTMLButtonElementEvents2_onclickEventHandler onclick;
		event HTMLButtonElementEvents2_ondblclickEventHandler ondblclick;
		event HTMLButtonElementEvents2_onkeypressEventHandler onkeypress;
		/// <summary>
		/// onkeydown and onkeyup take void handlers while onkeypress takes a bool-returning one, so
		/// a lambda written for one of these three cannot be attached to the others.
		/// </summary>
		event HTMLButtonElementEvents2_onkeydownEventHandler onkeydown;
		event HTMLButtonElementEvents2_onkeyupEventHandler onkeyup;
		event HTMLButtonElementEvents2_onmouseoutEventHandler onmouseout;
		event HTMLButtonElementEvents2_onmouseoverEventHandler onmouseover;
		event HTMLButtonElementEvents2_onmousemoveEventHandler onmousemove;
		event HTMLButtonElementEvents2_onmousedownEventHandler onmousedown;
		event HTMLButtonElementEvents2_onmouseupEventHandler onmouseup;
		event HTMLButtonElementEvents2_onselectstartEventHandler onselectstart;
		event HTMLButtonElementEvents2_onfilterchangeEventHandler onfilterchange;
		event HTMLButtonElementEvents2_ondragstartEventHandler ondragstart;
		event HTMLButtonElementEvents2_onbeforeupdateEventHandler onbeforeupdate;
		event HTMLButtonElementEvents2_onafterupdateEventHandler onafterupdate;
		event HTMLButtonElementEvents2_onerrorupdateEventHandler onerrorupdate;
		event HTMLButtonElementEvents2_onrowexitEventHandler onrowexit;
		event HTMLButtonElementEvents2_onrowenterEventHandler onrowenter;
		event HTMLButtonElementEvents2_ondatasetchangedEventHandler ondatasetchanged;
		event HTMLButtonElementEvents2_ondataavailableEventHandler ondataavailable;
		event HTMLButtonElementEvents2_ondatasetcompleteEventHandler ondatasetcomplete;
		event HTMLButtonElementEvents2_onlosecaptureEventHandler onlosecapture;
		event HTMLButtonElementEvents2_onpropertychangeEventHandler onpropertychange;
		event HTMLButtonElementEvents2_onscrollEventHandler onscroll;
		/// <summary>
		/// onfocus and onblur handlers return nothing, whereas onbeforeactivate and
		/// onbeforedeactivate below use bool-returning delegates.
		/// </summary>
		event HTMLButtonElementEvents2_onfocusEventHandler onfocus;
		event HTMLButtonElementEvents2_onblurEventHandler onblur;
		event HTMLButtonElementEvents2_onresizeEventHandler onresize;
		event HTMLButtonElementEvents2_ondragEventHandler ondrag;
		event HTMLButtonElementEvents2_ondragendEventHandler ondragend;
		event HTMLButtonElementEvents2_ondragenterEventHandler ondragenter;
		event HTMLButtonElementEvents2_ondragoverEventHandler ondragover;
		event HTMLButtonElementEvents2_ondragleaveEventHandler ondragleave;
		event HTMLButtonElementEvents2_ondropEventHandler ondrop;
		event HTMLButtonElementEvents2_onbeforecutEventHandler onbeforecut;
		event HTMLButtonElementEvents2_oncutEventHandler oncut;
		event HTMLButtonElementEvents2_onbeforecopyEventHandler onbeforecopy;
		event HTMLButtonElementEvents2_oncopyEventHandler oncopy;
		event HTMLButtonElementEvents2_onbeforepasteEventHandler onbeforepaste;
		event HTMLButtonElementEvents2_onpasteEventHandler onpaste;
		event HTMLButtonElementEvents2_oncontextmenuEventHandler oncontextmenu;
		event HTMLButtonElementEvents2_onrowsdeleteEventHandler onrowsdelete;
		event HTMLButtonElementEvents2_onrowsinsertedEventHandler onrowsinserted;
		event HTMLButtonElementEvents2_oncellchangeEventHandler oncellchange;
		event HTMLButtonElementEvents2_onreadystatechangeEventHandler onreadystatechange;
		event HTMLButtonElementEvents2_onlayoutcompleteEventHandler onlayoutcomplete;
		event HTMLButtonElementEvents2_onpageEventHandler onpage;
		event HTMLButtonElementEvents2_onmouseenterEventHandler onmouseenter;
		event HTMLButtonElementEvents2_onmouseleaveEventHandler onmouseleave;
		event HTMLButtonElementEvents2_onactivateEventHandler onactivate;
		event HTMLButtonElementEvents2_ondeactivateEventHandler ondeactivate;
		event HTMLButtonElementEvents2_onbeforedeactivateEventHandler onbeforedeactivate;
		event HTMLButtonElementEvents2_onbeforeactivateEventHandler onbeforeactivate;
		event HTMLButtonElementEvents2_onfocusinEventHandler onfocusin;
		event HTMLButtonElementEvents2_onfocusoutEventHandler onfocusout;
		event HTMLButtonElementEvents2_onmoveEventHandler onmove;
		event HTMLButtonElementEvents2_oncontrolselectEventHandler oncontrolselect;
		event HTMLButtonElementEvents2_onmovestartEventHandler onmovestart;
		event HTMLButtonElementEvents2_onmoveendEventHandler onmoveend;
		event HTMLButtonElementEvents2_onresizestartEventHandler onresizestart;
		event HTMLButtonElementEvents2_onresizeendEventHandler onresizeend;
		/// <summary>
		/// onmousewheel takes a bool-returning handler; every delegate shown passes the same single
		/// IHTMLEventObj argument, marshalled in as a COM interface.
		/// </summary>
		event HTMLButtonElementEvents2_onmousewheelEventHandler onmousewheel;
	}
}
