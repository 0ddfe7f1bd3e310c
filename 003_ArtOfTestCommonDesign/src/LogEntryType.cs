/*
 * Log entry severities: Error is 0, then Info 1 and Trace 2.
 */
namespace ArtOfTest.Common.Design
{
	#region Namespaces.


	#endregion

	public enum LogEntryType
	{
		#region Members.

		Error = 0,
		Info,
		Trace

		#endregion
	}
}
