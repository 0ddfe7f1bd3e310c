using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework.Interop.Win32;

namespace Telerik.TestingFramework.Interop
{
	/// <summary>
	/// Provides for getting information about and interacting with the current environment.
	/// </summary>
	public static class Environment
	{
	#region Constructors
		/// <summary>
		/// Runs once per AppDomain before any member is used; a failed native call here throws,
		/// which leaves the whole type unusable for the rest of the process.
		/// </summary>
		static Environment()
		{
			if (!KERNEL32.IsWow64Process(KERNEL32.GetCurrentProcess(), out s_bIsWow64Process))
				throw new Win32Exception();
			// Under WoW64, GetSystemInfo reports the emulated 32-bit view, so the native call is
			// used to get the real processor data.
			if (s_bIsWow64Process)
				KERNEL32.GetNativeSystemInfo(out s_systemInfo);
			else
				KERNEL32.GetSystemInfo(out s_systemInfo);
			// GetVersionEx requires the size field to be set before the call so it knows which
			// structure layout to fill.
			s_OSVersionInfoEx = new OSVERSIONINFOEX { dwOSVersionInfoSize = (uint)MarshalHelper.SizeOf<OSVERSIONINFOEX>() };
			if (!KERNEL32.GetVersionEx(ref s_OSVersionInfoEx))
				throw new Win32Exception();

			// The platform id sits in the third slot, so comparisons on major and minor only look
			// at the second and third parts.
			s_OSVersion = new UniversalVersion(
				0,
				(int)s_OSVersionInfoEx.dwMajorVersion,
				(int)s_OSVersionInfoEx.dwMinorVersion,
				(int)s_OSVersionInfoEx.dwPlatformId,
				(int)s_OSVersionInfoEx.dwBuildNumber);

			// WMI work runs on an MTA thread and the STA items on an STA thread. The part that
			// matches the calling thread runs inline, and the other part runs on a new thread that
			// signals the event when done. Any other apartment state queues nothing, so FullOSName
			// would block forever.
			switch (Thread.CurrentThread.GetApartmentState())
			{
				case ApartmentState.MTA:
					// Passing false means no signal here; the other thread's completion is the one
					// that sets the event.
					InitializeMtaRequiredItems(false);
					var staThread = new Thread(InitializeStaRequiredItems) { Name = "Interop.Environment STA type initialization thread" };
					staThread.SetApartmentState(ApartmentState.STA);
					staThread.Start(true);
					break;
				case ApartmentState.STA:
					InitializeStaRequiredItems(false);
					ThreadPool.QueueUserWorkItem(InitializeMtaRequiredItems, true);
					break;
			}
		}
	#endregion Constructors

	#region Methods
		
	#region Initialization
		private static void InitializeMtaRequiredItems(object objSetEventWhenComplete)
		{
			try
			{
				try
				{
					// Only the first operating system instance is used. Any WMI failure is
					// swallowed, so the name ends up empty rather than throwing.
					var mos = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem").Get().OfType<ManagementObject>().FirstOrDefault();
					if (mos != null)
					{
						s_strFullOSName = "{0} {1} {2} {3}".FormatWith(
							mos.GetPropertyValue("Caption"),
							mos.GetPropertyValue("OSArchitecture"),
							mos.GetPropertyValue("Version"),
							mos.GetPropertyValue("CSDVersion"));
						// This collapses the gaps left by empty properties, such as a blank
						// CSDVersion, into single spaces.
						s_strFullOSName = StringExtensions.Join(
							s_strFullOSName.Split(StringSplitOptions.RemoveEmptyEntries, " "),
							" ");
					}
				}
				catch { }
			}
			finally
			{
				// This runs even on failure, so FullOSName never returns null and its waiters are
				// always released.
				s_strFullOSName = StringExtensions.TrimToEmpty(s_strFullOSName);
				if ((bool)objSetEventWhenComplete)
					s_COMThreadSensitiveInitializationCompleteEvent.Set();
			}
		}

