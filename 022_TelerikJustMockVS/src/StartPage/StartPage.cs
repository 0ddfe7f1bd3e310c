using System.Runtime.Serialization;
using Microsoft.Win32;
using Telerik.JustMock.AddIn.VSIntegration;

namespace JustMockStartPage
{
	/// <summary>
	/// The settings of the start page program that the IDE extension reads before it starts it.
	/// </summary>
	public static class App
	{
		public const string AutoUpdateValueName = "AutoUpdate";

		/// <summary>
		/// On unless the user turned it off (AutoUpdate = 0 under the root key).
		/// </summary>
		public static bool IsAutoUpdateEnabled
		{
			get
			{
				using (var key = Registry.CurrentUser.OpenSubKey(RegistryHelper.RootKeyName))
				{
					var value = key == null ? null : key.GetValue(AutoUpdateValueName);
					return !(value is int) || (int)value != 0;
				}
			}
		}
	}

	public static class AnalyticsConsentPromptPresenter
	{
		/// <summary>
		/// The prompt is offered only while the user has not answered it.
		/// </summary>
		public static bool CanShowAnalyticsConsentPrompt
		{
			get
			{
				using (var key = Registry.CurrentUser.OpenSubKey(RegistryHelper.RootKeyName))
				{
					return key == null || key.GetValue(Telerik.JustMock.Analytics.AnalyticsConfiguration.EnableAnalyticsValueName) == null;
				}
			}
		}
	}

	/// <summary>
	/// What the feedback page gets to know about the IDE: its add-ins and loaded packages.
	/// </summary>
	[DataContract]
	public class VisualStudioInformation
	{
		public VisualStudioInformation(VisualStudioAddinInfo[] addins, string[] loadedExtensions)
		{
			this.Addins = addins;
			this.LoadedExtensions = loadedExtensions;
		}

		[DataMember]
		public VisualStudioAddinInfo[] Addins { get; private set; }

		[DataMember]
		public string[] LoadedExtensions { get; private set; }
	}

	[DataContract]
	public class VisualStudioAddinInfo
	{
		public VisualStudioAddinInfo(string name, bool connected)
		{
			this.Name = name;
			this.Connected = connected;
		}

		[DataMember]
		public string Name { get; private set; }

		[DataMember]
		public bool Connected { get; private set; }
	}
}
