using System.Diagnostics;
using System.IO;

namespace Telerik.JustMock.VS.Helpers
{
	public static class AssemblyLoadHelper
	{
		/// <summary>
		/// True for the full (commercial) edition of the library: its product name, read from the
		/// file's version resource, does not name the free "Lite" edition. A missing file is not
		/// the full edition.
		/// </summary>
		public static bool LoadAssemblyAndCheckVersion(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				return false;
			}

			string productName = FileVersionInfo.GetVersionInfo(path).ProductName;
			return productName != null && productName.IndexOf("Lite", System.StringComparison.OrdinalIgnoreCase) < 0;
		}
	}
}
