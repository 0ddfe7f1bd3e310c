/*
 * Column definition laid out for native interop; the private fields keep the native field offsets,
 * though callers cannot set them.
 */
using System;

namespace Telerik.TestingFramework.Interop.Win32
{
	public struct JET_COLUMNDEF
	{
		public uint cbStruct;

		public JET_COLUMNID columnid;

		public JET_COLTYP coltyp;

		[Obsolete]
		private ushort wCountry;

		[Obsolete]
		private LANGID langid;

		public ushort cp;

		private ushort wCollate;

		public uint cbMax;

		public JET_GRBIT grbit;
	}
}
