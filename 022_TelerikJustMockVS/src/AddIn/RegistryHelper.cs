using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Win32;

namespace Telerik.JustMock.AddIn.VSIntegration
{
	/// <summary>
	/// The registry values that the IDE shares with the profiler. Each IDE process has its own key,
	/// HKCU\Software\Telerik\JustMock\Instances\&lt;process id&gt;, which the profiler in a test host
	/// finds through the JUSTMOCK_INSTANCE variable; values under the root key apply to every
	/// instance.
	/// </summary>
	public static class RegistryHelper
	{
		public const string RootKeyName = @"Software\Telerik\JustMock";
		public const string InstancesKeyName = RootKeyName + @"\Instances";
		private const string EnabledValueName = "Enabled";
		private const string DebugWindowEnabledValueName = "DebugWindowEnabled";
		private const string DebugWindowServicesValueName = "DebugWindowServices";

		private static string CurrentInstanceKeyName
		{
			get { return InstancesKeyName + @"\" + JustMockConstants.CurrentProcessId; }
		}

		/// <summary>
		/// Removes the keys left by IDE processes that no longer run, for example after a crash.
		/// </summary>
		public static void DeleteAllRegistryLeftoversIfAny()
		{
			using (var instancesKey = Registry.CurrentUser.OpenSubKey(InstancesKeyName, true))
			{
				if (instancesKey == null)
				{
					return;
				}

				foreach (var name in instancesKey.GetSubKeyNames())
				{
					int processId;
					if (!int.TryParse(name, out processId) || !IsProcessRunning(processId))
					{
						instancesKey.DeleteSubKeyTree(name, false);
					}
				}
			}
		}

		public static void CreateCurrentInstanceKey()
		{
			using (Registry.CurrentUser.CreateSubKey(CurrentInstanceKeyName))
			{
			}
		}

		/// <summary>
		/// The profiler is active in the test hosts of this instance only while this value is 1.
		/// </summary>
		public static void SetEnableValue(bool value)
		{
			SetPerProcessRegistryBoolValue(EnabledValueName, value);
		}

		public static bool DebugWindowEnabled
		{
			get { return GetPerProcessRegistryBoolValue(DebugWindowEnabledValueName, false); }
			set { SetPerProcessRegistryBoolValue(DebugWindowEnabledValueName, value); }
		}

		/// <summary>
		/// The choice that new instances start with; on until the user turns the window off.
		/// </summary>
		public static bool DebugWindowEnabledDefault
		{
			get
			{
				using (var rootKey = Registry.CurrentUser.OpenSubKey(RootKeyName))
				{
					return ReadBool(rootKey, DebugWindowEnabledValueName, true);
				}
			}
			set
			{
				using (var rootKey = Registry.CurrentUser.CreateSubKey(RootKeyName))
				{
					rootKey.SetValue(DebugWindowEnabledValueName, value ? 1 : 0, RegistryValueKind.DWord);
				}
			}
		}

		/// <summary>
		/// The "name:port;name:port" list of the debug window services of this instance.
		/// </summary>
		public static string DebugWindowServicesString
		{
			get
			{
				using (var instanceKey = Registry.CurrentUser.OpenSubKey(CurrentInstanceKeyName))
				{
					return instanceKey == null ? null : instanceKey.GetValue(DebugWindowServicesValueName) as string;
				}
			}
			set
			{
				using (var instanceKey = Registry.CurrentUser.CreateSubKey(CurrentInstanceKeyName))
				{
					instanceKey.SetValue(DebugWindowServicesValueName, value ?? string.Empty, RegistryValueKind.String);
				}
			}
		}

		/// <summary>
		/// The service lists of every instance, so a new instance can pick ports no other one uses.
		/// </summary>
		public static IEnumerable<string> AllDebugWindowServicesStrings
		{
			get
			{
				var result = new List<string>();
				using (var instancesKey = Registry.CurrentUser.OpenSubKey(InstancesKeyName))
				{
					if (instancesKey != null)
					{
						foreach (var name in instancesKey.GetSubKeyNames())
						{
							using (var instanceKey = instancesKey.OpenSubKey(name))
							{
								var services = instanceKey == null ? null : instanceKey.GetValue(DebugWindowServicesValueName) as string;
								if (!string.IsNullOrEmpty(services))
								{
									result.Add(services);
								}
							}
						}
					}
				}

				return result;
			}
		}

		public static bool GetPerProcessRegistryBoolValue(string name, bool defaultValue)
		{
			using (var instanceKey = Registry.CurrentUser.OpenSubKey(CurrentInstanceKeyName))
			{
				return ReadBool(instanceKey, name, defaultValue);
			}
		}

		public static void SetPerProcessRegistryBoolValue(string name, bool value)
		{
			using (var instanceKey = Registry.CurrentUser.CreateSubKey(CurrentInstanceKeyName))
			{
				instanceKey.SetValue(name, value ? 1 : 0, RegistryValueKind.DWord);
			}
		}

		private static bool ReadBool(RegistryKey key, string name, bool defaultValue)
		{
			var value = key == null ? null : key.GetValue(name);
			return value is int ? (int)value != 0 : defaultValue;
		}

		private static bool IsProcessRunning(int processId)
		{
			try
			{
				using (var process = Process.GetProcessById(processId))
				{
					return !process.HasExited;
				}
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}
	}
}
