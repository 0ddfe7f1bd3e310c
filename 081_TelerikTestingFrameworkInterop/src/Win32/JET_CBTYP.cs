/*
 * Callback kinds as bit flags: Finalize through FreeTableLS each take a distinct bit, 1 through
 * 1024, so kinds can be OR-combined.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
	public enum JET_CBTYP : uint
	{
		JET_cbtypNull,
		/// <summary>
		/// Implicitly 1, the lowest bit.
		/// </summary>
		JET_cbtypFinalize,
		JET_cbtypBeforeInsert = 2u,
		JET_cbtypAfterInsert = 4u,
		JET_cbtypBeforeReplace = 8u,
		JET_cbtypAfterReplace = 16u,
		JET_cbtypBeforeDelete = 32u,
		JET_cbtypAfterDelete = 64u,
		JET_cbtypUserDefinedDefaultValue = 128u,
		JET_cbtypOnlineDefragCompleted = 256u,
		JET_cbtypFreeCursorLS = 512u,
		JET_cbtypFreeTableLS = 1024u
	}
}
