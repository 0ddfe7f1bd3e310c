using System;
using Microsoft.Win32;

namespace Telerik.TestStudio.Core.Win32
{
	/// <summary>
	/// The operating system's name as analytics reports it. Only the member the analytics copy
	/// reads; internal so that a fuller public copy elsewhere takes precedence for other callers.
	/// </summary>
	internal static class OSInformation
	{
		/// <summary>
		/// The product name Windows records (for example "Windows 10 Pro"); where there is none, the
		/// runtime's description of the platform and version.
		/// </summary>
		internal static string Name
		{
			get
			{
				try
				{
					using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
					{
						var productName = key?.GetValue("ProductName") as string;
						if (!string.IsNullOrEmpty(productName))
							return productName;
					}
				}
				catch (Exception)
				{
				}

				return Environment.OSVersion.VersionString;
			}
		}
	}
}
