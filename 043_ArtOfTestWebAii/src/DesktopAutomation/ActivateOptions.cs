/*
 * Declares COM interop for starting an app by its application user model id, optionally for files
 * or a protocol. ActivateOptions bits are combined with bitwise OR. The runtime creates the
 * ComImport class as a COM object, and its extern methods dispatch through
 * IApplicationActivationManager, each giving back a process id through an out parameter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.DesktopAutomation
{
	[Flags]
	enum ActivateOptions
	{
		None = 0x00000000,
		DesignMode = 0x00000001,
		NoErrorUI = 0x00000002,
		NoSplashScreen = 0x00000004
	}
	
	[ComImport, Guid("45BA127D-10A8-46EA-8AB7-56EA9078943C")]
	class ApplicationActivationManager : IApplicationActivationManager
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern IntPtr ActivateApplication([In] string appUserModelId, [In] string arguments,
		                                         [In] ActivateOptions options, out UInt32 processId);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern IntPtr ActivateForFile([In] string appUserModelId, [In] IntPtr itemArray,
		                                     [In] string verb, out UInt32 processId);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public extern IntPtr ActivateForProtocol([In] string appUserModelId, [In] IntPtr itemArray,
		                                         out UInt32 processId);
	}
}
