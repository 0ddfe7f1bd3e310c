/*
 * Reads and replaces the machine's per-connection WinINet proxy settings through P/Invoke,
 * exchanging them as an IEProxySettings object. Reading and writing build the same seven-entry
 * array of option records and copy it into one unmanaged block. They point an option-list header
 * at that block and pass the header to InternetQueryOption or InternetSetOption with a zero
 * internet handle. Reading copies each returned value into the IEProxySettings property matching
 * its option id. Writing marshals each string property to unmanaged memory first, frees it after
 * the call, and on success issues a refresh request. The host-and-port overload builds settings
 * that send HTTP traffic to one proxy while bypassing local addresses.
 */
using System;
using System.Runtime.InteropServices;

namespace ArtOfTest.WebAii.HttpProxy
{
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

		/// <summary>
		/// Option ids sent in each record's dwOption; numbering starts at 1 and each later member
		/// is one higher, so reordering or inserting members changes the ids sent to WinINet.
		/// </summary>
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

		/// <summary>
		/// Bit values that are OR-ed together into the FLAGS option, e.g. PROXY plus DIRECT gives 2
		/// | 1 = 3.
		/// </summary>
		[Flags]
		internal enum PerConnFlag
		{
			PROXY_TYPE_DIRECT = 1,
			PROXY_TYPE_PROXY = 2,
			PROXY_TYPE_AUTO_PROXY_URL = 4,
			PROXY_TYPE_AUTO_DETECT = 8
		}

