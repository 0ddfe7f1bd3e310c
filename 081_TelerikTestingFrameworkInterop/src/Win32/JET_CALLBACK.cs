/*
 * Signature that native code can call through a function pointer with the Winapi convention; the
 * two in/out pointer arguments may be read and rewritten.
 */
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
	[UnmanagedFunctionPointer(CallingConvention.Winapi, CharSet = CharSet.Unicode)]
	public delegate JET_ERR JET_CALLBACK([In] JET_SESID sesid, [In] JET_DBID dbid, [In] JET_TABLEID tableid, [In] JET_CBTYP cbtyp, [In][Out] UINT_PTR pvArg1, [In][Out] UINT_PTR pvArg2, [In] UINT_PTR pvContext, [In] UINT_PTR ulUnused);
}
