/*
 * Upgrade information record; file size and required free space are each split into low and high
 * 32-bit halves.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
	public struct JET_DBINFOUPGRADE
	{
		public uint cbStruct;

		public uint cbFilesizeLow;

		public uint cbFilesizeHigh;

		public uint cbFreeSpaceRequiredLow;

		public uint cbFreeSpaceRequiredHigh;

		public uint csecToUpgrade;

		public JetDbInfoUpgradeFlags ulFlags;
	}
}