		/// <summary>
		/// One option record: an id plus a value whose meaning depends on that id.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct InternetPerConnOption
		{
			/// <summary>
			/// Overlays the three possible value kinds at offset 0, so only the member matching
			/// dwOption is meaningful. An int id, a DWORD, or a string pointer is read through
			/// dwValue or pszValue.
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

		/// <summary>
		/// Option codes passed as dwOption to InternetQueryOption and InternetSetOption.
		/// </summary>
		private enum InternetOption
		{           
			INTERNET_OPTION_PER_CONNECTION_OPTION = 75,
			INTERNET_OPTION_REFRESH = 37
		}

		/// <summary>
		/// Header handed to WinINet; dwSize must equal the marshaled size of this struct and
		/// pOptions must point at dwOptionCount contiguous option records.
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

		/// <summary>
		/// Returns the current per-connection proxy settings, or null when the query call fails.
		/// </summary>
		internal static IEProxySettings GetSystemProxy()
		{
			// Only the ids are filled in; WinINet writes the values into the unmanaged copies
			// during the query.
			WinINETInterop.InternetPerConnOption[] options = new WinINETInterop.InternetPerConnOption[7];

			options[0] = default(WinINETInterop.InternetPerConnOption);
			options[0].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_FLAGS;

			options[1] = default(WinINETInterop.InternetPerConnOption);
			options[1].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_SERVER;

			options[2] = default(WinINETInterop.InternetPerConnOption);
			options[2].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_BYPASS;

			options[3] = default(WinINETInterop.InternetPerConnOption);
			options[3].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_URL;

			options[4] = default(WinINETInterop.InternetPerConnOption);
			options[4].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTODISCOVERY_FLAGS;

			options[5] = default(WinINETInterop.InternetPerConnOption);
			options[5].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_SECONDARY_URL;

			options[6] = default(WinINETInterop.InternetPerConnOption);
			options[6].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_RELOAD_DELAY_MINS;

			WinINETInterop.InternetPerConnOptionList internetPerConnOptionList = default(WinINETInterop.InternetPerConnOptionList);
			// WinINet checks this size, so it is taken from the marshaled layout rather than a
			// constant.
			internetPerConnOptionList.dwSize = Marshal.SizeOf(internetPerConnOptionList);
			// A null connection name selects the LAN settings rather than a named dial-up
			// connection.
			internetPerConnOptionList.pszConnection = null;
			internetPerConnOptionList.dwOptionCount = options.Length;
			internetPerConnOptionList.dwOptionError = 0;
			// Stride between records in the unmanaged block; it is larger in a 64-bit process
			// because the union holds an 8-byte pointer.
			int optionSize = Marshal.SizeOf(typeof(WinINETInterop.InternetPerConnOption));
			IntPtr optionBlock = Marshal.AllocCoTaskMem(optionSize * options.Length);
			int optionIndex = 0;
			while (optionIndex < options.Length)
			{
				IntPtr pvDest;
				// Each record is copied to base + index * stride; if the stride is 16, index 3 is
				// written 48 bytes into the block.
				if (IntPtr.Size == 4)
				{
					pvDest = new IntPtr(optionBlock.ToInt32() + optionIndex * optionSize);
				}
				else
				{
					pvDest = new IntPtr(optionBlock.ToInt64() + (long)(optionIndex * optionSize));
				}
				Marshal.StructureToPtr(options[optionIndex], pvDest, false);
				optionIndex++;
			}
			internetPerConnOptionList.pOptions = optionBlock;
			IntPtr optionListBlock = Marshal.AllocCoTaskMem(Marshal.SizeOf(internetPerConnOptionList));
			Marshal.StructureToPtr(internetPerConnOptionList, optionListBlock, false);
			// Passed by ref: it gives the buffer size in and may receive a size back from WinINet.
			int optionListSize = Marshal.SizeOf(internetPerConnOptionList);
			bool succeeded = WinINETInterop.NativeMethods.InternetQueryOption(IntPtr.Zero, WinINETInterop.InternetOption.INTERNET_OPTION_PER_CONNECTION_OPTION, optionListBlock, ref optionListSize);
			IEProxySettings result = null;
			if (succeeded)
			{
				result = new IEProxySettings();
				// The header is marshaled back because WinINet may have updated it; its count and
				// pointer drive the read loop.
				WinINETInterop.InternetPerConnOptionList returnedOptionList = (WinINETInterop.InternetPerConnOptionList)Marshal.PtrToStructure(optionListBlock, typeof(WinINETInterop.InternetPerConnOptionList));
				for (int i = 0; i < returnedOptionList.dwOptionCount; i++)
				{
					WinINETInterop.InternetPerConnOption internetPerConnOption;
					if (IntPtr.Size == 4)
					{
						internetPerConnOption = (WinINETInterop.InternetPerConnOption)
							Marshal.PtrToStructure(new IntPtr(returnedOptionList.pOptions.ToInt32() + i * optionSize), typeof(WinINETInterop.InternetPerConnOption));
					}
					else
					{
						internetPerConnOption = (WinINETInterop.InternetPerConnOption)
							Marshal.PtrToStructure(new IntPtr(returnedOptionList.pOptions.ToInt64() + (long)(i * optionSize)), typeof(WinINETInterop.InternetPerConnOption));
					}
					// Dispatches on the id WinINet returned, not on array position, so each value
					// lands in the right property whatever the order of the entries.
					switch ((WinINETInterop.PerConnOption)internetPerConnOption.dwOption)
					{
						// The last-detect time and URL have no IEProxySettings property and are
						// skipped.
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_TIME:
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_LAST_DETECT_URL:
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_FLAGS:
							result.Flags = internetPerConnOption.Value.dwValue;
							continue;
						case WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_SERVER:
							// String values are copied into managed strings, and then the
							// unmanaged buffer WinINet returned is released.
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
					// Reached only for ids none of the cases handle; the exception propagates out
					// of the loop.
					throw new NotImplementedException(string.Format(
						"Undocumented option {0} not implemented", internetPerConnOption.dwOption ));
				}
			}
			// Both blocks allocated above are released on success and on failure of the query.
			Marshal.FreeCoTaskMem(optionBlock);
			Marshal.FreeCoTaskMem(optionListBlock);
			return result;
		}
		/// <summary>
		/// Writes all seven per-connection options at once and returns true only if both the write
		/// and the refresh calls succeed.
		/// </summary>
		internal static bool InstallSystemProxy(IEProxySettings settings)
		{
			WinINETInterop.InternetPerConnOption[] options = new WinINETInterop.InternetPerConnOption[7];

			options[0] = default(WinINETInterop.InternetPerConnOption);
			options[0].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_FLAGS;
			// Numeric settings go straight into the union's dwValue; string settings go into
			// pszValue.
			options[0].Value.dwValue = settings.Flags;

			options[1] = default(WinINETInterop.InternetPerConnOption);
			options[1].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_SERVER;
			// A null string property is written as an empty string, so every string slot gets a
			// valid unmanaged pointer.
			if (settings.ProxyServerString == null)
				options[1].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				options[1].Value.pszValue = Marshal.StringToHGlobalAuto(settings.ProxyServerString);

			options[2] = default(WinINETInterop.InternetPerConnOption);
			options[2].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_PROXY_BYPASS;
			if (settings.ProxyBypassString == null)
				options[2].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				options[2].Value.pszValue = Marshal.StringToHGlobalAuto(settings.ProxyBypassString);

			options[3] = default(WinINETInterop.InternetPerConnOption);
			options[3].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_URL;
			if (settings.AutoconfigURLString == null)
				options[3].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				options[3].Value.pszValue = Marshal.StringToHGlobalAuto(settings.AutoconfigURLString);

			options[4] = default(WinINETInterop.InternetPerConnOption);
			options[4].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTODISCOVERY_FLAGS;
			options[4].Value.dwValue = settings.AutodiscoveryFlags;

			options[5] = default(WinINETInterop.InternetPerConnOption);
			options[5].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_SECONDARY_URL;
			if (settings.AutoconfigSecondaryURLString == null)
				options[5].Value.pszValue = Marshal.StringToHGlobalAuto(string.Empty);
			else
				options[5].Value.pszValue = Marshal.StringToHGlobalAuto(settings.AutoconfigSecondaryURLString);

			options[6] = default(WinINETInterop.InternetPerConnOption);
			options[6].dwOption = (int)WinINETInterop.PerConnOption.INTERNET_PER_CONN_AUTOCONFIG_RELOAD_DELAY_MINS;
			options[6].Value.dwValue = settings.AutoconfigReloadDelayMins;

			// The header is built the same way as in GetSystemProxy: null LAN connection, seven
			// options, and size from the marshaled layout.
			WinINETInterop.InternetPerConnOptionList internetPerConnOptionList = default(WinINETInterop.InternetPerConnOptionList);
			internetPerConnOptionList.dwSize = Marshal.SizeOf(internetPerConnOptionList);
			internetPerConnOptionList.pszConnection = null;
			internetPerConnOptionList.dwOptionCount = options.Length;
			internetPerConnOptionList.dwOptionError = 0;
			int optionSize = Marshal.SizeOf(typeof(WinINETInterop.InternetPerConnOption));
			IntPtr optionBlock = Marshal.AllocCoTaskMem(optionSize * options.Length);
			int optionIndex = 0;
			while (optionIndex < options.Length)
			{
				IntPtr pvDest;
				if (IntPtr.Size == 4)
				{
					pvDest = new IntPtr(optionBlock.ToInt32() + optionIndex * optionSize);
				}
				else
				{
					pvDest = new IntPtr(optionBlock.ToInt64() + (long)(optionIndex * optionSize));
				}
				Marshal.StructureToPtr(options[optionIndex], pvDest, false);
				optionIndex++;
			}
			internetPerConnOptionList.pOptions = optionBlock;
			// Allocated with dwSize, which was set to the struct's marshaled size above.
			IntPtr optionListBlock = Marshal.AllocCoTaskMem(internetPerConnOptionList.dwSize);
			Marshal.StructureToPtr(internetPerConnOptionList, optionListBlock, false);
			// InternetSetOption's size argument is by value, unlike the query's by-ref size.
			bool succeeded = WinINETInterop.NativeMethods.InternetSetOption(IntPtr.Zero, WinINETInterop.InternetOption.INTERNET_OPTION_PER_CONNECTION_OPTION, optionListBlock, Marshal.SizeOf(internetPerConnOptionList));
			// Both blocks and the four string buffers (slots 1, 2, 3 and 5) are freed whether or
			// not the write succeeded; the numeric slots own no memory.
			Marshal.FreeCoTaskMem(optionListBlock);
			Marshal.FreeCoTaskMem(optionBlock);
			Marshal.FreeHGlobal(options[1].Value.pszValue);
			Marshal.FreeHGlobal(options[2].Value.pszValue);
			Marshal.FreeHGlobal(options[3].Value.pszValue);
			Marshal.FreeHGlobal(options[5].Value.pszValue);
			if (succeeded)
			{
				// Runs only after a successful write; its result becomes the return value, so a
				// failed refresh also reports false.
				succeeded = WinINETInterop.NativeMethods.InternetSetOption(IntPtr.Zero, WinINETInterop.InternetOption.INTERNET_OPTION_REFRESH, IntPtr.Zero, 0);
			}
			return succeeded;
		}

		/// <summary>
		/// Routes only the http scheme through host:port. For example, "proxy" and 8080 give
		/// "http=proxy:8080" with flags PROXY | DIRECT, and the two loopback names are bypassed.
		/// The autoconfig strings stay null and are therefore written as empty strings.
		/// </summary>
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
