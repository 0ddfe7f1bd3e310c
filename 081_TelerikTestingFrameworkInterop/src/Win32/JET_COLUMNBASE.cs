/*
 * Sequential-layout column description for native calls, ending in two inline fixed-size string
 * buffers.
 */
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
	public struct JET_COLUMNBASE
	{
		public uint cbStruct;

		public JET_COLUMNID columnid;

		public JET_COLTYP coltyp;

		public ushort wCountry;

		public ushort langid;

		public ushort cp;

		public ushort wFiller;

		public uint cbMax;

		public JET_GRBIT grbit;

		/// <summary>
		/// Embedded inline as a fixed 256-element character array rather than as a pointer.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string szBaseTableName;

		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
		public string szBaseColumnName;
	}
}
