using System.Diagnostics;

namespace Telerik.JustMock.AddIn
{
	public static class JustMockConstants
	{
		/// <summary>
		/// The id of this IDE process; it names the per-instance registry key and is handed to
		/// child processes through JUSTMOCK_INSTANCE.
		/// </summary>
		public static readonly int CurrentProcessId = GetCurrentProcessId();

		private static int GetCurrentProcessId()
		{
			using (var process = Process.GetCurrentProcess())
			{
				return process.Id;
			}
		}
	}
}
