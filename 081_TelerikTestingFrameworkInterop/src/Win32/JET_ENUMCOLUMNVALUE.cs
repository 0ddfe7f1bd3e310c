/*
 * One enumerated value: sequence index, per-value error, size and pointer-sized data address.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
	public struct JET_ENUMCOLUMNVALUE
	{
		public uint itagSequence;

		public JET_ERR err;

		public uint cbData;

		public UINT_PTR pvData;
	}
}
