/*
 * Column type codes for native interop, numbered 0 (Nil) to 17 (UnsignedShort) with no gaps.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
	public enum JET_COLTYP : uint
	{
		JET_coltypNil,
		JET_coltypBit,
		JET_coltypUnsignedByte,
		JET_coltypShort,
		JET_coltypLong,
		JET_coltypCurrency,
		JET_coltypIEEESingle,
		JET_coltypIEEEDouble,
		JET_coltypDateTime,
		JET_coltypBinary,
		JET_coltypText,
		JET_coltypLongBinary,
		JET_coltypLongText,
		JET_coltypSLV,
		/// <summary>
		/// SLV is implicitly 13, so this explicit 14 keeps the sequence unbroken.
		/// </summary>
		JET_coltypUnsignedLong = 14,
		JET_coltypLongLong,
		JET_coltypGUID,
		JET_coltypUnsignedShort
	}
}
