using System;

namespace Telerik.JustMock.VS.Helpers
{
	public static class InstallPathHelper
	{
		/// <summary>
		/// The install folder (BinaryPath under HKLM\Software\Telerik\JustMock), read once.
		/// </summary>
		public static Lazy<string> JustMockInstallPath
		{
			get { return JustMockPackageImplementation.JustMockInstallPath; }
		}
	}
}
