/*
 * COM interface, based on IUnknown with a fixed interface GUID, that starts an app by its user
 * model id, for an item array or for a protocol; members must stay in this order because COM calls
 * go by vtable slot.
 */
using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.DesktopAutomation
{
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
	 Guid("2E941141-7F97-4756-BA1D-9DECDE894A3D")]
	interface IApplicationActivationManager
	{
		IntPtr ActivateApplication([In] string appUserModelId, [In] string arguments,
		                           [In] ActivateOptions options, out UInt32 processId);
		IntPtr ActivateForFile([In] string appUserModelId,
		                       [In] IntPtr itemArray,
		                       [In] string verb,
		                       out UInt32 processId);
		IntPtr ActivateForProtocol([In] string appUserModelId,
		                           [In] IntPtr itemArray,
		                           out UInt32 processId);
	}
}
