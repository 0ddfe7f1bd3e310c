/*
 * Native-layout database information record holding version numbers, state, signatures, log
 * positions and times for consistency, attach and detach, and three backup records.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
	public struct JET_DBINFOMISC
	{
		public uint ulVersion;

		public uint ulUpdate;

		public JET_SIGNATURE signDb;

		public JetDbState dbstate;

		public JET_LGPOS lgposConsistent;

		public JET_LOGTIME logtimeConsistent;

		public JET_LOGTIME logtimeAttach;

		public JET_LGPOS lgposAttach;

		public JET_LOGTIME logtimeDetach;

		public JET_LGPOS lgposDetach;

		public JET_SIGNATURE signLog;

		/// <summary>
		/// Previous full, previous incremental and current full backup records, each a JET_BKINFO.
		/// </summary>
		public JET_BKINFO bkinfoFullPrev;

		public JET_BKINFO bkinfoIncPrev;

		public JET_BKINFO bkinfoFullCur;

		public uint fShadowingDisabled;

		public uint fUpgradeDb;

		public uint dwMajorVersion;

		public uint dwMinorVersion;

		public uint dwBuildNumber;

		public int lSPNumber;

		public uint cbPageSize;
	}
}
