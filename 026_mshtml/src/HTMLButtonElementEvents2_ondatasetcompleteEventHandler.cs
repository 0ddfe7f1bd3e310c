/*
 * Handler signature for ondatasetcomplete: receives the event object as an input-only COM
 * interface pointer and returns nothing to the source.
 */
namespace mshtml
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Security.Permissions;

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLButtonElementEvents2_ondatasetcompleteEventHandler")]
	public delegate void HTMLButtonElementEvents2_ondatasetcompleteEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
