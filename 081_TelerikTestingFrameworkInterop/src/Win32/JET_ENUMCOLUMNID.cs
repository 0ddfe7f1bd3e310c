/*
 * Pairs a column id with a count and a pointer-sized value.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
	public struct JET_ENUMCOLUMNID
	{
		public JET_COLUMNID columnid;

		public uint ctagSequence;

		public UINT_PTR rgtagSequence;
	}
}
