namespace Telerik.TestingFramework.Interop.Win32
{
	/// <summary>
	/// Only the invalid sentinel is named; real ids come from the engine and are cast to this type.
	/// </summary>
	public enum JET_DBID : uint
	{
		/// <summary>
		/// Nil being invalid.
		/// </summary>
		JET_dbidNil = 4294967295u
	}
}
