/*
 * Declares delegate types for events on an HTML script element, each taking a single event object
 * that COM interop passes in as an interface. Some of the delegates return bool and the rest
 * return void, so each handler's signature has to match its delegate exactly.
 */
using System.Runtime.InteropServices;

namespace mshtml
{
	/// <summary>
	/// In limits marshaling to the direction from caller to handler. MarshalAs Interface hands the
	/// event object over as a COM interface pointer.
	/// </summary>
	public delegate void HTMLScriptEvents2_onpageEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	/// <summary>
	/// This delegate returns bool, so the handler's result goes back to whoever raised the event.
	/// </summary>
	public delegate bool HTMLScriptEvents2_onpasteEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onpropertychangeEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onreadystatechangeEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onresizeEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onresizeendEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	/// <summary>
	/// Unlike resizeend just above, resizestart returns bool. Changing either return type changes
	/// what the caller receives.
	/// </summary>
	public delegate bool HTMLScriptEvents2_onresizestartEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onrowenterEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate bool HTMLScriptEvents2_onrowexitEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onrowsdeleteEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onrowsinsertedEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate void HTMLScriptEvents2_onscrollEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
	
	public delegate bool HTMLScriptEvents2_onselectstartEventHandler([In] [MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

}
