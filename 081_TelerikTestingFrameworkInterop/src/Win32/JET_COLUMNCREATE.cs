/*
 * Column-creation record for native calls; the debugger shows each instance as its name and type.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
	[DebuggerDisplay("{szColumnName} as {coltyp}")]
	public struct JET_COLUMNCREATE
	{
		public UInt32 cbStruct;

		/// <summary>
		/// Marshalled as a pointer to a null-terminated ANSI string.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string szColumnName;

		public JET_COLTYP coltyp;

		public UInt32 cbMax;

		public JET_GRBIT grbit;

		/// <summary>
		/// Pointer-sized address of the default value.
		/// </summary>
		public UINT_PTR pvDefault;

		public UInt32 cbDefault;

		public UInt32 cp;

		public JET_COLUMNID columnid;

		public JET_ERR err;
	}
}
