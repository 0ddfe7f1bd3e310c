using Microsoft.Win32;
using Telerik.JustMock.AddIn.VSIntegration;

namespace Telerik.JustMock.Analytics
{
	public enum AnalyticsAccountType
	{
		JustMock,
		JustMockProductUsageNew
	}

	/// <summary>
	/// The analytics fields of one tracked event.
	/// </summary>
	public class AnalyticsData
	{
		public string Id { get; set; }
	}

	/// <summary>
	/// The user's answer to the consent prompt, kept as EnableAnalytics under the root key. No
	/// answer yet means no consent.
	/// </summary>
	public static class AnalyticsConfiguration
	{
		public const string EnableAnalyticsValueName = "EnableAnalytics";

		public static bool EnableAnalytics
		{
			get
			{
				using (var key = Registry.CurrentUser.OpenSubKey(RegistryHelper.RootKeyName))
				{
					var value = key == null ? null : key.GetValue(EnableAnalyticsValueName);
					return value is int && (int)value != 0;
				}
			}
			set
			{
				using (var key = Registry.CurrentUser.CreateSubKey(RegistryHelper.RootKeyName))
				{
					key.SetValue(EnableAnalyticsValueName, value ? 1 : 0, RegistryValueKind.DWord);
				}
			}
		}
	}
}
