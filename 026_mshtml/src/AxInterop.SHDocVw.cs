/*
 * Declares handler delegate types for the HTMLSelectElementEvents2 event members. Each takes a
 * single IHTMLEventObj argument, passed inward as a COM interface. Each also carries a
 * TypeIdentifierAttribute, so the runtime can treat it as the same type as a delegate with the
 * same identifier declared in another assembly. Five of the fifteen return bool and the other ten
 * return void. The declarations share no state and do not refer to each other.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// The first argument is the scope and the second is the identifier. Both must match the other
	/// assembly's declaration exactly, along with the signature, or the two delegate types are not
	/// treated as equivalent.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onrowsdeleteEventHandler")]
	public delegate void HTMLSelectElementEvents2_onrowsdeleteEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Every delegate here uses the same scope string. Only the part of the identifier after the
	/// underscore changes, so a mismatch there leaves a type that is no longer equivalent.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onrowsinsertedEventHandler")]
	public delegate void HTMLSelectElementEvents2_onrowsinsertedEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// In marks the argument as flowing only toward the handler. MarshalAs Interface passes it as a
	/// pointer to the IHTMLEventObj interface itself.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onscrollEventHandler")]
	public delegate void HTMLSelectElementEvents2_onscrollEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// This delegate returns bool, unlike the void ones around it. A handler must produce a value,
	/// which goes back to whoever invokes the delegate.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onselectstartEventHandler")]
	public delegate bool HTMLSelectElementEvents2_onselectstartEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns bool. Changing the return type would make this signature differ from the declaration
	/// it is meant to match.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onmovestartEventHandler")]
	public delegate bool HTMLSelectElementEvents2_onmovestartEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void, so whatever invokes it gets no result back from the handler.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onmoveendEventHandler")]
	public delegate void HTMLSelectElementEvents2_onmoveendEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns bool, like the start delegates at 15 and 18.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onresizestartEventHandler")]
	public delegate bool HTMLSelectElementEvents2_onresizestartEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void. The identifier keeps the lowercase member name after the underscore, so casing
	/// matters when matching.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onresizeEventHandler")]
	public delegate void HTMLSelectElementEvents2_onresizeEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void, unlike the bool start delegate at 24.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onresizeendEventHandler")]
	public delegate void HTMLSelectElementEvents2_onresizeendEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void, while the delegate declared right after it returns bool.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onrowenterEventHandler")]
	public delegate void HTMLSelectElementEvents2_onrowenterEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns bool, one of the five non-void delegates in this file.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onrowexitEventHandler")]
	public delegate bool HTMLSelectElementEvents2_onrowexitEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void, with the same single-parameter shape as every other delegate here.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onpageEventHandler")]
	public delegate void HTMLSelectElementEvents2_onpageEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void. The handler sees the change only through the event object.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onpropertychangeEventHandler")]
	public delegate void HTMLSelectElementEvents2_onpropertychangeEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns void, with the same shared scope string.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onreadystatechangeEventHandler")]
	public delegate void HTMLSelectElementEvents2_onreadystatechangeEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

	/// <summary>
	/// Returns bool, and is the last of the five non-void delegates.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifierAttribute("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLSelectElementEvents2_onpasteEventHandler")]
	public delegate bool HTMLSelectElementEvents2_onpasteEventHandler([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] mshtml.IHTMLEventObj pEvtObj);

}
