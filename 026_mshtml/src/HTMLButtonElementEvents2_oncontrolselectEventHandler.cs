/*
 * Handler signature for oncontrolselect: receives the event object as a COM interface and returns
 * a bool passed back to the source.
 */
namespace mshtml
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Security.Permissions;

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLButtonElementEvents2_oncontrolselectEventHandler")]
	public delegate bool HTMLButtonElementEvents2_oncontrolselectEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
