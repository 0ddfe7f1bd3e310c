/*
 * Declares the delegate types for document events. Each takes a single event object, marshaled as
 * a COM interface pointer. The bool-returning ones hand a value back to whoever invokes them,
 * while the void ones return nothing. Every delegate carries a TypeIdentifier with the same scope
 * GUID and an identifier string equal to its own namespace-qualified name. That lets the runtime
 * treat it as the same type as an identically identified delegate declared in another assembly, so
 * separate assemblies can exchange handlers without referencing one shared interop assembly.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace mshtml
{
	/// <summary>
	/// Type equivalence rests on both attribute arguments, so editing either the scope GUID or the
	/// identifier string here stops this delegate matching its counterparts elsewhere. The [In]
	/// marking covers only the passed reference, so calls a handler makes through the interface
	/// still reach the caller's own event object.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onbeforeupdateEventHandler")]
	public delegate bool HTMLDocumentEvents2_onbeforeupdateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void, so a handler has no way to report a result back through the delegate itself,
	/// unlike the bool-returning before-update delegate above.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_oncellchangeEventHandler")]
	public delegate void HTMLDocumentEvents2_oncellchangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// The return type is part of the delegate signature, so a method written as void cannot be
	/// bound here; swapping bool for void would break every handler compiled against this shape.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onclickEventHandler")]
	public delegate bool HTMLDocumentEvents2_onclickEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_oncontextmenuEventHandler")]
	public delegate bool HTMLDocumentEvents2_oncontextmenuEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_oncontrolselectEventHandler")]
	public delegate bool HTMLDocumentEvents2_oncontrolselectEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// The data events here and in the next two delegates all return void; a handler written for
	/// one of them fits the other two unchanged, since only the delegate type differs.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_ondataavailableEventHandler")]
	public delegate void HTMLDocumentEvents2_ondataavailableEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_ondatasetchangedEventHandler")]
	public delegate void HTMLDocumentEvents2_ondatasetchangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_ondatasetcompleteEventHandler")]
	public delegate void HTMLDocumentEvents2_ondatasetcompleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_ondblclickEventHandler")]
	public delegate bool HTMLDocumentEvents2_ondblclickEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Deactivation and the focusin and focusout delegates below all return void, so focus-related
	/// handlers share one method shape.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_ondeactivateEventHandler")]
	public delegate void HTMLDocumentEvents2_ondeactivateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_ondragstartEventHandler")]
	public delegate bool HTMLDocumentEvents2_ondragstartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Like the before-update delegate, the error-update delegate returns bool, so the two
	/// update-related bool handlers are interchangeable in shape.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onerrorupdateEventHandler")]
	public delegate bool HTMLDocumentEvents2_onerrorupdateEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onfocusinEventHandler")]
	public delegate void HTMLDocumentEvents2_onfocusinEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onfocusoutEventHandler")]
	public delegate void HTMLDocumentEvents2_onfocusoutEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onhelpEventHandler")]
	public delegate bool HTMLDocumentEvents2_onhelpEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// The three key delegates differ in shape. Keydown and keyup return void, while only keypress
	/// returns bool, so a keydown handler needs a bool return before it can be bound to keypress.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onkeydownEventHandler")]
	public delegate void HTMLDocumentEvents2_onkeydownEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onkeypressEventHandler")]
	public delegate bool HTMLDocumentEvents2_onkeypressEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onkeyupEventHandler")]
	public delegate void HTMLDocumentEvents2_onkeyupEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Among the mouse delegates, down, move, out, over and up return void; only the wheel delegate
	/// further down returns bool.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onmousedownEventHandler")]
	public delegate void HTMLDocumentEvents2_onmousedownEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onmousemoveEventHandler")]
	public delegate void HTMLDocumentEvents2_onmousemoveEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onmouseoutEventHandler")]
	public delegate void HTMLDocumentEvents2_onmouseoutEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onmouseoverEventHandler")]
	public delegate void HTMLDocumentEvents2_onmouseoverEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onmouseupEventHandler")]
	public delegate void HTMLDocumentEvents2_onmouseupEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// This is the one bool-returning mouse delegate, so it cannot share a handler method with the
	/// void mouse delegates above it.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onmousewheelEventHandler")]
	public delegate bool HTMLDocumentEvents2_onmousewheelEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Property-change and ready-state-change both return void, so one handler method can be bound
	/// to either delegate type.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onpropertychangeEventHandler")]
	public delegate void HTMLDocumentEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onreadystatechangeEventHandler")]
	public delegate void HTMLDocumentEvents2_onreadystatechangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// The row delegates split the same way as the key ones. Entering a row returns void, leaving
	/// one returns bool, and the delete and insert delegates after them return void.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onrowenterEventHandler")]
	public delegate void HTMLDocumentEvents2_onrowenterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onrowexitEventHandler")]
	public delegate bool HTMLDocumentEvents2_onrowexitEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onrowsdeleteEventHandler")]
	public delegate void HTMLDocumentEvents2_onrowsdeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onrowsinsertedEventHandler")]
	public delegate void HTMLDocumentEvents2_onrowsinsertedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Selection-change returns void, whereas selection-start on the next delegate returns bool, so
	/// the two cannot share a handler method.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onselectionchangeEventHandler")]
	public delegate void HTMLDocumentEvents2_onselectionchangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onselectstartEventHandler")]
	public delegate bool HTMLDocumentEvents2_onselectstartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// The stop delegate returns bool like the other bool-returning delegates, and its identifier
	/// string follows the same namespace-qualified naming used throughout.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLDocumentEvents2_onstopEventHandler")]
	public delegate bool HTMLDocumentEvents2_onstopEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