		private static void InitializeStaRequiredItems(object objSetEventWhenComplete)
		{
			try
			{
			}
			finally
			{
				if ((bool)objSetEventWhenComplete)
					s_COMThreadSensitiveInitializationCompleteEvent.Set();
			}
		}
	#endregion Initialization

		/// <summary>
		/// Enumerates the command-line arguments in the specified value or - if none is specified - in the value of <see cref="CommandLine"/>.
		/// </summary>
		/// <param name="strCommandLine">(Optional) The value to enumerate arguments from.</param>
		/// <returns>An enumerable sequence of the arguments in the specified command line.</returns>
		public static IEnumerable<string> EnumCommandLineArguments(string strCommandLine = null)
		{
			// With no argument, the process's own raw command line is parsed.
			if (strCommandLine == null) strCommandLine = CommandLine;

			int iNextIndex = 0;
			while (true)
			{
				while (iNextIndex < strCommandLine.Length && Char.IsWhiteSpace(strCommandLine[iNextIndex])) iNextIndex++;
				if (iNextIndex >= strCommandLine.Length) yield break;
				// A quoted argument runs to the next quote, with no escape handling. An unclosed
				// quote takes the rest of the line.
				if (strCommandLine[iNextIndex] == '"')
				{
					int iEndIndex = strCommandLine.IndexOf('"', iNextIndex + 1);
					if (-1 != iEndIndex)
					{
						yield return strCommandLine.SubstringToIndex(iNextIndex + 1, iEndIndex - 1);
						iNextIndex = iEndIndex + 1;
					}
					else
					{
						yield return strCommandLine.SubstringToIndex(iNextIndex + 1, -1);
						yield break;
					}
				}
				else
				{
					// Unquoted arguments end only at a space, so tabs inside them are kept. When
					// no space follows, the loop breaks and the remainder is yielded as the last
					// argument.
					int iEndIndex = strCommandLine.IndexOf(' ', iNextIndex + 1);
					if (-1 == iEndIndex) break;
					yield return strCommandLine.SubstringToIndex(iNextIndex, iEndIndex - 1);
					iNextIndex = iEndIndex + 1;
				}
			}

			yield return strCommandLine.SubstringToIndex(iNextIndex, -1);
		}
	#endregion Methods

	#region Properties
		/// <summary>
		/// A grouping of static properties pertaining to "computer names" (the multiple different ways that computers can be named on a network).
		/// </summary>
		public static class ComputerName
		{
			/// <summary>
			/// Gets the DNS domain name assigned to the local computer.
			/// </summary>
			public static string DnsDomain { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsDomain); } }

