/*
 * Gives typed read and write access to the Windows registry for a test-automation tool. Private
 * hive path constants name the roots, and each property or method passes one root plus sub-key and
 * value names to RegistryHelper, which does the actual registry access. Some results are cached in
 * private static fields on first read, while the rest query the registry on every access. Several
 * getters have matching setters that write to the location the getter reads: download path,
 * profiler GUID, autorun entry, proxy and extension keys. Members ending in 64 call
 * RegistryHelper's 64 variants, and some lookups merge results from both variants.
 */
using Microsoft.Win32;
using System;
using Telerik.TestStudio.Core.Common;
using System.Collections.Generic;
using System.Linq;
using Telerik.VisualStudio.Detection;

namespace ArtOfTest.Common {
	/// <summary>
	/// All members are static, and the cache fields are plain statics with no locking, so
	/// concurrent first reads can each query the registry before one of them stores the result.
	/// </summary>
	public static class RegistryConstants {
		#region Hives

		#region Base Hives
		// Test Studio Keys
		private const string TestStudioHive = @"HKLM\SOFTWARE\Telerik\TestStudio";
		/// <summary>
		/// Callers append their own sub-paths to this root, such as Silverlight\Version, the
		/// VisualStudio keys and the Explorer extension keys.
		/// </summary>
		private const string MicrosoftHive = @"HKLM\SOFTWARE\Microsoft";
		private const string WindowsUninnstallHive = @"HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
		/// <summary>
		/// This root is under HKCU, so proxy reads and writes through it affect only the current
		/// user's settings.
		/// </summary>
		private const string InternetSettingsHive = @"HKCU\SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings";
		private const string IeHive = @"HKLM\SOFTWARE\Microsoft\Internet Explorer";
		/// <summary>
		/// Read only by IsVisualStudioInstalled for the three oldest versions, under a version
		/// number and then an edition name.
		/// </summary>
		private const string VsSetupHive = @"HKLM\SOFTWARE\Microsoft\DevDiv\vs\Servicing";
		/// <summary>
		/// Holds one value per version number (for example "15.0"), which is read as an install
		/// folder.
		/// </summary>
		private const string VsSxSHive = @"HKLM\SOFTWARE\Microsoft\VisualStudio\SxS\VS7";

		/// <summary>
		/// Each value name under this key is an extension id, and its data is the extension path.
		/// </summary>
		private const string FirefoxExtensionsHive = @"HKLM\SOFTWARE\Mozilla\Firefox\Extensions";
		private const string MongoDBHive = @"HKLM\SOFTWARE\MongoDB\Server";
		/// <summary>
		/// Read only by GetEdgeVersion, which splits the package full name stored beneath it.
		/// </summary>
		private const string EdgeInfoHive = @"HKCU\SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppModel\SystemAppData\Microsoft.MicrosoftEdge_8wekyb3d8bbwe";

		private const string SafariHive = @"HKLM\SOFTWARE\Apple Computer, Inc.\Safari";

		/// <summary>
		/// Values under HKCU\Environment are the current user's environment variables.
		/// </summary>
		private const string EnvironmentHive = @"HKCU\Environment";
		private const string AssembliesHive = @"HKLM\SOFTWARE\Classes\Installer\Assemblies";

		/// <summary>
		/// Has no hive prefix because GetDefaultBrowserForXp opens it directly under
		/// Registry.ClassesRoot instead of going through RegistryHelper.
		/// </summary>
		private const string DefaultBrowserXPHive = @"HTTP\shell\open\command";
		private const string DefaultBrowserHive = @"HKCU\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";

		/// <summary>
		/// Backing cache for FirefoxWindowCaption; an empty string means not yet read.
		/// </summary>
		private static string firefoxWindowCaption;

		private static string edgeChromiumEditionName;

		private static readonly string webAiiVersionString = "WebAii " + new Version(Design.VersionConstants.DesignerVersion).ToString(2);

		/// <summary>
		/// Cached full path of the browser's registry root. The sub-key name comes from an override
		/// value in TestStudioHive, and "Mozilla Firefox" is used when that value is missing.
		/// </summary>
		private static string firefoxHive;
		public static string FirefoxHive {
			get {
				// The built string is never empty, so after the first call the cached value is
				// always reused.
				if(string.IsNullOrEmpty(firefoxHive)) {
					string firefoxRegistryKeyName = RegistryHelper.GetKeyValue(TestStudioHive, "FirefoxRegistryKeyName") ?? "Mozilla Firefox";
					firefoxHive = $@"HKLM\SOFTWARE\Mozilla\{firefoxRegistryKeyName}";
				}
				return firefoxHive;
			}
		}
		#endregion

