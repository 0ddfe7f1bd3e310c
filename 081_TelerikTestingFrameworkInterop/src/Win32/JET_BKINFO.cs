/*
 * Native-layout record holding a log position, a time mark and a low/high pair of generation
 * numbers.
 */
using System;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
	public struct JET_BKINFO
	{
		public JET_LGPOS lgposMark;

		public JET_BKINFO._DUMMYUNIONNAME DUMMYUNIONNAME;

		public UInt32 genLow;

		public UInt32 genHigh;

		/// <summary>
		/// Both fields sit at offset 0 and overlap as one union.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct _DUMMYUNIONNAME
		{
			[FieldOffset(0)]
			public JET_LOGTIME logtimeMark;

			[FieldOffset(0)]
			public JET_BKLOGTIME bklogtimeMark;
		}
	}
}