			/// <summary>
			/// Gets the fully qualified DNS name that uniquely identifies the local computer. This name is a combination of the DNS host name and the DNS domain name, using the form: [hostname].[domainname].
			/// </summary>
			public static string DnsFullyQualified { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsFullyQualified); } }

			/// <summary>
			/// Gets the DNS host name of the local computer.
			/// </summary>
			public static string DnsHostname { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameDnsHostname); } }

			/// <summary>
			/// Gets the NetBIOS name of the local computer.
			/// </summary>
			public static string NetBIOS { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNameNetBIOS); } }

			/// <summary>
			/// Gets/sets the name of the DNS domain assigned to the local computer. If the local computer is a node in a cluster, gets/sets the DNS domain name of the computer just as it is named in the cluster compared to when it was named on its own before joining the cluster. The physical name is not replicated around the cluster, as opposed to the virtual name. Set appends the new suffix to the end of the computer name and causes a name change.
			/// </summary>
			public static string PhysicalDnsDomain { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsDomain); } set { if (!KERNEL32.SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsDomain, value)) throw new Win32Exception(); } }

			/// <summary>
			/// Gets the fully qualified DNS name that uniquely identifies the computer, if the local computer is a node in a cluster. This name is a combination of the DNS host name and the DNS domain name, using the form: [hostname].[domainname].
			/// </summary>
			public static string PhysicalDnsFullyQualified { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsFullyQualified); } }

			/// <summary>
			/// Gets/sets the DNS host name or the individual name of the computer on each node, if the local computer is a node in a cluster. Use the physical DNS host name when you need to find or set the unique computer name given to each computer in a cluster. The virtual DNS host name must be used for connecting to clustered file or application resources, so the physical DNS host name is not replicated around the cluster. Set appends the new suffix to the end of the computer's name, if set, and causes a name change.
			/// </summary>
			public static string PhysicalDnsHostname { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname); } set { if (!KERNEL32.SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, value)) throw new Win32Exception(); } }

			/// <summary>
			/// Gets/sets the NetBIOS name of the local computer, if the local computer is the node of a cluster. Set appends the new suffix to the end of the computer's name, if set, and causes a name change.
			/// </summary>
			public static string PhysicalNetBIOS { get { return KERNEL32.GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalNetBIOS); } set { if (!KERNEL32.SetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalNetBIOS, value)) throw new Win32Exception(); } }
		}

		/// <summary>
		/// Gets the command line for the current process, verbatim (excluding anything injected by the runtime).
		/// </summary>
		public static string CommandLine { get { return Marshal.PtrToStringUni(KERNEL32.GetCommandLine()); } }

		/// <summary>
		/// Gets whether or not the current process is being run on Windows 2000 or greater. This property reads pre-initialized data and performs no P/Invoke calls.
		/// </summary>
		public static bool IsWindows2000OrGreater { get { return UniversalVersion.Compare(s_OSVersion, 5, 0) >= 0; } }

		/// <summary>
		/// Gets whether or not the current process is being run on Windows XP or greater. This property reads pre-initialized data and performs no P/Invoke calls.
		/// </summary>
		public static bool IsWindowsXPOrGreater { get { return UniversalVersion.Compare(s_OSVersion, 5, 1) >= 0; } }

		/// <summary>
		/// Gets whether or not the current process is being run on Windows Vista or greater. This property reads pre-initialized data and performs no P/Invoke calls.
		/// </summary>
		public static bool IsWindowsVistaOrGreater { get { return UniversalVersion.Compare(s_OSVersion, 6, 0) >= 0; } }

		/// <summary>
		/// Gets whether or not the current process is being run on Windows 7 or greater. This property reads pre-initialized data and performs no P/Invoke calls.
		/// </summary>
		public static bool IsWindows7OrGreater { get { return UniversalVersion.Compare(s_OSVersion, 6, 1) >= 0; } }

		/// <summary>
		/// Gets whether or not the current process is running under WoW64.
		/// </summary>
		public static bool IsWow64Process { get { return s_bIsWow64Process; } }

		/// <summary>
		/// Gets the number of processors the operating system is aware of.
		/// </summary>
		public static int NumberOfProcessors { get { return (int)s_systemInfo.dwNumberOfProcessors; } }

		/// <summary>
		/// Gets the full OS name.
		/// </summary>
		/// <remarks>
		/// This property will block execution until it is initialized.
		/// </remarks>
		public static string FullOSName
		{
			get
			{
				// This blocks until the background initialization sets the event. The event is
				// manual-reset, so later calls return at once.
				s_COMThreadSensitiveInitializationCompleteEvent.WaitOne();
				return s_strFullOSName;
			}
		}

		/// <summary>
		/// Gets the size of memory pages on the operating system.
		/// </summary>
		public static int PageSize { get { return (int)s_systemInfo.dwPageSize; } }

		/// <summary>
		/// Gets the current value of the performance counter.
		/// </summary>
		public static long PerformanceCounter { get { return KERNEL32.QueryPerformanceCounter(); } }

		/// <summary>
		/// Gets the current value of the performance counter's update frequency.
		/// </summary>
		public static long PerformanceFrequency { get { return KERNEL32.QueryPerformanceFrequency(); } }
		
		/// <summary>
		/// Gets the service pack major version.
		/// </summary>
		public static int ServicePackMajor { get { return s_OSVersionInfoEx.wServicePackMajor; } }

		/// <summary>
		/// Gets the service pack minor version.
		/// </summary>
		public static int ServicePackMinor { get { return s_OSVersionInfoEx.wServicePackMinor; } }

		/// <summary>
		/// Gets the size of the maximum registry size.
		/// </summary>
		public static uint SystemRegistryQuotaAllowed { get { uint uiAllowed, uiUsed; if (!KERNEL32.GetSystemRegistryQuota(out uiAllowed, out uiUsed)) throw new Win32Exception(); return uiAllowed; } }

		/// <summary>
		/// Gets the current size of the registry.
		/// </summary>
		public static uint SystemRegistryQuotaUsed { get { uint uiAllowed, uiUsed; if (!KERNEL32.GetSystemRegistryQuota(out uiAllowed, out uiUsed)) throw new Win32Exception(); return uiUsed; } }
		
		/// <summary>
		/// Gets the full path to the directory designated for temporary files.
		/// </summary>
		public static string TempDirectory { get { return KERNEL32.GetTempPath(260); } }

		/// <summary>
		/// Gets the amount of time that has passed since this OS was started.
		/// </summary>
		public static TimeSpan Uptime
		{
			get
			{
				try
				{
					FILETIME ftIgnore1, ftIgnore2, ftKernelTime;
					if (!KERNEL32.GetSystemTimes(out ftIgnore1, out ftIgnore2, out ftKernelTime)) throw new Win32Exception();
					// The second and third values are idle and kernel time, and kernel time
					// already includes idle time, so this sum per processor is only an estimate.
					// Dividing by the processor count turns the summed CPU time into wall time;
					// FILETIME ticks are 100 ns, which matches TimeSpan ticks.
					return TimeSpan.FromTicks(((long)ftIgnore2 + (long)ftKernelTime) / (int)s_systemInfo.dwNumberOfProcessors);
				}
				catch
				{
					// Any failure above falls back to the performance counter, which reports
					// seconds.
					using (var agent = new Diagnostics.NtPerformanceCounterQueryAgent())
					{
						var counter = new Diagnostics.NtPerformanceCounter(@"\\.\System\System Up Time");
						agent.Counters.Add(counter, false);
						agent.Update();
						return TimeSpan.FromSeconds(counter.DoubleValue);
					}
				}
			}
		}

		/// <summary>
		/// Gets the UTC system time as represented by a <see cref="DateTime"/> instance.
		/// </summary>
		public static DateTime UtcNow
		{
			get
			{
				SYSTEMTIME stNow;
				FILETIME ftNow;
				if (!KERNEL32.GetSystemTime(out stNow) || !KERNEL32.SystemTimeToFileTime(ref stNow, out ftNow))
					throw new Win32Exception();
				return DateTime.FromFileTimeUtc((long)ftNow);
			}
			set
			{
				// The value is converted as UTC, so a Local DateTime is shifted first. Setting the
				// system time needs the privilege to change it, or a Win32Exception is thrown.
				var ftNew = (FILETIME)value.ToFileTimeUtc();
				SYSTEMTIME stNow;
				if (!KERNEL32.FileTimeToSystemTime(ref ftNew, out stNow) || !KERNEL32.SetSystemTime(ref stNow))
					throw new Win32Exception();
			}
		}
		
		/// <summary>
		/// Gets the full path to the user's Windows directory.
		/// </summary>
		public static string WindowsDirectory { get { return KERNEL32.GetWindowsDirectory(260); } }

		private static readonly bool s_bIsWow64Process;
		
		private static readonly SYSTEM_INFO s_systemInfo;

		private static readonly OSVERSIONINFOEX s_OSVersionInfoEx;

		private static readonly UniversalVersion s_OSVersion;

		#region COM Threading Model Sensitive Members
		private static readonly ManualResetEvent s_COMThreadSensitiveInitializationCompleteEvent = new ManualResetEvent(false);
		private static string s_strFullOSName;
		#endregion
	#endregion Properties
	}
}