		#region Test Studio Registry Keys
		public static string BinPath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "BinPath"); }
		}

		public static string AnalyticsEnabledFlag {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, @"InstallerProperties\AnalyticsEnabled"); }
		}

		public static string FirefoxWindowCaption {
			get {
				// The fallback applies only when the value is missing; an empty registry value
				// stays empty and is therefore read again on each access.
				if(string.IsNullOrEmpty(firefoxWindowCaption)) {
					firefoxWindowCaption = RegistryHelper.GetKeyValue(TestStudioHive, "FirefoxWindowCaption") ?? "Mozilla Firefox";
				}
				return firefoxWindowCaption;
			}
		}
		public static string AnalyticsDomainSid {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, @"InstallerProperties\DomainSid"); }
		}

		public static string AnalyticsTestLogFile {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, @"InstallerProperties\AnalyticsTestLogFilePath"); }
		}

		public static string AnalyticsMonitorLogFile {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, @"InstallerProperties\AnalyticsMonitorLogFilePath"); }
		}

		public const string AutoRunHive = @"HKLM\Software\Microsoft\Windows\CurrentVersion\Run";

		public const string AutoRunTestStudioExecutonClientKey = "WebUITestClient";

		public static string LogFolderPath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "LogFolder"); }
		}

		public static string DesignVersion {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "DesignVersion"); }
		}

		/// <summary>
		/// Returns Test Studio Install folder + Translators folder or null if the value is not present.
		/// </summary>
		public static string TranslatorsPath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, @"Translators\PhysicalLocation"); }
		}

		/// <summary>
		/// Reads InstallPath under Frameworks and then the version-stamped sub-key built in
		/// webAiiVersionString.
		/// </summary>
		public static string FrameworkInstallPath {
			get {
				return RegistryHelper.GetKeyValue(TestStudioHive, "Frameworks", webAiiVersionString, "InstallPath");
			}
		}

		public static string EdgeChromiumExePath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "EdgeChromiumExePath"); }
		}

		public static string EdgeChromiumPreferencesPath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "EdgeChromiumPreferencesPath"); }
		}

		public static string EdgeChromiumArguments {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "EdgeChromiumArguments"); }
		}

		public static string EdgeChromiumEditionName {
			get {
				// Same lazy pattern as the caption: it falls back to "Edge" only when the value is
				// absent and re-reads while the cached value is empty.
				if(string.IsNullOrEmpty(edgeChromiumEditionName)) {
					edgeChromiumEditionName = RegistryHelper.GetKeyValue(TestStudioHive, "EdgeChromiumEditionName") ?? "Edge";
				}
				return edgeChromiumEditionName;
			}
		}

		public static string EdgeChromiumProfileName {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "EdgeChromiumProfileName"); }
		}

		public static string ChromeExePath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "ChromeExePath"); }
		}

		public static string ChromePreferencesPath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "ChromePreferencesPath"); }
		}

		public static string ChromeProfileName {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "ChromeProfileName"); }
		}

		public static string ChromeArguments {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "ChromeArguments"); }
		}

		#endregion

		#region Safari Registry Keys
		public static string SafariVersion {
			get { return RegistryHelper.GetKeyValue(SafariHive, "Version"); }
		}

		public static string SafariBrowserExe {
			get { return RegistryHelper.GetKeyValue(SafariHive, "BrowserExe"); }
		}

		#endregion

		#region Silverlight Registry Keys
		public static string SilverlightVersion {
			get { return RegistryHelper.GetKeyValue(MicrosoftHive, "Silverlight\\Version"); }
		}
		#endregion

		#region assemblies registry keys
		/// <summary>
		/// Returns sub-key names only, not their values.
		/// </summary>
		public static string[] Assemblies {
			get { return RegistryHelper.GetSubKeyNames(AssembliesHive); }
		}
		#endregion

		#region Elements tracker registry keys

		public static string ElementsTrackerFilePath {
			get { return RegistryHelper.GetKeyValue(TestStudioHive, "InstallerProperties", "ElementsTrackerFilePath"); }
		}

		#endregion

		#region Self-testing mode

		/// <summary>
		/// A null value means the registry has not been read yet, and once set the result is kept
		/// for the life of the process.
		/// </summary>
		private static bool? isTestStudioSelfTestingModeEnabled;
		public static bool IsTestStudioSelfTestingEnabled {
			get {
				if(!isTestStudioSelfTestingModeEnabled.HasValue) {
					string value = RegistryHelper.GetKeyValue(TestStudioHive, "EnableTestStudioSelfTestingMode");
					// Only presence matters: any non-empty value, even "0" or "false", turns the
					// mode on.
					isTestStudioSelfTestingModeEnabled = !string.IsNullOrEmpty(value);
				}

				return isTestStudioSelfTestingModeEnabled.HasValue && isTestStudioSelfTestingModeEnabled.Value;
			}
		}

		#endregion

		#region Hot fix

		private static bool? isHotFixUpdateDisabled;
		/// <summary>
		/// Indicates whether hot fix updates are disabled via the registry key, located in the TestStudio hive.
		/// </summary>
		public static bool IsHotFixUpdateDisabled {
			get {
				if(!isHotFixUpdateDisabled.HasValue) {
					string value = RegistryHelper.GetKeyValue(TestStudioHive, "DisableHotFixUpdate");
					// As with self-testing mode, any non-empty value (including "0") counts as
					// disabled.
					isHotFixUpdateDisabled = !string.IsNullOrEmpty(value);
				}

				return isHotFixUpdateDisabled.HasValue && isHotFixUpdateDisabled.Value;
			}
		}

		#endregion

		/// <summary>
		/// Not cached, so every access queries the registry again.
		/// </summary>
		public static string DefaultBrowser => GetDefaultBrowser();

		private static bool? showExecutionConsole;
		public static bool ShowExecutionConsole {
			get {
				try {
					if(!showExecutionConsole.HasValue){
						// Convert.ToBoolean returns false for a null string and accepts "true" or
						// "false" in any case. Any other text throws before the cache is assigned,
						// so the exception is reported, false is returned and the next access
						// tries again.
						showExecutionConsole = Convert.ToBoolean(RegistryHelper.GetKeyValue(ShowExecutionConsoleKey));
					}
					return showExecutionConsole.Value;
				}
				catch(Exception ex) {
					TraceInfo.Execution.ReportException(ex, null);
					return false;
				}
				
			}
		}

		/// <summary>
		/// Full path, with the hive included, passed to RegistryHelper as a single argument.
		/// </summary>
		public const string ShowExecutionConsoleKey = TestStudioHive + @"\ShowExecutionConsole";

		private static bool? showSilverlightOOB;
		public static bool ShowSilverlightOOB {
			get {
				try {
					if(!showSilverlightOOB.HasValue) {
						// Same parse-and-cache rules as ShowExecutionConsole.
						showSilverlightOOB = Convert.ToBoolean(RegistryHelper.GetKeyValue(ShowShowSilverlightOutOfBrowserKey));
					}
					return showSilverlightOOB.Value;
				}
				catch(Exception ex) {
					TraceInfo.Execution.ReportException(ex, null);
					return false;
				}

			}
		}

		public const string ShowShowSilverlightOutOfBrowserKey = TestStudioHive + @"\ShowSilverlightOutOfBrowser";

		public static string GetTemporaryProjectsDownloadPath() {
			return RegistryHelper.GetKeyValue(TestStudioHive, "TemporaryProjectDownloadPath");
		}

		/// <summary>
		/// Writes the same value that GetTemporaryProjectsDownloadPath reads, and returns
		/// RegistryHelper's success flag.
		/// </summary>
		public static bool SetTemporaryProjectsDownloadPath(string path) {
			return RegistryHelper.TrySetValue(path, TestStudioHive, "TemporaryProjectDownloadPath");
		}

		#region OS Registry Keys

		public static int WindowsBuildVersion {
			get {
				// Zero marks "not yet read". int.TryParse stores 0 when parsing fails, so a
				// missing or non-numeric CurrentBuild is read again on the next access.
				if(currentWindowsBuildNumber == 0) {
					int windowsBuildNumber = -1;
					int.TryParse(RegistryHelper.GetKeyValue64(WindowsVersionKey, "CurrentBuild"), out windowsBuildNumber);
					currentWindowsBuildNumber = windowsBuildNumber;
				}

				return currentWindowsBuildNumber;
			}
		}

		private static int windowsMajorVersion = -1;
		public static int WindowsMajorVersion {
			get {
				// -1 marks "not yet read". A failed TryParse writes 0 into the field, so after the
				// first attempt the value stays cached even when it is 0.
				if(windowsMajorVersion == -1) {
					int.TryParse(RegistryHelper.GetKeyValue64(WindowsVersionKey, "CurrentMajorVersionNumber"), out windowsMajorVersion);
				}

				return windowsMajorVersion;
			}
		}

		private static bool? isWindowsServer;
		public static bool IsWindowsServer {
			get {
				if(!isWindowsServer.HasValue) {
					// The match is case-sensitive on the InstallationType text, so "Server" and
					// "Server Core" give true and "Client" gives false.
					isWindowsServer = RegistryHelper.GetKeyValue64(WindowsVersionKey, "InstallationType").Contains("Server");
				}

				return isWindowsServer.HasValue && isWindowsServer.Value;
			}
		}

		#endregion //OS Registry Keys

		#region MongoDB Registry Keys

		/// <summary>
		/// Merges sub-key names from the plain lookup and, on a 64-bit OS, from the 64 variant. A
		/// null result from either lookup is skipped, and names found in both are kept twice.
		/// </summary>
		public static string[] GetMongoDBVersions() {
			List<string> versions = new List<string>();

			string[] regVersions = RegistryHelper.GetSubKeyNames(MongoDBHive);
			if(regVersions != null) {
				versions.AddRange(regVersions);
			}

			if(Environment.Is64BitOperatingSystem) {
				string[] regVersionsx64 = RegistryHelper.GetSubKeyNames64(MongoDBHive);
				if(regVersionsx64 != null) {
					versions.AddRange(regVersionsx64);
				}
			}
			return versions.ToArray();
		}

		#endregion

		#region Profiler

		public static string GetProfilerServerGuid(Guid clientGuid) {
			return RegistryHelper.GetKeyValue(TestStudioHive, "Misc", clientGuid.ToString());
		}

		/// <summary>
		/// Stores a fresh GUID under Misc, with the client GUID's default string form as the value
		/// name, so GetProfilerServerGuid can read it back. Guid.Empty signals that the write
		/// failed.
		/// </summary>
		public static Guid GenerateProfilerServerGuid(Guid clientGuid) {
			Guid serverGuid = Guid.NewGuid();

			if(RegistryHelper.TrySetValue(serverGuid.ToString(), TestStudioHive, "Misc", clientGuid.ToString())) {
				return serverGuid;
			}

			return Guid.Empty;
		}

		public static string GetExecutionClientAutorunState() {
			return RegistryHelper.GetKeyValue(AutoRunHive, AutoRunTestStudioExecutonClientKey);
		}

		/// <summary>
		/// Enabling writes the executable path as a value in the Run key, which Windows launches at
		/// logon. Disabling deletes that value instead of storing an empty one.
		/// </summary>
		public static void SetExecutionClientAutorunState(bool enabled, string pathToExecutable) {
			if(enabled) {
				RegistryHelper.TrySetValue(pathToExecutable, AutoRunHive, AutoRunTestStudioExecutonClientKey);
			}
			else {
				RegistryHelper.DeleteValue(AutoRunHive, AutoRunTestStudioExecutonClientKey);
			}
		}
		#endregion

		#region TS Logging
		public static bool ShouldStartChromeHeadlessInWindowMode() {
			bool result;
			// bool.TryParse accepts "true" or "false" in any case, with surrounding spaces. A
			// missing value or text such as "1" fails to parse and gives false.
			if(bool.TryParse(RegistryHelper.GetKeyValue(TestStudioHive, "StartChromeHeadlessInWindowMode"), out result))
				return result;
			return false;
		}

		public static bool ShouldStartEdgeHeadlessInWindowMode() {
			bool result;
			if(bool.TryParse(RegistryHelper.GetKeyValue(TestStudioHive, "StartEdgeHeadlessInWindowMode"), out result))
				return result;
			return false;
		}

		public static bool ReuseUserDataInChromeHeadless() {
			bool result;
			// The value name is taken from the method name through nameof, so renaming the method
			// changes which registry value is read.
			if(bool.TryParse(RegistryHelper.GetKeyValue(TestStudioHive, nameof(ReuseUserDataInChromeHeadless)), out result)) {
				return result;
			}
			return false;
		}

		#endregion

		#region Installed Software
		/// <summary>
		/// The result depends on the version. The three oldest versions need an edition sub-key
		/// whose Install value is exactly "1", 2017 needs any non-empty SxS entry, and 2019 or 2022
		/// asks the detector. Any other version gives false.
		/// </summary>
		public static bool IsVisualStudioInstalled(VisualStudioInfo.Version version) {
			string versionNumber = GetVisualStudioVersionNumber(version);
			string keyValue = "Install";
			string skipKey = string.Empty;

			switch(version) {
				case VisualStudioInfo.Version.V2012:
					// The editions are tried in order and the || stops at the first one whose
					// Install value equals "1".
					if("1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "ultimate", keyValue) ||
						"1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "premium", keyValue) ||
						"1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "professional", keyValue)) {
						return true;
					}
					break;
				case VisualStudioInfo.Version.V2013:
					if("1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "ultimate", keyValue) ||
						"1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "premium", keyValue) ||
						"1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "professional", keyValue)) {
						return true;
					}
					break;
				case VisualStudioInfo.Version.V2015:
					if("1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "enterprise", keyValue) ||
						"1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "professional", keyValue) ||
						"1" == RegistryHelper.GetKeyValue(VsSetupHive, versionNumber, "community", keyValue)) {
						return true;
					}
					break;
				case VisualStudioInfo.Version.V2017:
					// Any non-empty value under the "15.0" name counts as installed; the folder
					// itself is not checked.
					return !string.IsNullOrEmpty(RegistryHelper.GetKeyValue(VsSxSHive, versionNumber));
				case VisualStudioInfo.Version.V2019:
				case VisualStudioInfo.Version.V2022:
					return GetVisualStudioInfos(versionNumber);
			}
			return false;
		}

		/// <summary>
		/// Matches on the first two characters of the version number, so "16.0" becomes "16" and
		/// matches an instance whose InstallationVersion starts with "16", such as "16.11.5". Only
		/// whether a match exists is returned, and any exception from the detector gives false.
		/// </summary>
		static bool GetVisualStudioInfos(string versionNumber) {          
			try {
				var visualStudioDetector = new VisualStudioDetector();
				IVisualStudioInfo visualStudioInfo =visualStudioDetector.GetVisualStudioInfos()
					.Where(info => info.InstallationVersion.StartsWith(versionNumber.Substring(0, 2)))
					.FirstOrDefault();
				return (visualStudioInfo != null);
			}
			catch {
				return false;
			}
		}

		public static string GetVisualStudioInstallPath(VisualStudioInfo.Version version) {
			if(version == VisualStudioInfo.Version.V2017) {
				// The SxS value for "15.0" holds the install root, and Common7\Ide is appended to
				// it.
				return System.IO.Path.Combine(RegistryHelper.GetKeyValue(VsSxSHive, "15.0"), @"Common7\Ide");
			}
			else if (version == VisualStudioInfo.Version.V2019 || version == VisualStudioInfo.Version.V2022) {
				// Picks the first detected instance whose version starts with the same two digits,
				// as in GetVisualStudioInfos, then appends Common7\Ide to its install path.
				var visualStudioDetector = new VisualStudioDetector();
				string versionNumber = GetVisualStudioVersionNumber(version);
				IVisualStudioInfo visualStudioInfo = visualStudioDetector.GetVisualStudioInfos()
					.Where(info => info.InstallationVersion.StartsWith(versionNumber.Substring(0, 2)))
					.FirstOrDefault();
				return System.IO.Path.Combine(visualStudioInfo?.InstallationPath, @"Common7\Ide");
			}
			// For the older versions, the InstallDir value under Microsoft\VisualStudio\<number>
			// already points at the IDE folder.
			return RegistryHelper.GetKeyValue(MicrosoftHive, "VisualStudio", GetVisualStudioVersionNumber(version), "InstallDir");
		}

		public static string[] GetVisualStudioSetupVS(VisualStudioInfo.Version version) {
			// Lists the sub-key names under Setup\VS for the mapped version number.
			return RegistryHelper.GetSubKeyNames(MicrosoftHive, "VisualStudio", GetVisualStudioVersionNumber(version), "Setup\\VS");
		}

		/// <summary>
		/// Maps each supported enum member to the registry version number, for example V2019 to
		/// "16.0".
		/// </summary>
		private static string GetVisualStudioVersionNumber(VisualStudioInfo.Version version) {
			switch(version) {
				case VisualStudioInfo.Version.V2012: return "11.0";     // 2012
				case VisualStudioInfo.Version.V2013: return "12.0";     // 2013
				case VisualStudioInfo.Version.V2015: return "14.0";     // 2015
				case VisualStudioInfo.Version.V2017: return "15.0";     // 2017
				case VisualStudioInfo.Version.V2019: return "16.0";     // 2019
				case VisualStudioInfo.Version.V2022: return "17.0";     // 2022
			}

			// For an unlisted version, callers receive this message text and use it as a key name.
			return @"Unsupported Visual Studio version.";
		}

		public static bool IsBrowserHelperObjectInstalled() {
			return RegistryHelper.CheckKey(MicrosoftHive, @"Windows\CurrentVersion\Explorer\Browser Helper Objects\{CC7E636D-39AA-49b6-B511-65413DA137A1}");
		}

		/// <summary>
		/// Only a Flags value that parses to exactly 1 means disabled. A missing key, a blank
		/// value, non-numeric text, or any other number such as 0 or 2 gives enabled.
		/// </summary>
		public static bool IsBrowserHelperObjectEnabled() {
			string bhoRegistryKeyPath = @"Windows\CurrentVersion\Ext\Settings\{CC7E636D-39AA-49b6-B511-65413DA137A1}";
			// if the key is not present in the registry, the BHO is enabled
			if(!RegistryHelper.CheckKey(MicrosoftHive, bhoRegistryKeyPath)) {
				return true;
			}

			string keyValue = RegistryHelper.GetKeyValue(MicrosoftHive, bhoRegistryKeyPath, "Flags");
			if(string.IsNullOrWhiteSpace(keyValue)) {
				// if the specified key is null or empty, the BHO is enabled
				return true;
			}

			int bhoFlagsValue;
			if(!int.TryParse(keyValue, out bhoFlagsValue)) {
				// in case the value is not an integer, something is wrong 
				// and it is safer to assume the BHO is enabled
				return true;
			}

			bool isBhoDisabled = bhoFlagsValue == 1;

			return !isBhoDisabled;
		}

		/// <summary>
		/// Deletes internet explorer history urls basically
		/// </summary>
		public static void DeleteInternethistory() {

			// The path is under HKCU, so only the current user's typed address list is cleared.
			string parentReg = @"HKCU\Software\Microsoft\Internet Explorer\TypedURLs";

			// Deletes the history list in the address bar; its entries are values, not sub keys
			string[] subKeys = RegistryHelper.GetValueNames(parentReg);
			if(subKeys != null) {
				for(int i = 0; i < subKeys.Length; i++) {
					// Each typed address is deleted by its value name, one at a time. A null list
					// means the key or its values could not be read, and nothing is deleted.
					RegistryHelper.DeleteValue(parentReg, subKeys[i].ToString());
				}
			}
		}
		#endregion

		public static void SetOptoutTrackingFlag(bool value) {
			// bool.ToString writes "True" or "False", which is the same value that
			// AnalyticsEnabledFlag reads back.
			RegistryHelper.TrySetValue(value.ToString(), TestStudioHive, @"InstallerProperties\AnalyticsEnabled");
		}

		public static void SetDomainSid(string value) {
			RegistryHelper.TrySetValue(value.ToString(), TestStudioHive, @"InstallerProperties\DomainSid");
		}

		public static void SetBrowserProvisionerUrl(string name) {
			// Stored as a per-user environment variable entry, and DeleteBrowserProvisionerUrl
			// removes the same value.
			RegistryHelper.TrySetValue(name, EnvironmentHive, "BrowserProvisionerUrl");
		}

		public static void DeleteBrowserProvisionerUrl() {
			RegistryHelper.DeleteValue(EnvironmentHive, "BrowserProvisionerUrl");
		}

		#region IE Registy keys
		public static bool CheckForIE() {
			return RegistryHelper.CheckKey(IeHive);
		}

		public static string GetIEVersion() {
			return RegistryHelper.GetKeyValue(IeHive, "Version");
		}

		/// <summary>
		/// Gets the enabled state of the proxy setting in the registry, for the current user.
		/// </summary>
		/// <returns></returns>
		public static bool GetSystemProxyEnabledState() {
			var isEnabledString = RegistryHelper.GetKeyValue(InternetSettingsHive, "ProxyEnable");

			int isEnabled;
			// Only text that parses to exactly 1 counts as enabled, so "0", a missing value or
			// non-numeric text all give false.
			return isEnabledString != null && int.TryParse(isEnabledString, out isEnabled) && isEnabled == 1;
		}

		/// <summary>
		/// Set the enabled state in the registry, for the current user.
		/// </summary>
		/// <param name="isEnabled"></param>
		/// <returns></returns>
		public static bool SetSystemProxyEnabledState(bool isEnabled) {
			// Writes an integer object (1 or 0), not a string, through TrySetObjectValue, and
			// returns whether the write succeeded.
			return RegistryHelper.TrySetObjectValue(isEnabled ? 1 : 0, InternetSettingsHive, "ProxyEnable");
		}

		/// <summary>
		/// Gets the system proxy for the current user.
		/// </summary>
		/// <returns></returns>
		public static string GetSystemProxy() {
			return RegistryHelper.GetKeyValue(InternetSettingsHive, "ProxyServer");
		}

		/// <summary>
		/// Sets the system proxy, for the current user.
		/// </summary>
		/// <param name="proxyAddress"></param>
		public static void SetSystemProxy(string proxyAddress) {
			// A null or empty address removes the ProxyServer value instead of storing an empty
			// string.
			if(string.IsNullOrEmpty(proxyAddress)) {
				RegistryHelper.DeleteValue(InternetSettingsHive, "ProxyServer");
			}
			else {
				RegistryHelper.TrySetValue(proxyAddress, InternetSettingsHive, "ProxyServer");
			}

		}

		#endregion IE Registy keys

		#region Firefox Registy keys
		/// <summary>
		/// On a 64-bit OS the 64 variant is also checked, but only when the first check failed,
		/// because || stops early.
		/// </summary>
		public static bool CheckFirefox() {
			bool result = RegistryHelper.CheckKey(FirefoxHive);

			if(Environment.Is64BitOperatingSystem) {
				result = result || RegistryHelper.CheckKey64(FirefoxHive);
			}
			return result;
		}

		/// <summary>
		/// Combines sub-key names from the plain lookup and the 64 variant, in that order. Null
		/// results are skipped and names found in both lists appear twice.
		/// </summary>
		public static string[] GetFirefoxVersions() {
			List<string> versions = new List<string>();

			string[] versions32 = RegistryHelper.GetSubKeyNames(FirefoxHive);
			if(versions32 != null) {
				versions.AddRange(versions32);
			}

			if(Environment.Is64BitOperatingSystem) {
				string[] versions64 = RegistryHelper.GetSubKeyNames64(FirefoxHive);
				if(versions64 != null) {
					versions.AddRange(versions64);
				}
			}

			return versions.ToArray();
		}

		public static string GetLattestFirefoxVersion() {

			string[] versions = GetFirefoxVersions();
			string latestVersion = string.Empty;
			// Sorting uses the default string order, character by character, and not numeric
			// order; from "102.0" and "115.0" the last is "115.0". With no versions the result
			// stays an empty string.
			if(versions.Length > 0) {
				// order by value, because the default order is by insertion order
				// last value seems to be the latest firefox version
				latestVersion = versions.OrderBy(v => v).LastOrDefault();
			}

			return latestVersion;
		}

		/// <summary>
		/// -1 marks "not computed". A version without a dot leaves it at -1, so the next call
		/// recomputes it. A failed TryParse writes 0, which is then kept.
		/// </summary>
		private static int firefoxMajorVersion = -1;
		public static int GetLattestFirefoxMajorVersionNumber() {
			if(firefoxMajorVersion == -1) {
				string firefoxVersionString = GetLattestFirefoxVersion();

				if(!string.IsNullOrWhiteSpace(firefoxVersionString)) {
					string[] directoryContents = firefoxVersionString.Split('.');
					if(directoryContents.Length > 1) {
						// Only the part before the first dot is parsed, so "115.0.2" gives 115.
						int.TryParse(directoryContents[0], out firefoxMajorVersion);
					}
				}

			}
			return firefoxMajorVersion;
		}

		/// <summary>
		/// The version argument is a sub-key name, such as one returned by GetFirefoxVersions, and
		/// PathToExe is read from its Main sub-key.
		/// </summary>
		public static string GetFirefoxPathToExe(string version) {
			return RegistryHelper.GetKeyValue(FirefoxHive, version, @"Main\PathToExe");
		}

		public static string GetFirefoxPathToExe64(string version) {
			return RegistryHelper.GetKeyValue64(FirefoxHive, version, @"Main\PathToExe");
		}

		public static string GetFirefoxInstallDirectory(string version) {
			return RegistryHelper.GetKeyValue(FirefoxHive, version, @"Main\Install Directory");
		}

		public static string GetFirefoxInstallDirectory64(string version) {
			return RegistryHelper.GetKeyValue64(FirefoxHive, version, @"Main\Install Directory");
		}

		/// <summary>
		/// The extension id is the value name, and the data returned is the path set by
		/// SetFirefoxExtensionKey.
		/// </summary>
		public static string GetFirefoxExtensionKey(string extensionId) {
			return RegistryHelper.GetKeyValue(FirefoxExtensionsHive, extensionId);
		}

		public static string GetFirefoxExtensionKey64(string extensionId) {
			return RegistryHelper.GetKeyValue64(FirefoxExtensionsHive, extensionId);
		}

		public static void DeleteFirefoxExtensionKey(string extensionId) {
			RegistryHelper.DeleteValue(FirefoxExtensionsHive, extensionId);
		}

		public static void DeleteFirefoxExtensionKey64(string extensionId) {
			RegistryHelper.DeleteValue64(FirefoxExtensionsHive, extensionId);
		}

		public static bool SetFirefoxExtensionKey(string extensionId, string extensionPath) {
			return RegistryHelper.TrySetValue(extensionPath, FirefoxExtensionsHive, extensionId);
		}

		public static bool SetFirefoxExtensionKey64(string extensionId, string extensionPath) {
			return RegistryHelper.TrySetValue64(extensionPath, FirefoxExtensionsHive, extensionId);
		}
		#endregion

		#region Safari Registry Keys
		public static bool CheckForSafari() {
			return RegistryHelper.CheckKey(SafariHive);
		}
		#endregion

		#region Chrome and Edge Chromium Registry Keys
		// The version each browser's updater records for the current user (null when not recorded).
		public static string GetChromeVersion() {
			return RegistryHelper.GetKeyValue(@"HKCU\SOFTWARE\Google\Chrome\BLBeacon", "version");
		}

		public static string GetEdgeChromiumVersion() {
			return RegistryHelper.GetKeyValue(@"HKCU\SOFTWARE\Microsoft\Edge\BLBeacon", "version");
		}
		#endregion

		#region Edge Registy Keys
		public static string GetEdgeVersion() {
			string result = string.Empty;
			string[] parts = (RegistryHelper.GetKeyValue(EdgeInfoHive, "Schemas", "PackageFullName") ?? string.Empty).Split('_');
			if(parts.Length > 1) {
				result = parts[1];
			}

			return result;
		}
		#endregion

		#region WebDriver Registry Keys

		public static string GetWebDriverExePath() {
			return RegistryHelper.GetKeyValue(TestStudioHive, "WebDriverFilePath");
		}

		public static bool SetWebDriverExePath(string path) {
			return RegistryHelper.TrySetValue(path, TestStudioHive, "WebDriverFilePath");
		}

		/// <summary>
		/// Lists the value names under a fixed component sub-key; GetWebDriverServerPath64 reads
		/// any one of them.
		/// </summary>
		public static string[] GetWebDriverKeyValues64() {
			return RegistryHelper.GetValueNames64(WebDriverParentKey, "EA3100F08A0F6CA48AFD320CC72FBCEA");
		}

		public static string GetWebDriverServerPath64(string key) {
			return RegistryHelper.GetKeyValue64(WebDriverParentKey, "EA3100F08A0F6CA48AFD320CC72FBCEA", key);
		}

		/// <summary>
		/// The path sits under the Installer UserData key for S-1-5-18, the well-known SID of the
		/// LocalSystem account.
		/// </summary>
		private const string WebDriverParentKey = @"HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Components";
		#endregion
		#endregion

		/// <summary>
		/// Shared by WindowsBuildVersion, WindowsMajorVersion and IsWindowsServer, all of which
		/// read through GetKeyValue64.
		/// </summary>
		private const string WindowsVersionKey = @"HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

		/// <summary>
		/// Zero means not yet read, as used by WindowsBuildVersion.
		/// </summary>
		private static int currentWindowsBuildNumber;

		/// <summary>
		/// Gets the default browser from registry.
		/// </summary>
        /// <returns>Default browser name as seen in RuntimeExecutables</returns>
		private static string GetDefaultBrowser() {
			string result = string.Empty;
			try {
				// Chooses the lookup by OS generation. Any exception from either lookup is
				// reported and the empty default is returned.
				if(Utils.IsVistaOrLater()) {
					result = GetDefaultBrowserForVistaOrLater();
				}
				else {
					result = GetDefaultBrowserForXp();
				}
			}
			catch(Exception ex) {
				TraceInfo.Framework.ReportException(ex, null);
			}
			return result;
		}

		private static string GetDefaultBrowserForVistaOrLater() {
			// Reads the ProgId that the user chose for http links.
			string key = RegistryHelper.GetKeyValue(DefaultBrowserHive, "Progid");

			if(string.IsNullOrEmpty(key)) {
				return string.Empty;
			}

			// Upper-casing makes the match case-insensitive, and a ProgId that is not listed
			// yields an empty string.
			switch(key.ToUpper()) {
				case "IE.HTTP":
					return "iexplore";
				case "CHROMEHTML":
					return "chrome";
				case "FIREFOXURL":
					return "firefox";
				case "SAFARIURL":
					return "safari";
				case "APPXQ0FEVZME2PYS62N3E0FBQA7PEAPYKR8V":
					return "edge";
				case "MSEDGEDHTML":
					return "edgechromium";
			}
			return string.Empty;

		}

		private static string GetDefaultBrowserForXp() {
			string result = string.Empty;
			// Opened read-only, because false is passed as the writable argument.
			using(RegistryKey key = Registry.ClassesRoot.OpenSubKey(DefaultBrowserXPHive, false)) {
				// The default value holds the open command. Lower-casing and removing quotes turns
				// a command such as "C:\Apps\Browser.exe" -url "%1" into c:\apps\browser.exe -url
				// %1.
				result = key.GetValue(null).ToString().ToLower().Replace("\"", "");
				if(!result.EndsWith("exe")) {
					// The command is cut just after the last ".exe", and the folder and extension
					// are then dropped, so c:\apps\browser.exe -url %1 becomes browser.
					result = result.Substring(0, result.LastIndexOf(".exe") + 4);
					result = System.IO.Path.GetFileNameWithoutExtension(result).ToLower();
				}
			}
			return result;
		}
	}
}
