/*
 * Declares handler delegate types that each receive a single event object, passed in as a COM
 * interface pointer. Each one carries a TypeIdentifier attribute, so the runtime can treat it as
 * equivalent to an identically identified type in another assembly. Some handlers return a bool
 * and the rest return nothing.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// The first TypeIdentifier argument is a scope shared by every delegate here, and the second
	/// is the full type name. Type equivalence needs both strings to match, so changing either one
	/// ends the equivalence with the matching type elsewhere, even if the C# name stays the same.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onmoveendEventHandler")]
	public delegate void HTMLImgEvents2_onmoveendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Unlike the void handlers, this one returns a bool to the code that raises the event. The
	/// [In] marker with MarshalAs Interface means the event object only flows into the handler, as
	/// a COM interface pointer.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onmovestartEventHandler")]
	public delegate bool HTMLImgEvents2_onmovestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onpageEventHandler")]
	public delegate void HTMLImgEvents2_onpageEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onpasteEventHandler")]
	public delegate bool HTMLImgEvents2_onpasteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onpropertychangeEventHandler")]
	public delegate void HTMLImgEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onreadystatechangeEventHandler")]
	public delegate void HTMLImgEvents2_onreadystatechangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onresizeEventHandler")]
	public delegate void HTMLImgEvents2_onresizeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onresizeendEventHandler")]
	public delegate void HTMLImgEvents2_onresizeendEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// This follows the same pattern as the move pair above: the start handler returns bool, while
	/// the matching end handler declared just before it returns void.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onresizestartEventHandler")]
	public delegate bool HTMLImgEvents2_onresizestartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onrowenterEventHandler")]
	public delegate void HTMLImgEvents2_onrowenterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onrowexitEventHandler")]
	public delegate bool HTMLImgEvents2_onrowexitEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onrowsdeleteEventHandler")]
	public delegate void HTMLImgEvents2_onrowsdeleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onrowsinsertedEventHandler")]
	public delegate void HTMLImgEvents2_onrowsinsertedEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onscrollEventHandler")]
	public delegate void HTMLImgEvents2_onscrollEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	/// <summary>
	/// Callers must match this signature exactly, because a method with a different return type or
	/// parameter marshaling cannot be bound to this delegate.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLImgEvents2_onselectstartEventHandler")]
	public delegate bool HTMLImgEvents2_onselectstartEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
