using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.HttpProxy
{
	/// <summary>
	/// Reads and writes the WinINet per-connection proxy options that browsers using the system
	/// settings follow, so traffic can be redirected to a local proxy and later restored.
	/// </summary>
	internal class WinINETInterop
	{
		private static class NativeMethods
		{
			[DllImport("Winhttp.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern bool WinHttpGetProxyForUrl(IntPtr hSession, string lpcwszUrl, IntPtr pAutoProxyOptions, out IntPtr pProxyInfo);

			[DllImport("wininet.dll", EntryPoint = "InternetQueryOptionW", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern bool InternetQueryOption(IntPtr hInternet, WinINETInterop.InternetOption dwOption, IntPtr lpBuffer, ref int lpdwBufferLength);

			[DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
			public static extern bool InternetSetOption(IntPtr hInternet, WinINETInterop.InternetOption dwOption, IntPtr lpBuffer, int dwBufferLength); 
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct AutoProxyOptions
		{
			public WinINETInterop.WinHttpAutoProxyFlags dwFlags;

			public WinINETInterop.WinHttpAutoDetectFlags dwAutoDetectFlags;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string lpszAutoConfigUrl;

			public IntPtr lpvReserved;

			public int dwReserved;

			public bool fAutoLogonIfChallenged;
		}

		[Flags]
		private enum WinHttpAutoProxyFlags
		{
			WINHTTP_AUTOPROXY_AUTO_DETECT = 0,
			WINHTTP_AUTOPROXY_CONFIG_URL = 1,
			WINHTTP_AUTOPROXY_RUN_INPROCESS = 2,
			WINHTTP_AUTOPROXY_RUN_OUTPROCESS_ONLY = 3
		}

		[Flags]
		private enum WinHttpAutoDetectFlags
		{
			WINHTTP_AUTO_DETECT_TYPE_DHCP = 0,
			WINHTTP_AUTO_DETECT_TYPE_DNS_A = 1
		}

		private enum PerConnOption
		{
			INTERNET_PER_CONN_FLAGS = 1,
			INTERNET_PER_CONN_PROXY_SERVER,
			INTERNET_PER_CONN_PROXY_BYPASS,
			INTERNET_PER_CONN_AUTOCONFIG_URL,
			INTERNET_PER_CONN_AUTODISCOVERY_FLAGS,
			INTERNET_PER_CONN_AUTOCONFIG_SECONDARY_URL,
			INTERNET_PER_CONN_AUTOCONFIG_RELOAD_DELAY_MINS,
			INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_TIME,
			INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_URL
		}

		[Flags]
		internal enum PerConnFlag
		{
			PROXY_TYPE_DIRECT = 1,
			PROXY_TYPE_PROXY = 2,
			PROXY_TYPE_AUTO_PROXY_URL = 4,
			PROXY_TYPE_AUTO_DETECT = 8
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct InternetPerConnOption
		{
			/// <summary>
			/// One 8-byte slot that is read as a DWORD, a FILETIME or a string pointer, depending
			/// on dwOption.
			/// </summary>
			[StructLayout(LayoutKind.Explicit)]
			internal struct InternetPerConnOptionValue
			{
				[FieldOffset(0)]
				public int dwValue;

				[FieldOffset(0)]
				public System.Runtime.InteropServices.ComTypes.FILETIME ftValue;

				[FieldOffset(0)]
				public IntPtr pszValue;
			}

			public int dwOption;

			public WinINETInterop.InternetPerConnOption.InternetPerConnOptionValue Value;
		}

		private enum InternetOption
		{           
			INTERNET_OPTION_PER_CONNECTION_OPTION = 75,
			INTERNET_OPTION_REFRESH = 37
		}

		/// <summary>
		/// dwSize must equal this struct's marshalled size, and pOptions must point to
		/// dwOptionCount contiguous entries.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct InternetPerConnOptionList
		{
			public int dwSize;

			[MarshalAs(UnmanagedType.LPTStr)]
			public string pszConnection;

			public int dwOptionCount;

			public int dwOptionError;

			public IntPtr pOptions;
		}

		internal static IEProxySettings GetSystemProxy()
		{
			// Asks for options 1 to 7 in PerConnOption order. The two last-detect options are
			// never requested, so the switch below only sees values it handles.
			WinINETInterop.InternetPerConnOption[] array = new WinINETInterop.InternetPerConnOption[7];

			array[0] = default(WinINETInterop.InternetPerConnOption);
			array[0].dwOption = 1;

			array[1] = default(WinINETInterop.InternetPerConnOption);
			array[1].dwOption = 2;

			array[2] = default(WinINETInterop.InternetPerConnOption);
			array[2].dwOption = 3;

			array[3] = default(WinINETInterop.InternetPerConnOption);
			array[3].dwOption = 4;

			array[4] = default(WinINETInterop.InternetPerConnOption);
			array[4].dwOption = 5;

			array[5] = default(WinINETInterop.InternetPerConnOption);
			array[5].dwOption = 6;

			array[6] = default(WinINETInterop.InternetPerConnOption);
			array[6].dwOption = 7;

			WinINETInterop.InternetPerConnOption[] defaultOptions = array;
			WinINETInterop.InternetPerConnOptionList internetPerConnOptionList = default(WinINETInterop.InternetPerConnOptionList);
			internetPerConnOptionList.dwSize = Marshal.SizeOf(internetPerConnOptionList);
			// A null connection name targets the LAN (default) connection rather than a named
			// dial-up entry.
			internetPerConnOptionList.pszConnection = null;
			internetPerConnOptionList.dwOptionCount = defaultOptions.Length;
			internetPerConnOptionList.dwOptionError = 0;
			// The union is 8 bytes (FILETIME), so one entry is 12 bytes on 32-bit and 16 bytes on
			// 64-bit, where 4 bytes of padding follow dwOption. For example, entry 3 starts at +36
			// or +48.
			int num = Marshal.SizeOf(typeof(WinINETInterop.InternetPerConnOption));
			IntPtr intPtr = Marshal.AllocCoTaskMem(num * defaultOptions.Length);
			int num2 = 0;
			// WinINet expects the entries back to back in one native block, so each one is copied
			// to base + index * entry size.
			while (num2 < defaultOptions.Length)
			{
				IntPtr pvDest;
				if (IntPtr.Size == 4)
				{
					pvDest = new IntPtr(intPtr.ToInt32() + num2 * num);
				}
				else
				{
					pvDest = new IntPtr(intPtr.ToInt64() + (long)(num2 * num));
				}
				Marshal.StructureToPtr(defaultOptions[num2], pvDest, false);
				num2++;
			}
			internetPerConnOptionList.pOptions = intPtr;
			IntPtr intPtr2 = Marshal.AllocCoTaskMem(Marshal.SizeOf(internetPerConnOptionList));
			Marshal.StructureToPtr(internetPerConnOptionList, intPtr2, false);
			// In/out length: WinINet reads the list size from here and may write back the size it
			// needs.
			int num3 = Marshal.SizeOf(internetPerConnOptionList);
			bool flag = WinINETInterop.NativeMethods.InternetQueryOption(IntPtr.Zero, WinINETInterop.InternetOption.INTERNET_OPTION_PER_CONNECTION_OPTION, intPtr2, ref num3);
			// Stays null when the query fails, so callers must treat null as "settings unknown".
			IEProxySettings result = null;
			if (flag)
			{
				result = new IEProxySettings();
				// WinINet fills each entry's Value inside the pOptions block, so the list is read
				// back and then walked entry by entry.
				WinINETInterop.InternetPerConnOptionList internetPerConnOptionList2 = (WinINETInterop.InternetPerConnOptionList)Marshal.PtrToStructure(intPtr2, typeof(WinINETInterop.InternetPerConnOptionList));
				for (int i = 0; i < internetPerConnOptionList2.dwOptionCount; i++)
				{
					WinINETInterop.InternetPerConnOption internetPerConnOption;
					if (IntPtr.Size == 4)
					{
						internetPerConnOption = (WinINETInterop.InternetPerConnOption)
							Marshal.PtrToStructure(new IntPtr(((IntPtr)((long)internetPerConnOptionList2.pOptions)).ToInt32() + i * num), typeof(WinINETInterop.InternetPerConnOption));
					}
					else
					{
						internetPerConnOption = (WinINETInterop.InternetPerConnOption)
							Marshal.PtrToStructure(new IntPtr(((IntPtr)((long)internetPerConnOptionList2.pOptions)).ToInt64() + (long)(i * num)), typeof(WinINETInterop.InternetPerConnOption));
					}
					// String options are copied into managed strings and their native buffers
					// released. DWORD options are copied as they are. Any option id without a case
					// here throws, so a newly requested option also needs a case.
					switch ((WinINETInterop.PerConnOption)internetPerConnOption.dwOption)
					{
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_TIME:
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_URL:
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_FLAGS:
							result.Flags = internetPerConnOption.Value.dwValue;
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_SERVER:
							result.ProxyServerString = Marshal.PtrToStringAuto(internetPerConnOption.Value.pszValue);
							Marshal.FreeHGlobal(internetPerConnOption.Value.pszValue);
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_BYPASS:
							result.ProxyBypassString = Marshal.PtrToStringAuto(internetPerConnOption.Value.pszValue);
							Marshal.FreeHGlobal(internetPerConnOption.Value.pszValue);
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_URL:
							result.AutoconfigURLString = Marshal.PtrToStringAuto(internetPerConnOption.Value.pszValue);
							Marshal.FreeHGlobal(internetPerConnOption.Value.pszValue);
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTODISCOVERY_FLAGS:
							result.AutodiscoveryFlags = internetPerConnOption.Value.dwValue;
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_SECONDARY_URL:
							result.AutoconfigSecondaryURLString = Marshal.PtrToStringAuto(internetPerConnOption.Value.pszValue);
							Marshal.FreeHGlobal(internetPerConnOption.Value.pszValue);
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_RELOAD_DELAY_MINS:
							result.AutoconfigReloadDelayMins = internetPerConnOption.Value.dwValue;
							continue;
					}
					throw new NotImplementedException(string.Format(
						"Undocumented option {0} not implemented", internetPerConnOption.dwOption ));
				}
			}
			Marshal.FreeCoTaskMem(intPtr);
			Marshal.FreeCoTaskMem(intPtr2);
			return result;
		}
		internal static bool InstallSystemProxy(IEProxySettings settings)
		{
			// Writes all seven options at once, so every setting is replaced, including the ones
			// the caller left at default.
			WinINETInterop.InternetPerConnOption[] array = new WinINETInterop.InternetPerConnOption[7];

			array[0] = default(WinINETInterop.InternetPerConnOption);
			array[0].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_FLAGS;
			array[0].Value.dwValue = settings.Flags;

			array[1] = default(WinINETInterop.InternetPerConnOption);
			array[1].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_SERVER;
			// A null setting is sent as an empty string, so every string slot holds an allocation
			// that can be freed the same way below.
			if (settings.ProxyServerString == null)
				array[1].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				array[1].Value.pszValue = Marshal.StringToHGlobalAuto(settings.ProxyServerString);

			array[2] = default(WinINETInterop.InternetPerConnOption);
			array[2].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_BYPASS;
			if (settings.ProxyBypassString == null)
				array[2].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				array[2].Value.pszValue = Marshal.StringToHGlobalAuto(settings.ProxyBypassString);

			array[3] = default(WinINETInterop.InternetPerConnOption);
			array[3].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_URL;
			if (settings.AutoconfigURLString == null)
				array[3].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				array[3].Value.pszValue = Marshal.StringToHGlobalAuto(settings.AutoconfigURLString);

			// Autodiscovery flags and the reload delay are plain DWORDs and need no allocation.
			array[4] = default(WinINETInterop.InternetPerConnOption);
			array[4].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTODISCOVERY_FLAGS;
			array[4].Value.dwValue = settings.AutodiscoveryFlags;

			array[5] = default(WinINETInterop.InternetPerConnOption);
			array[5].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_SECONDARY_URL;
			if (settings.AutoconfigSecondaryURLString == null)
				array[5].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				array[5].Value.pszValue = Marshal.StringToHGlobalAuto(settings.AutoconfigSecondaryURLString);

			array[6] = default(WinINETInterop.InternetPerConnOption);
			array[6].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_RELOAD_DELAY_MINS;
			array[6].Value.dwValue = settings.AutoconfigReloadDelayMins;

			WinINETInterop.InternetPerConnOption[] defaultOptions = array;
			WinINETInterop.InternetPerConnOptionList internetPerConnOptionList = default(WinINETInterop.InternetPerConnOptionList);
			internetPerConnOptionList.dwSize = Marshal.SizeOf(internetPerConnOptionList);
			internetPerConnOptionList.pszConnection = null;
			internetPerConnOptionList.dwOptionCount = defaultOptions.Length;
			internetPerConnOptionList.dwOptionError = 0;
			int num = Marshal.SizeOf(typeof(WinINETInterop.InternetPerConnOption));
			IntPtr intPtr = Marshal.AllocCoTaskMem(num * defaultOptions.Length);
			int num2 = 0;
			while (num2 < defaultOptions.Length)
			{
				IntPtr pvDest;
				if (IntPtr.Size == 4)
				{
					pvDest = new IntPtr(intPtr.ToInt32() + num2 * num);
				}
				else
				{
					pvDest = new IntPtr(intPtr.ToInt64() + (long)(num2 * num));
				}
				Marshal.StructureToPtr(defaultOptions[num2], pvDest, false);
				num2++;
			}
			internetPerConnOptionList.pOptions = intPtr;
			// The native list holds the address of the option block, so both blocks must stay
			// alive until InternetSetOption returns.
			IntPtr intPtr2 = Marshal.AllocCoTaskMem(internetPerConnOptionList.dwSize);
			Marshal.StructureToPtr(internetPerConnOptionList, intPtr2, false);
			bool flag = WinINETInterop.NativeMethods.InternetSetOption(IntPtr.Zero, WinINETInterop.InternetOption.INTERNET_OPTION_PER_CONNECTION_OPTION, intPtr2, Marshal.SizeOf(internetPerConnOptionList));
			Marshal.FreeCoTaskMem(intPtr2);
			Marshal.FreeCoTaskMem(intPtr);
			// Entries 1, 2, 3 and 5 are the string options. They are freed only after the set
			// call, because the native entries point at them.
			Marshal.FreeHGlobal(array[1].Value.pszValue);
			Marshal.FreeHGlobal(array[2].Value.pszValue);
			Marshal.FreeHGlobal(array[3].Value.pszValue);
			Marshal.FreeHGlobal(array[5].Value.pszValue);
			// Refresh runs only after a successful set, so already running WinINet clients reload
			// the new settings. The result is false if either call fails.
			if (flag)
			{
				flag = WinINETInterop.NativeMethods.InternetSetOption(IntPtr.Zero, WinINETInterop.InternetOption.INTERNET_OPTION_REFRESH, IntPtr.Zero, 0);
			}
			return flag;
		}

		internal static bool InstallSystemProxy(string host, int port)
		{
			return WinINETInterop.InstallSystemProxy(new IEProxySettings
			{
				ProxyServerString = "http=" + host + ":" + port,
				Flags = (int)(PerConnFlag.PROXY_TYPE_PROXY | PerConnFlag.PROXY_TYPE_DIRECT),
				ProxyBypassString = "localhost;127.0.0.1"
			});
		}
	}
}
