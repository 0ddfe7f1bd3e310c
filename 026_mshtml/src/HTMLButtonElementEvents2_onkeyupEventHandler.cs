/*
 * Handler signature for onkeyup: receives the event object as an input-only COM interface pointer
 * and returns nothing to the source.
 */
namespace mshtml
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using System.Runtime.InteropServices.ComTypes;
	using System.Security.Permissions;

	[TypeIdentifier("3050F1C5-98B5-11CF-BB82-00AA00BDCE0B", "mshtml.HTMLButtonElementEvents2_onkeyupEventHandler")]
	public delegate void HTMLButtonElementEvents2_onkeyupEventHandler([In, MarshalAs(UnmanagedType.Interface)] IHTMLEventObj pEvtObj);
}
