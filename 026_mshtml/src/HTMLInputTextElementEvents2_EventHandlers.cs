namespace mshtml
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The handlers of HTMLInputTextElementEvents2_Event that have no file of their own; a bool handler can cancel
	/// the default action, as in the other event series.
	/// </summary>
	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onmousewheelEventHandler")]
	public delegate bool HTMLInputTextElementEvents2_onmousewheelEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onpropertychangeEventHandler")]
	public delegate void HTMLInputTextElementEvents2_onpropertychangeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onresizeEventHandler")]
	public delegate void HTMLInputTextElementEvents2_onresizeEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onrowenterEventHandler")]
	public delegate void HTMLInputTextElementEvents2_onrowenterEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onrowexitEventHandler")]
	public delegate bool HTMLInputTextElementEvents2_onrowexitEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLInputTextElementEvents2_onscrollEventHandler")]
	public delegate void HTMLInputTextElementEvents2_onscrollEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
