/*
 * Holds the runtime configuration for a test Manager: process-wide timeouts, logging, annotation,
 * recording and image-search values, plus nested Web, Wpf, ResponsiveWeb and Desktop groups that
 * each Settings instance owns. An instance comes from defaults, from config section handlers, from
 * a copy of another instance, or from an XmlStoreNode through LoadFrom. Every SaveTo throws, so
 * writing goes through data contract or JSON serialization instead. Validate checks the Web group
 * and then publishes the instance as the static Current, so Current throws until Validate or
 * SetSettings has run. Browser enum mapping, ASP.NET dev-server lookup and OS architecture
 * detection are helpers kept alongside.
 */
namespace ArtOfTest.WebAii.Core
{
	using System;
	using System.Xml;
	using System.Web;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using ArtOfTest.Common;
	using ArtOfTest.Common.Design;
	using ArtOfTest.Common.Serialization;
	using Newtonsoft.Json;
	using System.Runtime.InteropServices;
	using Newtonsoft.Json.Converters;

	/// <summary>
	/// Global runtime settings for a Manager object.
	/// </summary>
	[Serializable]
	[XmlRoot]
	[DataContract]
	public class Settings : IXmlPersistable
	{
		#region ResponsiveWeb

		/// <summary>
		/// Backing field for ResponsiveWeb, set by the constructors and by LoadFrom. Settings.Reset
		/// calls Reset on it without a null check, so a null passed to the three- or four-argument
		/// constructor makes Reset throw NullReferenceException.
		/// </summary>
		private ResponsiveWebSettings _responsiveWebSettings;

		/// <summary>
		/// ReadOnly(true) and Browsable(false) keep the group out of property-grid editing, while
		/// XmlElement and DataMember still serialize it. The setter swaps the whole group object
		/// and does not copy values into the existing one.
		/// </summary>
		[XmlElement]
		[ReadOnly(true)]
		[Browsable(false)]
		[DataMember]
		public ResponsiveWebSettings ResponsiveWeb
		{
			get { return _responsiveWebSettings; }
			set { _responsiveWebSettings = value; }
		}

		#endregion

		/// <summary>
		/// Key names that the LoadFrom methods look up in an XmlStoreNode. Some constant names
		/// differ from the stored key: SimulateMouseMoveSpeed reads "SimulatedMouseMoveSpeed",
		/// UseXMultiMgr reads "XMultiMgr", and AutoRerun feeds RerunFailedTests. Changing one of
		/// these strings changes which stored entry is read, so older stores would no longer match.
		/// </summary>
		internal class XmlDataKeys
		{
			#region ResponsiveWeb

			/// <summary>
			/// Names the whole serialized sub-object that Settings.LoadFrom looks up. Width, Height
			/// and UserAgent are the flat keys read by ResponsiveWebSettings.LoadFrom.
			/// </summary>
			public const string ResponsiveWebSettings = "ResponsiveWeb";
			public const string ResponsiveWebEnabled = "Enabled";
			public const string ResponsiveWebWidth = "Width";
			public const string ResponsiveWebHeight = "Height";
			public const string ResponsiveWebUserAgent = "UserAgent";

			#endregion

			#region Wpf

			/// <summary>
			/// Flat key that WpfSettings.LoadFrom reads. Settings.LoadFrom calls it only when the
			/// store holds no serialized WpfSettings object.
			/// </summary>
			public const string DefaultWpfApplicationPath = "DefaultWpfApplicationPath";
			#endregion

			#region Desktop

			/// <summary>
			/// Flat key that DesktopSettings.LoadFrom reads. It serves as the fallback when the
			/// store has no serialized DesktopSettings object.
			/// </summary>
			public const string DefaultDesktopApplicationPath = "DefaultDesktopApplicationPath";
			#endregion

			#region Web

			/// <summary>
			/// Read as a BrowserType by WebSettings.LoadFrom. Its value is the stored form that the
			/// Browser property translates.
			/// </summary>
			public const string DefaultBrowser = "DefaultBrowser";

			#endregion

			#region Global

			public const string ClientReadyTimeout = "ClientReadyTimeout";
			public const string ExecuteCommandTimeout = "ExecuteCommandTimeout";
			public const string LogLocation = "LogLocation";
			public const string WebAppPhysicalPath = "WebAppPhysicalPath";
			public const string EnableScriptLogging = "EnableScriptLogging";
			public const string QueryEventLogErrorsOnExit = "QueryEventLogErrorsOnExit";
			public const string EnableUILessRequestViewing = "EnableUILessRequestViewing";
			public const string LocalWebServer = "LocalWebServer";
			public const string BaseUrl = "BaseUrl";
			public const string ExecutionDelay = "ExecutionDelay";
			public const string AutoRerun = "AutoRerun";
			public const string AnnotateExecution = "AnnotateExecution";
			public const string SimulateMouseMoveSpeed = "SimulatedMouseMoveSpeed";
			public const string WaitCheckInterval = "WaitCheckInterval";
			public const string AspNetDevServerPort = "AspNetDevServerPort";
			public const string AnnotationMode = "AnnotationMode";
			public const string LogAnnotations = "LogAnnotations";
			public const string IsUserInteractiveMode = "IsUserInteractiveMode";
			public const string CreateLogFile = "CreateLogFile";
			public const string KillBrowserProcessOnClose = "KillBrowserProcessOnClose";
			public const string KillBrowsersBeforeStart = "KillBrowsersBeforeStart";
			public const string RecycleBrowser = "RecycleBrowser";
			public const string UseHttpProxy = "UseHttpProxy";
			public const string EnableSilverlight = "EnableSilverlight";
			public const string VerboseHttpProxy = "VerboseHttpProxy";
			public const string UseXMultiMgr = "XMultiMgr";
			public const string SilverlightConnectTimeout = "SilverlightConnectTimeout";
			public const string SilverlightApplicationPath = "SilverlightApplicationPath";
			public const string WebComponents = "WebComponents";
			public const string UnexpectedDialogAction = "UnexpectedDialogAction";
			public const string ElementWaitTimeout = "ElementWaitTimeout";

			/// <summary>
			/// Names of whole serialized sub-objects. Settings.LoadFrom tries each one first and
			/// uses the flat keys above only when the lookup yields null.
			/// </summary>
			public const string WebSettings = "WebSettings";
			public const string WpfSettings = "WpfSettings";
			public const string DesktopSettings = "DesktopSettings";
			public const string TelerikComponentsVersion = "TelerikComponentsVersion";

			// Multibrowser/profiler execution
			public const string MultiBrowsersExecution = "MultiBrowsersExecution";
			/// <summary>
			/// UseMultiBrowsers is the stored flag. MultiBrowsersExecution holds the browser list
			/// and ProfilerConfigurations the name-to-bytes map. WebSettings.LoadFrom reads all
			/// three.
			/// </summary>
			public const string UseMultiBrowsers = "UseMultiBrowsers";
			public const string IsProfilingExecution = "IsProfilingExecution";
			public const string ProfilerConfigurations = "ProfilerConfigurations";

			// Handle dialogs
			public const string DisableDialogMonitoring = "DisableDialogMonitoring";

			/// <summary>
			/// Settings.LoadFrom reads this as an int and writes it straight into the double field.
			/// On that path the 20000 floor of the RunnerResponseTimeout setter is not applied.
			/// </summary>
			public const string RunnerResponseTimeout = "RunnerResponseTimeout";

			// Screen recording
			public const string RecordingMode = "RecordingMode";
			/// <summary>
			/// LoadFrom reads codec and mode as enums, and scale, FPS and size limit as ints. The
			/// output location is read as a string and may be empty.
			/// </summary>
			public const string RecordingCodec = "RecordingCodec";
			public const string RecordingScale = "RecordingScale";
			public const string RecordingFPS = "RecordingFPS";
			public const string RecordingOutputLocation = "RecordingOutputLocation";
			public const string RecordingSizeLimit = "RecordingSizeLimit";
			#endregion
		}

		/// <summary>
		/// Settings specific to a responsive web execution.
		/// </summary>
		[Serializable]
		[DataContract]
		public class ResponsiveWebSettings : IXmlPersistable
		{
			/// <summary>
			/// NonSerialized keeps the user data blob out of binary serialization. The copy
			/// constructor does not carry it over either, so a cloned ResponsiveWebSettings starts
			/// with a null XmlBlob.
			/// </summary>
			[NonSerialized]
			private XmlBlob blob = null;

			// telerik defaults
			const int DEFAULT_WIDTH = 320;
			const int DEFAULT_HEIGHT = 640;
			/// <summary>
			/// Used both by the field initializers and by Reset, so a fresh object and a reset
			/// object agree: a 320 by 640 portrait device with a fixed mobile browser user-agent
			/// string.
			/// </summary>
			const string DEFAULT_USER_AGENT = "Mozilla/5.0 (iPhone; CPU iPhone OS 5_0 like Mac OS X) AppleWebKit/534.46 (KHTML, like Gecko) Version/5.1 Mobile/9A334 Safari/7534.48.3";

			/// <summary>
			/// Default width of device screen.
			/// </summary>
			private int width = DEFAULT_WIDTH;

			/// <summary>
			/// Stored without range checks, so zero or negative widths pass through unchanged to
			/// whatever consumes them. Height below behaves the same way.
			/// </summary>
			[XmlElement]
			[Category("Responsive Web")]
			[Description( "Device screen width.")]
			[DataMember]
			public int Width
			{
				get { return width; }
				set { width = value; }
			}

			/// <summary>
			/// Default heigth of device screen.
			/// </summary>
			private int height = DEFAULT_HEIGHT;

			[XmlElement]
			[Category("Responsive Web")]
			[Description("Device screen heigth.")]
			[DataMember]
			public int Height
			{
				get { return height; }
				set { height = value; }
			}

			/// <summary>
			/// Default browser user agent.
			/// </summary>
			private string userAgent = DEFAULT_USER_AGENT;

			[XmlElement]
			[Category("Responsive Web")]
			[Description("Browser user agent.")]
			[DataMember]
			public string UserAgent
			{
				get { return userAgent; }
				set { userAgent = value; }
			}


			/// <summary>
			/// Relies on the field initializers, which give the same three values that Reset
			/// assigns.
			/// </summary>
			public ResponsiveWebSettings()
			{
			}


			/// <summary>
			/// Copies width, height and user agent from the source. A null source throws
			/// NullReferenceException on the first read, and XmlBlob is left null.
			/// </summary>
			public ResponsiveWebSettings(Settings.ResponsiveWebSettings settingsToClone)
			{
				width = settingsToClone.width;
				height = settingsToClone.height;
				userAgent = settingsToClone.userAgent;
			}


			/// <summary>
			/// Creates a new Manager settings.
			/// </summary>
			/// <param name="sectionHandler">The section handler settings to use to build the new settings object.</param>
			public ResponsiveWebSettings(ResponsiveWebSettingsConfigSectionHandler sectionHandler)
			{
				// Checks for null before any field is assigned, so a failed call never produces a
				// partly filled object.
				if(sectionHandler == null)
				{
					throw new ArgumentNullException("sectionHandler", "Section handler passed in is null.");
				}

				// Web settings
				width = sectionHandler.Width;
				height = sectionHandler.Height;
				userAgent = sectionHandler.UserAgent;
			}

			/// <summary>
			///  Resets the settings object to its default values.
			/// </summary>
			public void Reset()
			{
				width = DEFAULT_WIDTH;
				height = DEFAULT_HEIGHT;
				userAgent = DEFAULT_USER_AGENT;
			}
			#region IXmlPersistable Members

			[Browsable(false)]
			public string RootName
			{
				get { return "Settings.ResponsiveWeb"; }
			}

			[Browsable(false)]
			public Version CurrentVersion
			{
				get { return new Version(VersionConstants.DesignerVersion); }
			}

			/// <summary>
			/// Always throws. This group is written only through its DataContract/DataMember
			/// attributes or JSON, never into an XmlStoreNode, while LoadFrom still supports
			/// reading one.
			/// </summary>
			public void SaveTo(XmlStoreNode store)
			{
				throw new SerializationException("This class should be serialized via DCS or JSON.net");
			}


			/// <summary>
			/// Overwrites all three fields from flat keys with whatever GetValue yields, even for
			/// absent keys. Settings.LoadFrom does not call this method; it falls back to new
			/// defaults instead.
			/// </summary>
			public void LoadFrom(XmlStoreNode store)
			{
				// Web settings
				width = store.GetValue<int>(Settings.XmlDataKeys.ResponsiveWebWidth);
				height = store.GetValue<int>(Settings.XmlDataKeys.ResponsiveWebHeight);
				userAgent = store.GetValue<string>(Settings.XmlDataKeys.ResponsiveWebUserAgent);


			}

			/// <summary>
			/// Custom user data persistor.
			/// </summary>
			[Browsable(false)]
			public XmlBlob XmlBlob
			{
				get { return blob; }
				set { blob = value; }
			}
			#endregion


		}

		/// <summary>
		/// Global runtime Wpf Settings.
		/// </summary>
		[Serializable]
		[DataContract]
		public class WpfSettings : IXmlPersistable
		{
			[NonSerialized]
			private XmlBlob _blob = null;

			private string _defaultApplicationPath = string.Empty;

			[XmlElement]
			[Description("Represents the default application path for the WPF tests. Once set each test will by default use that path for recording and execution unless one unchecks the \"Use default path\" option in the WPF test configuration dialog.")]
			[DataMember]
			public string DefaultApplicationPath
			{
				get { return _defaultApplicationPath; }
				set { _defaultApplicationPath = value; }
			}


			/// <summary>
			/// Runs Reset so the path starts as an empty string. The string overload chains here
			/// first and then overwrites the path.
			/// </summary>
			public WpfSettings()
			{
				Reset();
			}


			public WpfSettings(string defaultApplicationPath): this()
			{
				_defaultApplicationPath = defaultApplicationPath;
			}


			/// <summary>
			/// Copies the path and assigns the source's XmlBlob through the property, which the
			/// ResponsiveWeb copy constructor does not do. A null source throws
			/// NullReferenceException.
			/// </summary>
			public WpfSettings(Settings.WpfSettings settingsToClone)
			{
				this._defaultApplicationPath = settingsToClone._defaultApplicationPath;
				XmlBlob = settingsToClone.XmlBlob;
			}


			/// <summary>
			/// Creates a new Manager settings.
			/// </summary>
			/// <param name="sectionHandler">The section handler settings to use to build the new settings object.</param>
			public WpfSettings(WpfSettingsConfigSectionHandler sectionHandler)
			{
				// A null handler throws ArgumentNullException. Otherwise only
				// DefaultApplicationPath is taken from the handler.
				if(sectionHandler != null)
				{
					this._defaultApplicationPath		= sectionHandler.DefaultApplicationPath;

				}
				else
				{
					throw new ArgumentNullException("sectionHandler", "Section handler passed in is null.");
				}
			}

			/// <summary>
			///  Resets the settings object to its default values.
			/// </summary>
			internal void Reset()
			{
				this._defaultApplicationPath		= string.Empty;
			}

			/// <summary>
			///  Locates the directory for the embedded visual studio asp.net development server.
			/// </summary>
			/// <returns>The path to the asp.net development server.</returns>
			internal string LocateAspNetWebServerExe(LocalWebServerType serverVersion)
			{
				try
				{
					string webDevServerExe = string.Empty;
					// Walks RegistryConstants.Assemblies in order and keeps the first entry
					// containing "WebDev.WebServer" in any letter case. '|' is turned into '\' to
					// form a file path. When nothing matches, an empty string is returned rather
					// than an exception.
					foreach( String key in RegistryConstants.Assemblies )
					{
						if( key.IndexOf("WebDev.WebServer", StringComparison.OrdinalIgnoreCase) != -1)
						{
							webDevServerExe = key.Replace('|', '\\');
							break;
						}
					}

					return webDevServerExe;
				}
				catch(Exception e)
				{
					throw new ApplicationException("Unable to find the ASP.NET Dev Server on this machine.  Please make sure the Visual Web Developer is installed correctly on this machine.", e);
				}
			}

			#region IXmlPersistable Members

			[Browsable(false)]
			public string RootName
			{
				get { return "Settings.Wpf"; }
			}

			[Browsable(false)]
			public Version CurrentVersion
			{
				get { return new Version(VersionConstants.DesignerVersion); }
			}

			public void SaveTo(XmlStoreNode store)
			{
				throw new SerializationException("This class should be serialized via DCS or JSON.net");
			}


			/// <summary>
			/// Settings.LoadFrom calls this only when no serialized WpfSettings object was found.
			/// It then reads the flat DefaultWpfApplicationPath key from the parent's own store
			/// node.
			/// </summary>
			public void LoadFrom(XmlStoreNode store)
			{

				// Wpf settings
				this._defaultApplicationPath		= store.GetValue<string>(Settings.XmlDataKeys.DefaultWpfApplicationPath);


			}

			/// <summary>
			/// Custom user data persistor.
			/// </summary>
			[Browsable(false)]
			public XmlBlob XmlBlob
			{
				get { return _blob; }
				set { _blob = value; }
			}
			#endregion


		}

		/// <summary>
		/// Global runtime Desktop Settings.
		/// </summary>
		[Serializable]
		[DataContract]
		public class DesktopSettings : IXmlPersistable
		{
			[NonSerialized]
			private XmlBlob _blob = null;

			private string _defaultApplicationPath = string.Empty;

			[XmlElement]
			[Description("Represents the default application path for the Desktop tests. Once set each test will by default use that path for recording and execution unless one unchecks the \"Use default path\" option in the Desktop test configuration dialog.")]
			[DataMember]
			public string DefaultApplicationPath
			{
				get { return _defaultApplicationPath; }
				set { _defaultApplicationPath = value; }
			}


			/// <summary>
			/// Runs Reset so the path starts empty. The string overload chains here and then
			/// replaces the path.
			/// </summary>
			public DesktopSettings()
			{
				Reset();
			}


			public DesktopSettings(string defaultApplicationPath): this()
			{
				_defaultApplicationPath = defaultApplicationPath;
			}


			/// <summary>
			/// Copies the path and assigns the source's XmlBlob. A null source throws
			/// NullReferenceException on the first field read.
			/// </summary>
			public DesktopSettings(Settings.DesktopSettings settingsToClone)
			{
				this._defaultApplicationPath = settingsToClone._defaultApplicationPath;
				XmlBlob = settingsToClone.XmlBlob;
			}


			/// <summary>
			/// Creates a new Manager settings.
			/// </summary>
			/// <param name="sectionHandler">The section handler settings to use to build the new settings object.</param>
			public DesktopSettings(DesktopSettingsConfigSectionHandler sectionHandler)
			{
				if(sectionHandler != null)
				{
					this._defaultApplicationPath		= sectionHandler.DefaultApplicationPath;

				}
				else
				{
					throw new ArgumentNullException("sectionHandler", "Section handler passed in is null.");
				}
			}

			/// <summary>
			///  Resets the settings object to its default values.
			/// </summary>
			internal void Reset()
			{
				this._defaultApplicationPath		= string.Empty;
			}
			#region IXmlPersistable Members

			[Browsable(false)]
			public string RootName
			{
				get { return "Settings.Desktop"; }
			}

			[Browsable(false)]
			public Version CurrentVersion
			{
				get { return new Version(VersionConstants.DesignerVersion); }
			}

			public void SaveTo(XmlStoreNode store)
			{
				throw new SerializationException("This class should be serialized via DCS or JSON.net");
			}


			/// <summary>
			/// Settings.LoadFrom uses this as a fallback only when the store has no serialized
			/// DesktopSettings. It reads the DefaultDesktopApplicationPath key from that same node.
			/// </summary>
			public void LoadFrom(XmlStoreNode store)
			{

				// Desktop settings
				this._defaultApplicationPath		= store.GetValue<string>(Settings.XmlDataKeys.DefaultDesktopApplicationPath);


			}

			/// <summary>
			/// Custom user data persistor.
			/// </summary>
			[Browsable(false)]
			public XmlBlob XmlBlob
			{
				get { return _blob; }
				set { _blob = value; }
			}
			#endregion


		}

		/// <summary>
		/// Global runtime Web Settings.
		/// </summary>
		[Serializable]
		[DataContract]
		public class WebSettings : IXmlPersistable
		{
			/// <summary>
			/// Holds the base set by SetWebAppPhysicalBase. While it is empty, WebAppPhysicalPath
			/// stores values verbatim; once set, a leading '~' is resolved against it. The copy
			/// constructor does not copy it, so a clone starts without a base.
			/// </summary>
			private string _baseWebAppBase = string.Empty;
			private string _webAppPhysicalPath = string.Empty;
			private BrowserType _defaultBrowser = BrowserType.InternetExplorer;
			private bool _enableScriptLogging = false;
			private bool _enableUILessRequestViewing = false;
			private LocalWebServerType _localWebServer = LocalWebServerType.None;
			private string _baseUrl = string.Empty;
			/// <summary>
			/// Caches the last Uri built by the BaseUri getter. It stays null until that getter
			/// runs with a non-empty BaseUrl, or until a copy constructor brings one over.
			/// </summary>
			private System.Uri _baseUri = null;
			private int _aspNetDevServerPort = -1;
			private string _aspNetDevServerPhysicalPath = string.Empty;
			private bool _killBrowserProcessOnClose = false;
			private bool killBrowsersBeforeStart = true;
			private bool _recycleBrowser = false;
			private bool _useHttpProxy = false;
			private bool _enableSilverlight = false;
			private bool _verboseHttpProxy = false;
			/// <summary>
			/// 60000 ms, the same value that Reset restores.
			/// </summary>
			private int _silverlightConnectTimeout = 1000 * 60;
			/// <summary>
			/// Starts null, and Reset does not touch it, so a reset keeps the previous Silverlight
			/// application path.
			/// </summary>
			private string _silverlightApplicationPath = null;
			/// <summary>
			/// Starts null; the ExecutingBrowsers getter creates it on first read. The copy
			/// constructor assigns this same list instance to the clone, so the two objects share
			/// one list.
			/// </summary>
			private List<BrowserExecutionType> _executingBrowsers;
			private bool _useMultiBrowserExecution;
			private bool _isProfilingExecution;
			private bool _collectServerProfilingSampleData;
			/// <summary>
			/// Created eagerly so that ProfilerConfigurations and the copy loop always have a
			/// dictionary. LoadFrom replaces it with whatever the store returns for its key.
			/// </summary>
			private Dictionary<string, byte[]> _profilerConfigurations = new Dictionary<string, byte[]>();
			/// <summary>
			/// Reset, the config-section mapping and LoadFrom all leave this value alone. Only the
			/// copy constructor copies it.
			/// </summary>
			private int _webKitExecutionDelay;
			private bool _autoCalibrateBrowsers = false;
			private bool _useBrowserExtension = false;
			private bool _webComponents = true;

			[NonSerialized]
			private XmlBlob _blob = null;

			[Browsable(false)]
			public int WebKitExecutionDelay
			{
				get => _webKitExecutionDelay;
				set => _webKitExecutionDelay = value;
			}

			/// <summary>
			/// Read-only to callers. Validate fills it when an ASP.NET development server is
			/// selected. It stays empty before that, or when no registry entry matches the
			/// requested server.
			/// </summary>
			[Browsable(false)]
			public string AspNetDevServerPhysicalPath
			{
				get { return _aspNetDevServerPhysicalPath; }
			}


			/// <summary>
			/// Internal but marked DataMember, so data contract serialization still includes it.
			/// LoadFrom also reads it, and the copy constructor copies it.
			/// </summary>
			[DataMember]
			internal bool IsProfilingExecution
			{
				get { return _isProfilingExecution; }
				set { _isProfilingExecution = value; }
			}

			/// <summary>
			/// Has no DataMember and is not read by LoadFrom or the config sections. Only the copy
			/// constructor carries it to another object.
			/// </summary>
			internal bool CollectServerProfilingSampleData
			{
				get { return _collectServerProfilingSampleData; }
				set { _collectServerProfilingSampleData = value; }
			}
			/// <summary>
			/// Getter only, so callers change the dictionary's contents rather than the instance.
			/// LoadFrom can replace the instance with whatever the store yields.
			/// </summary>
			internal Dictionary<string, byte[]> ProfilerConfigurations
			{
				get { return _profilerConfigurations; }
			}

			[Browsable(true)]
			[Category("MultiBrowser Execution")]
			[Description("Select the set of browsers to execute the test list against.")]
			[DataMember]
			public List<BrowserExecutionType> ExecutingBrowsers
			{
				get
				{
					// Because the list is created on demand, the getter never returns null, even
					// after the setter or LoadFrom stored null. A read after such a store yields a
					// new empty list.
					if(_executingBrowsers == null)
					{
						_executingBrowsers = new List<BrowserExecutionType>();
					}
					return _executingBrowsers;
				}
				set { _executingBrowsers = value; }
			}

			/// <summary>
			/// When LoadFrom reads this as false, it clears the currently held browser list before
			/// replacing it with the stored one.
			/// </summary>
			[Browsable(false)]
			[Category("MultiBrowser Execution")]
			[Description("Switch on/off the test list execution against multiple browsers.")]
			[DataMember]
			public bool UseMultiBrowserExecution
			{
				get { return _useMultiBrowserExecution; }
				set { _useMultiBrowserExecution = value; }
			}

			[XmlElement]
			[Description("When set to true, one instance of the browser will be launched and recycled through out the entire test class and tests until Manager.Dispose is called.")]
			[Category("Browser")]
			[DataMember]
			public bool RecycleBrowser
			{
				get { return _recycleBrowser; }
				set { _recycleBrowser = value; }
			}

			[XmlElement]
			[Description("The ASP.NET development server port to use, if enabled. If this is set to -1 a random port will be generated each time the manager is created.")]
			[Category("ASP.NET")]
			[DataMember]
			public int AspNetDevServerPort
			{
				get { return _aspNetDevServerPort; }
				set { _aspNetDevServerPort = value; }
			}

			[XmlElement]
			[Description("The local web serve to use to server pages. When set to AspNetDevelopmentServer the ASP.NET development server will be started.")]
			[Category("ASP.NET")]
			[DataMember]
			public LocalWebServerType LocalWebServer
			{
				get { return _localWebServer; }
				set { _localWebServer = value; }
			}

			[XmlElement]
			[Description("Whether or not to allow debugging of UILess page requests using a UI browser like IE.")]
			[Category("Browser")]
			[DataMember]
			public bool EnableUILessRequestViewing
			{
				get { return _enableUILessRequestViewing; }
				set { _enableUILessRequestViewing = value; }
			}

			[XmlElement]
			[Description("The physical path to the application to test when running under the ASP.NET development server. For example: C:\\Inetpub\\wwwroot\\myApp\\")]
			[Category("ASP.NET")]
			[DataMember]
			public string WebAppPhysicalPath
			{
				get { return _webAppPhysicalPath; }
				// The handler constructor and LoadFrom write the field directly, so only
				// assignments through this setter go through '~' resolution. A value assigned
				// before SetWebAppPhysicalBase is not re-resolved later.
				set
				{
					if (string.IsNullOrEmpty(this._baseWebAppBase))
					{
						_webAppPhysicalPath = value;
						return;
					}

					this.ResolveRelativeProjectPath(value);
				}
			}

			/// <summary>
			/// This is the stored form of the browser choice. Browser below is an unserialized view
			/// over this same field.
			/// </summary>
			[XmlElement]
			[Browsable(false)]
			[Description("The default browser (IE, FireFox ...etc) to launch.")]
			[Category("Browser")]
			[DataMember]
			public BrowserType DefaultBrowser
			{
				get { return _defaultBrowser; }
				set { _defaultBrowser = value; }
			}

			/// <summary>
			/// Has no XmlElement or DataMember, so it is never stored itself. It only translates to
			/// and from DefaultBrowser.
			/// </summary>
			[Description("The default browser (IE, FireFox ...etc) to launch.")]
			[Category("Browser")]
			public BrowserExecutionType Browser
			{
				get
				{
					// WebKit reads back as EmbeddedClient. NotSet, and any BrowserType without a
					// case, reads back as NotSet.
					switch (this.DefaultBrowser)
					{
						case BrowserType.InternetExplorer: return BrowserExecutionType.InternetExplorer;
						case BrowserType.MicrosoftEdge: return BrowserExecutionType.MicrosoftEdge;
						case BrowserType.FireFox: return BrowserExecutionType.FireFox;
						case BrowserType.Safari: return BrowserExecutionType.Safari;
						case BrowserType.Chrome: return BrowserExecutionType.Chrome;
						case BrowserType.EdgeChromium: return BrowserExecutionType.EdgeChromium;
						case BrowserType.ChromeHeadless: return BrowserExecutionType.ChromeHeadless;
						case BrowserType.EdgeChromiumHeadless: return BrowserExecutionType.EdgeChromiumHeadless;
						case BrowserType.AspNetHost: return BrowserExecutionType.AspNetHost;
						case BrowserType.SilverlightOutOfBrowser: return BrowserExecutionType.SilverlightOutOfBrowser;
						case BrowserType.WebKit: return BrowserExecutionType.EmbeddedClient;
						default: return BrowserExecutionType.NotSet;
					}
				}

				set
				{
					// Values without a case fall through the switch and leave DefaultBrowser
					// unchanged. For example, setting EmbeddedClient stores WebKit, which the
					// getter turns back into EmbeddedClient, so every listed value round-trips.
					switch (value)
					{
						case BrowserExecutionType.InternetExplorer: 
							this.DefaultBrowser = BrowserType.InternetExplorer;
							break;
						case BrowserExecutionType.MicrosoftEdge:
							this.DefaultBrowser = BrowserType.MicrosoftEdge;
							break;
						case BrowserExecutionType.FireFox:
							this.DefaultBrowser = BrowserType.FireFox;
							break;
                        case BrowserExecutionType.Safari:
                            this.DefaultBrowser = BrowserType.Safari;
                            break;
                        case BrowserExecutionType.Chrome:
							this.DefaultBrowser = BrowserType.Chrome;
							break;
						case BrowserExecutionType.ChromeHeadless:
							this.DefaultBrowser = BrowserType.ChromeHeadless;
							break;
						case BrowserExecutionType.EdgeChromiumHeadless:
							this.DefaultBrowser = BrowserType.EdgeChromiumHeadless;
							break;
						case BrowserExecutionType.EdgeChromium:
							this.DefaultBrowser = BrowserType.EdgeChromium;
							break;
						case BrowserExecutionType.AspNetHost:
							this.DefaultBrowser = BrowserType.AspNetHost;
							break;
						case BrowserExecutionType.NotSet:
							this.DefaultBrowser = BrowserType.NotSet;
							break;
						case BrowserExecutionType.SilverlightOutOfBrowser:
							this.DefaultBrowser = BrowserType.SilverlightOutOfBrowser;
							break;
						case BrowserExecutionType.EmbeddedClient:
							this.DefaultBrowser = BrowserType.WebKit;
							break;
					}

				}
			}

			[XmlElement]
			[Description("Whether or not to enable script logging.")]
			[Category("Log")]
			[DataMember]
			public bool EnableScriptLogging
			{
				get { return _enableScriptLogging; }
				set { _enableScriptLogging = value; }
			}

			[XmlElement]
			[Description("The base Url to use for all NavigateTo commands. When set NavigateTo should use a relative URL (i.e. \"~/default.aspx\").")]
			[Category("Navigation")]
			[DataMember]
			public string BaseUrl
			{
				get { return _baseUrl; }
				set { _baseUrl = value; }
			}

			[XmlElement]
			[Description("Whether or not to make sure the browser process is killed when closing the browser. Note: Firefox is a single process browser. If you are using multiple browser instances and this setting is on, it will kill all open instances of Firefox when you close one of the instances.")]
			[Category("Browser")]
			[DataMember]
			public bool KillBrowserProcessOnClose
			{
				get { return _killBrowserProcessOnClose; }
				set { _killBrowserProcessOnClose = value; }
			}

			[XmlElement]
			[Description("Kill all executing browser instances before test list starts. Does not affect remote execution runs.")]
			[Category("Browser")]
			[DataMember]
			public bool KillBrowsersBeforeStart
			{
				get { return killBrowsersBeforeStart; }
				set { killBrowsersBeforeStart = value; }
			}

			[XmlElement]
			[Description("Whether or not to automatically calibrate the installed browsers on the executing machine/s that are selected for execution of the testlist.")]
			[Category("Browser")]
			[DataMember]
			public bool AutoCalibrateBrowsers
			{
				get { return _autoCalibrateBrowsers; }
				set { _autoCalibrateBrowsers = value; }
			}

			[XmlElement]
			[Description("Whether or not to use the built-in http proxy during automation. NOTE: Enabling Silverlight will automatically enable the HTTP proxy.")]
			[Category("HttpProxy")]
			[DataMember]
			public bool UseHttpProxy
			{
				get { return _useHttpProxy; }
				set { _useHttpProxy = value; }
			}

			[XmlElement]
			[Description("Whether or not to enable Silverlight automation. NOTE: Enabling Silverlight will automatically enable the HTTP proxy.")]
			[Category("Silverlight")]
			[DataMember]
			public bool EnableSilverlight
			{
				get { return _enableSilverlight; }
				set { _enableSilverlight = value; }
			}

			[XmlElement]
			[Description("Whether or not the HTTP proxy produces lots of tracing output.")]
			[Category("Log")]
			[DataMember]
			public bool VerboseHttpProxy
			{
				get { return _verboseHttpProxy; }
				set { _verboseHttpProxy = value; }
			}

			[XmlElement]
			[Description("The amount of time to wait for a Silverlight application to load before timeing out.")]
			[Category("Silverlight")]
			[DataMember]
			public int SilverlightConnectTimeout
			{
				get { return _silverlightConnectTimeout; }
				set { _silverlightConnectTimeout = value; }
			}

			[XmlElement]
			[Description("The web address or local directory from which to load a silverlight application.")]
			[Category("Silverlight")]
			[Browsable(true)]
			[DataMember]
			public string SilverlightApplicationPath
			{
				get { return _silverlightApplicationPath; }
				set { _silverlightApplicationPath = value; }
			}

			[XmlElement]
			[Description("Enable Web Components.")]
			[Category("Browser")]
			[Browsable(true)]
			[DataMember]
			public bool WebComponents
			{
				get { return _webComponents; }
				set { _webComponents = value; }
			}

			[XmlElement]
			[Description("Use Chrome extension to communicate with the browser.")]
			[Category("Browser")]
			[Browsable(true)]
			[DataMember]
			public bool UseBrowserExtension
			{
				get { return this._useBrowserExtension; }
				set { this._useBrowserExtension = value; }
			}

			/// <summary>
			/// Reset repeats the field initializers for the values it covers. The other constructor
			/// overloads chain here and then overwrite BaseUrl, the browser, or both.
			/// </summary>
			public WebSettings()
			{
				Reset();
			}


			public WebSettings(string baseUrl) : this()
			{
				this._baseUrl = baseUrl;
			}

			public WebSettings(BrowserType defaultBrowser): this()
			{
				this._defaultBrowser = defaultBrowser;
			}

			/// <summary>
			/// Chains through the baseUrl overload, which chains to the parameterless one. Reset
			/// therefore runs once, before the URL and then the browser are applied.
			/// </summary>
			public WebSettings(BrowserType defaultBrowser, string baseUrl) : this(baseUrl)
			{
				this._defaultBrowser = defaultBrowser;
			}

			/// <summary>
			/// A null source throws NullReferenceException. Scalars are copied. The profiler
			/// dictionary gets new entries that refer to the same byte arrays. _executingBrowsers
			/// refers to the same list instance, so adding a browser through one object shows up in
			/// the other. _baseWebAppBase is not copied.
			/// </summary>
			public WebSettings(Settings.WebSettings settingsToClone)
			{
				this._defaultBrowser = settingsToClone._defaultBrowser;
				this._executingBrowsers = settingsToClone._executingBrowsers;
				this._webAppPhysicalPath = settingsToClone._webAppPhysicalPath;
				this._enableScriptLogging = settingsToClone.EnableScriptLogging;
				this._enableUILessRequestViewing = settingsToClone.EnableUILessRequestViewing;
				this._localWebServer = settingsToClone.LocalWebServer;
				this._baseUrl = settingsToClone.BaseUrl;
				this._baseUri = settingsToClone.BaseUri;
				this._aspNetDevServerPort = settingsToClone.AspNetDevServerPort;
				this._aspNetDevServerPhysicalPath = settingsToClone.AspNetDevServerPhysicalPath;
				this._killBrowserProcessOnClose = settingsToClone.KillBrowserProcessOnClose;
				this.killBrowsersBeforeStart = settingsToClone.KillBrowsersBeforeStart;
				this._recycleBrowser = settingsToClone.RecycleBrowser;
				this._useHttpProxy = settingsToClone.UseHttpProxy;
				this._enableSilverlight = settingsToClone.EnableSilverlight;
				this._verboseHttpProxy = settingsToClone.VerboseHttpProxy;
				this._silverlightConnectTimeout = settingsToClone.SilverlightConnectTimeout;
				this._silverlightApplicationPath = settingsToClone.SilverlightApplicationPath;
				this._autoCalibrateBrowsers = settingsToClone.AutoCalibrateBrowsers;
				this._webComponents = settingsToClone.WebComponents;
				this._useBrowserExtension = settingsToClone.UseBrowserExtension;

				// Multi browser execution
				this._isProfilingExecution = settingsToClone._isProfilingExecution;
				this._collectServerProfilingSampleData = settingsToClone._collectServerProfilingSampleData;
				// Entries go one by one into this object's own dictionary, which the field
				// initializer created empty. Since the source is a dictionary, its keys are
				// already unique and Add cannot hit a duplicate.
				if(settingsToClone._profilerConfigurations != null)
				{
					foreach( KeyValuePair<string, byte[]> kvp in settingsToClone._profilerConfigurations)
					{
						this._profilerConfigurations.Add(kvp.Key, kvp.Value);
					}
				}

				this._useMultiBrowserExecution = settingsToClone._useMultiBrowserExecution;
				this._executingBrowsers  = settingsToClone._executingBrowsers;
				
				this._webKitExecutionDelay = settingsToClone.WebKitExecutionDelay;
				// CDATA
				XmlBlob = settingsToClone.XmlBlob;
			}


			/// <summary>
			/// Creates a new Manager settings.
			/// </summary>
			/// <param name="sectionHandler">The section handler settings to use to build the new settings object.</param>
			public WebSettings(WebSettingsConfigSectionHandler sectionHandler)
			{
				// Takes the same seventeen values that PersistToConfigSection writes, so a round
				// trip through a section handler keeps them. Multi-browser, profiling,
				// AutoCalibrateBrowsers and WebKitExecutionDelay keep their field initializers.
				if(sectionHandler != null)
				{
					this._defaultBrowser				= sectionHandler.DefaultBrowser;
					this._webAppPhysicalPath			= sectionHandler.WebAppPhysicalPath;
					this._enableScriptLogging			= sectionHandler.EnableScriptLogging;
					this._enableUILessRequestViewing	= sectionHandler.EnableUILessRequestViewing;
					this._localWebServer				= sectionHandler.LocalWebServer;
					this._baseUrl						= sectionHandler.BaseUrl;
					this._aspNetDevServerPort			= sectionHandler.AspNetDevServerPort;
					this._killBrowserProcessOnClose		= sectionHandler.KillBrowserProcessOnClose;
					this.killBrowsersBeforeStart		= sectionHandler.KillBrowsersBeforeStart;
					this._recycleBrowser				= sectionHandler.RecycleBrowser;
					this._useHttpProxy					= sectionHandler.UseHttpProxy;
					this._enableSilverlight				= sectionHandler.EnableSilverlight;
					this._verboseHttpProxy				= sectionHandler.VerboseHttpProxy;
					this._silverlightConnectTimeout		= sectionHandler.SilverlightConnectTimeout;
					this._silverlightApplicationPath	= sectionHandler.SilverlightApplicationPath;
					this._webComponents					= sectionHandler.WebComponents;
					this._useBrowserExtension			= sectionHandler.UseBrowserExtension;
				}
				else
				{
					throw new ArgumentNullException("sectionHandler", "Section handler passed in is null.");
				}
			}

			/// <summary>
			/// Checks run in order and the first failure throws: a NotSet browser, then UILess
			/// viewing with FireFox or InternetExplorer, then the ASP.NET path checks. On success
			/// with an ASP.NET server it also stores the located executable path; other server
			/// types leave AspNetDevServerPhysicalPath untouched.
			/// </summary>
			public void Validate()
			{
				if(_defaultBrowser == BrowserType.NotSet)
				{
					throw new ArgumentException("DefaultBrowser is NotSet.");
				}
				if(_defaultBrowser == BrowserType.FireFox || _defaultBrowser == BrowserType.InternetExplorer)
				{
					if(_enableUILessRequestViewing)
					{
						throw new ArgumentException(string.Format("Can't use EnabeUILessRequestViewing with a browser that supports UI. Browser: '{0}'", _defaultBrowser.ToString()));
					}
				}

				// ASP.NET check
				if(_localWebServer == LocalWebServerType.AspNetDevelopmentServer || _localWebServer == LocalWebServerType.AspNetDevelopmentServer40)
				{
					if(string.IsNullOrEmpty(_webAppPhysicalPath))
					{
                        throw new ArgumentNullException("You are using AspNetDevelopmentServer or AspNetInProcHostServer but the WebAppPhysicalPath is not set. Please make sure the path is set to a valid location on your machine.");
					}

					// Directory.Exists returns false for a missing folder, an inaccessible one, or
					// a path that names a file. Each of these ends in DirectoryNotFoundException
					// here.
					if( !Directory.Exists( _webAppPhysicalPath ))
					{
						throw new DirectoryNotFoundException( string.Format( "The webAppPhysical Path '{0}' is not found." , _webAppPhysicalPath ));
					}

					// Check that we have correct ASP.NET Dev Server EXE 
					_aspNetDevServerPhysicalPath = this.LocateAspNetWebServerExe(_localWebServer);
				}
			}

			/// <summary>
			/// Leading '\' and '/' characters are stripped, so "\Projects\Site" is kept as
			/// "Projects\Site" and Path.Combine later treats it as relative. A null argument throws
			/// NullReferenceException. Call this before assigning WebAppPhysicalPath for '~' paths
			/// to resolve.
			/// </summary>
			public void SetWebAppPhysicalBase(string physicalBase)
			{
				this._baseWebAppBase = physicalBase.TrimStart( '\\', '/');
			}
			/// <summary>
			/// Writes the seventeen values that the section-handler constructor reads. A null
			/// handler throws NullReferenceException on the first assignment.
			/// </summary>
			public void PersistToConfigSection(WebSettingsConfigSectionHandler sectionHandler)
			{
				sectionHandler.DefaultBrowser				= this._defaultBrowser;
				sectionHandler.WebAppPhysicalPath			= this._webAppPhysicalPath;
				sectionHandler.EnableScriptLogging			= this._enableScriptLogging;
				sectionHandler.EnableUILessRequestViewing	= this._enableUILessRequestViewing;
				sectionHandler.LocalWebServer				= this._localWebServer;
				sectionHandler.BaseUrl						= this._baseUrl;
				sectionHandler.AspNetDevServerPort			= this._aspNetDevServerPort;
				sectionHandler.KillBrowserProcessOnClose	= this._killBrowserProcessOnClose;
				sectionHandler.KillBrowsersBeforeStart		= this.killBrowsersBeforeStart;
				sectionHandler.RecycleBrowser				= this._recycleBrowser;
				sectionHandler.UseHttpProxy					= this._useHttpProxy;
				sectionHandler.EnableSilverlight			= this._enableSilverlight;
				sectionHandler.VerboseHttpProxy				= this._verboseHttpProxy;
				sectionHandler.SilverlightConnectTimeout	= this._silverlightConnectTimeout;
				sectionHandler.SilverlightApplicationPath   = this._silverlightApplicationPath;
				sectionHandler.WebComponents                = this._webComponents;
				sectionHandler.UseBrowserExtension = this._useBrowserExtension;
			}

			/// <summary>
			///  Resets the settings object to its default values.
			/// </summary>
			internal void Reset()
			{
				// Restores only the config-section values, except SilverlightApplicationPath.
				// Multi-browser and profiling state, AutoCalibrateBrowsers, WebKitExecutionDelay,
				// the base path, the cached Uri and AspNetDevServerPhysicalPath keep their current
				// values.
				this._defaultBrowser				= BrowserType.InternetExplorer;
				this._webAppPhysicalPath			= string.Empty;
				this._enableScriptLogging			= false;
				this._enableUILessRequestViewing	= false;
				this._localWebServer				= LocalWebServerType.None;
				this._baseUrl						= string.Empty;
				this._aspNetDevServerPort			= -1;
				this._killBrowserProcessOnClose		= false;
				this.killBrowsersBeforeStart		= true;
				this._recycleBrowser				= false;
				this._useHttpProxy					= false;
				this._enableSilverlight				= false;
				this._verboseHttpProxy				= false;
				this._silverlightConnectTimeout		= 1000 * 60;
				this._webComponents					= true;
				this._useBrowserExtension			= false;
			}

			internal void ResolveRelativeProjectPath(string path)
			{
				// Only a leading '~' triggers resolution. With base "Projects\Site", the value
				// "~/App" becomes Path.Combine("Projects\Site", "App"), and GetFullPath makes that
				// absolute under the process's current directory. A null path throws
				// NullReferenceException here, and any other value is stored unchanged.
				if (path.StartsWith("~"))
				{
					// Separators after '~' are trimmed so Path.Combine does not treat "\App" as
					// rooted and drop the base.
					var physicalPath = Path.Combine(_baseWebAppBase, path.Substring(1).TrimStart('\\', '/'));
					_webAppPhysicalPath = Path.GetFullPath(physicalPath);
					return;
				}

				_webAppPhysicalPath = path;
			}

			/// <summary>
			///  Locates the directory for the embedded visual studio asp.net development server.
			/// </summary>
			/// <returns>The path to the asp.net development server.</returns>
			internal string LocateAspNetWebServerExe(LocalWebServerType serverVersion)
			{
				// Only entries whose executable name matches the requested server version are
				// considered; the first such entry is used.
				try
				{
					string webDevServerExe = string.Empty;
					foreach( String key in RegistryConstants.Assemblies )
					{
						if( key.IndexOf("WebDev.WebServer", StringComparison.OrdinalIgnoreCase) != -1 && IsTargetAspNetServer(key, serverVersion))
						{
							// Registry entries use '|' where the file path has '\'. For example,
							// "C:|Tools|WebDev.WebServer.exe" becomes
							// "C:\Tools\WebDev.WebServer.exe". The first entry for the requested
							// server version wins. If none matches, an empty
							// string is returned, not an exception.
							webDevServerExe = key.Replace('|', '\\');
							break;
						}
					}

					return webDevServerExe;
				}
				catch(Exception e)
				{
					// Any exception raised while enumerating or matching is wrapped in
					// ApplicationException, with the original kept as the inner exception.
					throw new ApplicationException("Unable to find the ASP.NET Dev Server on this machine.  Please make sure the Visual Web Developer is installed correctly on this machine.", e);
				}
			}

			internal Uri BaseUri
			{
				get
				{
					if(!string.IsNullOrEmpty(this._baseUrl))
					{
						try
						{
							if( !this._baseUrl.StartsWith("http://", StringComparison.Ordinal) &&
								!this._baseUrl.StartsWith("https://", StringComparison.Ordinal) )
							{
								this._baseUrl = "http://" + this._baseUrl;
							}
							this._baseUri = new Uri(this._baseUrl);
						}
						catch(UriFormatException e)
						{
							// UriFormatException is rethrown as ArgumentException naming the
							// BaseUrl, which by then already carries any added prefix.
							throw new ArgumentException(string.Format("BaseUrl '{0}' is not in correct format.", this._baseUrl), e);
						}
					}
					return this._baseUri;
				}
			}

			#region IXmlPersistable Members

			[Browsable(false)]
			public string RootName
			{
				get { return "Settings.Web"; }
			}

			[Browsable(false)]
			public Version CurrentVersion
			{
				get { return new Version(VersionConstants.DesignerVersion); }
			}

			public void SaveTo(XmlStoreNode store)
			{
				throw new SerializationException("This class should be serialized via DCS or JSON.net");
			}

			/// <summary>
			/// Reads every flat key directly into fields, bypassing the WebAppPhysicalPath setter,
			/// so a '~' path is not resolved here. When Settings.LoadFrom falls back to this
			/// method, the keys come from the parent's store node.
			/// </summary>
			public void LoadFrom(XmlStoreNode store)
			{
				this._defaultBrowser			  = store.GetValue<BrowserType>(Settings.XmlDataKeys.DefaultBrowser);
				this._webAppPhysicalPath		  = store.GetValue<string>(Settings.XmlDataKeys.WebAppPhysicalPath);
				this._enableScriptLogging		  = store.GetValue<bool>(Settings.XmlDataKeys.EnableScriptLogging);
				this._enableUILessRequestViewing  = store.GetValue<bool>(Settings.XmlDataKeys.EnableUILessRequestViewing);
				this._localWebServer			  = store.GetValue<LocalWebServerType>(Settings.XmlDataKeys.LocalWebServer);
				this._baseUrl					  = store.GetValue<string>(Settings.XmlDataKeys.BaseUrl);
				this._aspNetDevServerPort		  = store.GetValue<int>(Settings.XmlDataKeys.AspNetDevServerPort);
				this._killBrowserProcessOnClose   = store.GetValue<bool>(Settings.XmlDataKeys.KillBrowserProcessOnClose);
				this.killBrowsersBeforeStart	  = store.GetValue<bool>(Settings.XmlDataKeys.KillBrowsersBeforeStart);
				this._recycleBrowser			  = store.GetValue<bool>(Settings.XmlDataKeys.RecycleBrowser);
				this._useHttpProxy				  = store.GetValue<bool>(Settings.XmlDataKeys.UseHttpProxy);
				this._enableSilverlight			  = store.GetValue<bool>(Settings.XmlDataKeys.EnableSilverlight);
				this._verboseHttpProxy			  = store.GetValue<bool>(Settings.XmlDataKeys.VerboseHttpProxy);
				this._silverlightConnectTimeout	  = store.GetValue<int>(Settings.XmlDataKeys.SilverlightConnectTimeout);
				this._silverlightApplicationPath  = store.GetValue<string>(Settings.XmlDataKeys.SilverlightApplicationPath);
				this._webComponents				  = store.GetValue<bool>(Settings.XmlDataKeys.WebComponents);
                this._useMultiBrowserExecution    = store.GetValue<bool>(Settings.XmlDataKeys.UseMultiBrowsers);
				// The clear acts on the list currently held, which a clone made by the copy
				// constructor shares. The field is then replaced by the stored list whatever the
				// flag says.
				if(!this._useMultiBrowserExecution && this._executingBrowsers != null)
				{
					this._executingBrowsers.Clear();
                }               

				this._executingBrowsers           = store.GetValue<List<BrowserExecutionType>>(Settings.XmlDataKeys.MultiBrowsersExecution);
				this._isProfilingExecution        = store.GetValue<bool>(Settings.XmlDataKeys.IsProfilingExecution);
				// Replaces the dictionary made at construction with the stored one. The
				// ProfilerConfigurations getter then returns the replacement.
				this._profilerConfigurations      = store.GetValue<Dictionary<string, byte[]>>(Settings.XmlDataKeys.ProfilerConfigurations);
			}

			[Browsable(false)]
			public XmlBlob XmlBlob
			{
				get { return _blob; }
				set { _blob = value; }
			}
			#endregion


		}


		#region Members

		/// <summary>
		/// Executable-name suffixes that IsTargetAspNetServer matches without regard to letter
		/// case. The first two are accepted for AspNetDevelopmentServer and the last for
		/// AspNetDevelopmentServer40.
		/// </summary>
		private const string ASPNETDEVSERVER90 = "WebDev.WebServer.Exe";
		private const string ASPNETDEVSERVER10_20 = "WebDev.WebServer20.exe";
		private const string ASPNETDEVSERVER10_40 = "WebDev.WebServer40.exe";
		/// <summary>
		/// Process-wide and shared by all instances. Only SetSettings assigns it, so the most
		/// recent Validate or SetSettings call decides what Current returns.
		/// </summary>
		private static Settings _current = null;
		private int _clientReadyTimeout = 60000; // 1 Minutes
		private int _executeCommandTimeout = 20000; // 20 Seconds
		private string _logLocation = @"C:\WebAiiLog\";
		private WebSettings _webSettings;
		private WpfSettings _wpfSettings;
		private DesktopSettings _desktopSettings;
		private bool _queryEventLogErrorsOnExit = false;
		private int _executionDelay = 0;
		/// <summary>
		/// LoadFrom reads this from the AutoRerun key. Neither the config-section constructor nor
		/// PersistToConfigSection carries it.
		/// </summary>
		private bool rerunFailedTests = false;
		private bool _annotateExecution = false;
		private float _simulateMouseMoveSpeed = 0.3f;
		private bool executeInDevelopmentTests = false;
		/// <summary>
		/// Has no initializer. Reset gives it 500, so a constructor path that skips Reset leaves it
		/// at 0 until it is set.
		/// </summary>
		private int _waitCheckInterval;
		private AnnotationMode _annotationMode;
		private bool _logAnnotations = false;
		private bool _createLogFile = true;
		/// <summary>
		/// Static cache filled by Is64BitOS. Unknown also means "not yet computed", so a machine
		/// that reports Unknown is queried again on each read.
		/// </summary>
		private static Platform _processorArchitecture = Platform.Unknown;
		private bool _useXMultiMgr = true;
		private UnexpectedDialogAction _unexpectedDialogAction;
		private int _elementWaitTimeout = 15000;
		/// <summary>
		/// Image-search values are carried only by the copy constructor; neither config sections
		/// nor LoadFrom touch them. Reset restores EnableImageSearch and ScrollOnImageSearch but
		/// not SearchByImageFirst or the timeout and delay.
		/// </summary>
		private bool _searchByImageFirst = false;
		private bool _enableImageSearch = true;
		private int _elementImageSearchTimeout = 15000;
		private int _elementImageSearchDelay = 100;
		private bool _scrollOnImageSearch = true;
		private bool _disableDialogMonitoring = false;
		/// <summary>
		/// 0 turns the runner response timeout off. The property setter raises any other value
		/// below 20000 to 20000.
		/// </summary>
		private double _runnerResponseTimeout = 0;
		private RecordingMode _recordingMode;
		private RecordingCodec _recordingCodec;
		private int _recordingScale = 100;
		private int _recordingFPS = 5;
		private string _recordingOutputLocation = "";
		private int _recordingSizeLimit = 0;
		private TelerikComponentsVersion _telerikComponentsVersion;

		[NonSerialized]
		private XmlBlob _blob = null;

		/// <summary>
		/// Filled once by the static constructor with the name and type of each public instance
		/// property of Settings marked [Obsolete]. The field is readonly, so the reference is
		/// fixed, but callers can still change the dictionary's contents.
		/// </summary>
		public static readonly Dictionary<string, Type> ObsoleteProperties;

		#endregion

		static Settings()
		{
			// Stores a collection of all the obsolete propeties and their data types
			ObsoleteProperties = new Dictionary<string, Type>();

			// Populate obsolete properties collections
			PropertyInfo[] properties = typeof(Settings).GetProperties(BindingFlags.Instance | BindingFlags.Public);
			// GetCustomAttributes with inherit false sees only attributes declared on the property
			// itself, not on overridden base members.
			foreach( PropertyInfo info in properties)
			{
				if(info.GetCustomAttributes(typeof(ObsoleteAttribute), false).Length > 0)
				{
					ObsoleteProperties.Add(info.Name, info.PropertyType);
				}
			}
		}


		/// <summary>
		/// Chains to the four-argument constructor with new sub-settings and then runs Reset. It is
		/// the only constructor path that sets WaitCheckInterval to 500 and AnnotationMode to All.
		/// </summary>
		public Settings(): this(new WebSettings(), new WpfSettings())
		{
			Reset();
		}



		public Settings(WebSettings webSettings): this(webSettings, new WpfSettings())
		{

		}



		/// <summary>
		/// Fills in new default ResponsiveWeb and Desktop groups. The Web and Wpf objects passed in
		/// are stored by reference, not copied.
		/// </summary>
		public Settings(WebSettings webSettings, WpfSettings wpfSettings): this(webSettings, wpfSettings, new ResponsiveWebSettings(), new DesktopSettings())
		{

		}



		public Settings(WebSettings webSettings, WpfSettings wpfSettings, ResponsiveWebSettings responsiveWebSettings): this(webSettings, wpfSettings, responsiveWebSettings, new DesktopSettings())
		{

		}

		/// <summary>
		/// Stores the four references as given, with no null checks and no Reset. Global fields
		/// keep their initializers, so WaitCheckInterval is 0 and the enum fields hold their
		/// default values.
		/// </summary>
		public Settings(WebSettings webSettings, WpfSettings wpfSettings, ResponsiveWebSettings responsiveWebSettings, DesktopSettings desktopSettings)
		{
			// Web settings
			this._webSettings			= webSettings;

			// Wpf settings
			this._wpfSettings			= wpfSettings;

			// ResponsiveWeb settings
			this._responsiveWebSettings = responsiveWebSettings;

			// Desktop settings
			this._desktopSettings		= desktopSettings;
		}

		/// <summary>
		/// Creates a clone copy of the source settings.
		/// </summary>
		/// <param name="settingsToClone">The source settings to clone.</param>
		public Settings(Settings settingsToClone)
		{
			// Each nested group is rebuilt through its own copy constructor, so editing a
			// sub-setting on the clone leaves the source alone. The exceptions are the browser
			// list and the profiler byte arrays inside WebSettings. A null group in the source
			// throws NullReferenceException.
			this._wpfSettings						= new WpfSettings(settingsToClone._wpfSettings);
			this._webSettings						= new WebSettings(settingsToClone._webSettings);
			this._responsiveWebSettings				= new ResponsiveWebSettings(settingsToClone._responsiveWebSettings);
			this._desktopSettings					= new DesktopSettings(settingsToClone._desktopSettings);
			this._clientReadyTimeout				= settingsToClone._clientReadyTimeout;
			this._executeCommandTimeout				= settingsToClone._executeCommandTimeout;
			this._logLocation						= settingsToClone.LogLocation;
			this._queryEventLogErrorsOnExit			= settingsToClone.QueryEventLogErrorsOnExit;
			this._executionDelay					= settingsToClone.ExecutionDelay;
			this.rerunFailedTests					= settingsToClone.RerunFailedTests;
			this._annotateExecution					= settingsToClone.AnnotateExecution;
			this._simulateMouseMoveSpeed			= settingsToClone.SimulatedMouseMoveSpeed;
			this.executeInDevelopmentTests			= settingsToClone.ExecuteInDevelopmentTests;
			this._waitCheckInterval					= settingsToClone.WaitCheckInterval;
			this._annotationMode					= settingsToClone.AnnotationMode;
			this._logAnnotations					= settingsToClone.LogAnnotations;
			this._createLogFile						= settingsToClone.CreateLogFile;
			this._useXMultiMgr						= settingsToClone.XMultiMgr;
			this._unexpectedDialogAction            = settingsToClone.UnexpectedDialogAction;
			this._elementWaitTimeout				= settingsToClone.ElementWaitTimeout;
			this._searchByImageFirst				= settingsToClone.SearchByImageFirst;
			this._disableDialogMonitoring			= settingsToClone.DisableDialogMonitoring;
			// Copied straight into the field, so the setter's 20000 floor is not applied again.
			// The source value either passed that setter or came in through LoadFrom.
			this._runnerResponseTimeout             = settingsToClone.RunnerResponseTimeout;
			this._enableImageSearch					= settingsToClone.EnableImageSearch;
			this._elementImageSearchTimeout			= settingsToClone.ElementImageSearchTimeout;
			this._elementImageSearchDelay			= settingsToClone.ElementImageSearchDelay;
			this._scrollOnImageSearch				= settingsToClone.ScrollOnImageSearch;
			this._recordingMode						= settingsToClone.RecordingMode;
			this._recordingCodec					= settingsToClone.RecordingCodec;
			this._recordingScale					= settingsToClone.RecordingScale;
			this._recordingFPS						= settingsToClone.RecordingFPS;
			this._recordingSizeLimit				= settingsToClone.RecordingSizeLimit;
			this._recordingOutputLocation			= settingsToClone.RecordingOutputLocation;
			this._telerikComponentsVersion          = settingsToClone.TelerikComponentsVersion;
			// CDATA
			XmlBlob = settingsToClone.XmlBlob;
		}


		/// <summary>
		/// Creates a new Manager settings.
		/// </summary>
		/// <param name="sectionHandler">The section handler settings to use to build the new settings object.</param>
		public Settings(SettingsConfigSectionHandler sectionHandler)
		{
			// Sub-settings are fresh defaults, not read from this handler; the nested section
			// handlers feed them through their own constructors. RerunFailedTests, the
			// image-search values and RunnerResponseTimeout keep their field initializers.
			if(sectionHandler != null)
			{
				// Global settings
				this._clientReadyTimeout				= sectionHandler.ClientReadyTimeout;
				this._executeCommandTimeout				= sectionHandler.ExecutionTimeout;
				this._logLocation						= sectionHandler.LogLocation;
				this._executionDelay					= sectionHandler.ExecutionDelay;
				this._annotateExecution					= sectionHandler.AnnotateExecution;
				this._simulateMouseMoveSpeed			= sectionHandler.SimulatedMouseMoveSpeed;
				this._waitCheckInterval					= sectionHandler.WaitCheckInterval;
				this._queryEventLogErrorsOnExit			= sectionHandler.QueryEventLogErrorsOnExit;
				this._annotationMode					= sectionHandler.AnnotationMode;
				this._logAnnotations					= sectionHandler.LogAnnotations;
				this._createLogFile						= sectionHandler.CreateLogFile;
				this._useXMultiMgr						= sectionHandler.XMultiMgr;
				this._elementWaitTimeout				= sectionHandler.ElementWaitTimeout;
				this._unexpectedDialogAction            = sectionHandler.UnexpectedDialogAction;
                this._disableDialogMonitoring           = sectionHandler.DisableDialogMonitoring;

				// Web settings
				this._webSettings						= new WebSettings();

				// Wpf settings
				this._wpfSettings						= new WpfSettings();

				// ResponsiveWeb settings
				this._responsiveWebSettings				= new ResponsiveWebSettings();

				// Desktop settings
				this._desktopSettings					= new DesktopSettings();

				this._recordingMode = sectionHandler.RecordingMode;
				this._recordingCodec = sectionHandler.RecordingCodec;
				this._recordingScale = sectionHandler.RecordingScale;
				this._recordingFPS = sectionHandler.RecordingFPS;
				this._recordingSizeLimit = sectionHandler.RecordingSizeLimit;
				this._recordingOutputLocation = sectionHandler.RecordingOutputLocation;
				this._telerikComponentsVersion = sectionHandler.TelerikComponentsVersion;
			}
			else
			{
				throw new ArgumentNullException("sectionHandler", "Section handler passed in is null.");
			}
		}

		/// <summary>
		/// Persist the current settings to the <see cref="SettingsConfigSectionHandler"/> parameter.
		/// </summary>
		/// <param name="sectionHandler">The section handler to store the settings into it.</param>
		public void PersistToConfigSection(SettingsConfigSectionHandler sectionHandler)
		{
			// Global settings
			sectionHandler.ClientReadyTimeout				= this._clientReadyTimeout;
			// Nested groups are not written here; WebSettings has its own PersistToConfigSection.
			// ElementWaitTimeout, RerunFailedTests, the image-search values and
			// RunnerResponseTimeout are not written either, and a null handler throws
			// NullReferenceException.
			sectionHandler.ExecutionTimeout					= this._executeCommandTimeout;
			sectionHandler.LogLocation						= this._logLocation;
			sectionHandler.QueryEventLogErrorsOnExit		= this._queryEventLogErrorsOnExit;
			sectionHandler.ExecutionDelay					= this._executionDelay;
			sectionHandler.AnnotateExecution				= this._annotateExecution;
			sectionHandler.SimulatedMouseMoveSpeed			= this._simulateMouseMoveSpeed;
			sectionHandler.WaitCheckInterval				= this._waitCheckInterval;
			sectionHandler.AnnotationMode					= this._annotationMode;
			sectionHandler.LogAnnotations					= this._logAnnotations;
			sectionHandler.CreateLogFile					= this._createLogFile;
			sectionHandler.XMultiMgr						= this._useXMultiMgr;
			sectionHandler.UnexpectedDialogAction			= this._unexpectedDialogAction;
			sectionHandler.DisableDialogMonitoring			= this._disableDialogMonitoring;
			sectionHandler.RecordingMode					= this._recordingMode;
			sectionHandler.RecordingCodec					= this._recordingCodec;
			sectionHandler.RecordingScale					= this._recordingScale;
			sectionHandler.RecordingFPS						= this._recordingFPS;
			sectionHandler.RecordingSizeLimit				= this._recordingSizeLimit;
			sectionHandler.RecordingOutputLocation			= this._recordingOutputLocation;
            sectionHandler.TelerikComponentsVersion         = this._telerikComponentsVersion;

		}



		/// <summary>
		/// Validate settings.
		/// </summary>
		public void Validate()
		{
			// Web
			_webSettings.Validate();

			// Set current
			SetSettings(this);
		}



		/// <summary>
		/// Reset the current settings object.
		/// </summary>
		public void Reset()
		{
			// Web settings
			_webSettings.Reset();

			// Wpf settings
			_wpfSettings.Reset();

			// ResponsiveWeb settings
			_responsiveWebSettings.Reset();

			// Desktop settings
			_desktopSettings.Reset();

			// Global settings
			_clientReadyTimeout = 60000; // 1 Minutes
			// Global values mirror the field initializers, plus WaitCheckInterval 500 and
			// AnnotationMode All, which have no initializer. ElementWaitTimeout,
			// SearchByImageFirst, the image-search timeout and delay, UnexpectedDialogAction and
			// DisableDialogMonitoring are not reset and keep their current values.
			_executeCommandTimeout = 20000; // 20 Seconds
			_logLocation = @"C:\WebAiiLog\";
			_queryEventLogErrorsOnExit = false;
			_executionDelay = 0;
			rerunFailedTests = false;
			_annotateExecution = false;
			_simulateMouseMoveSpeed = 0.3f;
			executeInDevelopmentTests = false;
			_waitCheckInterval = 500;
			_annotationMode = AnnotationMode.All;
			_logAnnotations = false;
			_createLogFile = true;
			_useXMultiMgr = true;
			_runnerResponseTimeout = 0;
			_enableImageSearch = true;
			_scrollOnImageSearch = true;

			_recordingMode = RecordingMode.Off;
			_recordingCodec = RecordingCodec.MJPEG;
			_recordingScale = 100;
			_recordingFPS = 5;
			_recordingSizeLimit= 0;
			_recordingOutputLocation = "";
			_telerikComponentsVersion = TelerikComponentsVersion.Latest;
		}

		/// <summary>
		/// Clone the current settings.
		/// </summary>
		/// <returns></returns>
		public Settings Clone()
		{
			// Delegates to the copy constructor, so the same sharing rules apply. The nested
			// groups are new objects, except for the Web browser list and the profiler byte
			// arrays.
			return new Settings(this);
		}
		/// <summary>
		/// Gets the current runtime settings.
		/// </summary>
		public static Settings Current
		{
			get
			{
				// Throws until SetSettings, usually reached through Validate, has stored an
				// instance. The live object itself is returned, so changes made through Current
				// are seen by every reader.
				if(_current == null)
				{
					// If for some reason this is null then throw an exception!
					throw new NullReferenceException("The Settings.Current object has not been set. It is Null.");
				}
				return _current;
			}
		}

		#region Web
		/// <summary>
		/// Global runtime Web Settings.
		/// </summary>
		[XmlElement]
		[ReadOnly(true)]
		[Browsable(false)]
		[DataMember]
		public WebSettings Web
		{
			// The setter swaps the whole group without copying it or checking for null. Reset and
			// Validate dereference it afterwards.
			get { return this._webSettings; }
			set { _webSettings = value; }
		}
		#endregion

		#region Wpf
		/// <summary>
		/// Global runtime Wpf Settings.
		/// </summary>
		[XmlElement]
		[ReadOnly(true)]
		[Browsable(false)]
		[DataMember]
		public WpfSettings Wpf
		{
			get { return _wpfSettings; }
			set { _wpfSettings = value; }
		}
		#endregion


		#region Desktop
		/// <summary>
		/// Global runtime Desktop Settings.
		/// </summary>
		[XmlElement]
		[ReadOnly(true)]
		[Browsable(false)]
		[DataMember]
		public DesktopSettings Desktop
		{
			get { return _desktopSettings; }
			set { _desktopSettings = value; }
		}
		#endregion

		/// <summary>
		///  Indicates whether the test is in live interactive mode when executing locally on the server.
		/// </summary>
		[Browsable(false)]
		public bool IsUserInteractiveMode
		{
			// Reports Environment.UserInteractive for the current process rather than a stored
			// value, so it is false, for example, in a Windows service. It has no setter, and no
			// code in this class stores it.
			get { return Environment.UserInteractive; }
		}

		/// <summary>
		/// Whether or not OS is x64.
		/// </summary>
		public static bool Is64BitOS
		{
			get
			{
				// Queries the OS only on the first read that finds the cache Unknown. Later reads
				// reuse the stored architecture.
				if(_processorArchitecture == Platform.Unknown)
				{
					_processorArchitecture = GetPlatform();
				}
				// Only X64 counts as 64-bit. Itanium and any other architecture map to Unknown in
				// GetPlatform, so they return false.
				return _processorArchitecture == Platform.X64;
			}
		}

		/// <summary>
		/// Whether or not to create a log file on disk.
		/// </summary>
		[XmlElement]
		[Description("Whether or not to create a log file on disk.")]
		[Category("Log")]
		[DataMember]
		public bool CreateLogFile
		{
			get { return _createLogFile; }
			set { _createLogFile = value; }
		}

		/// <summary>
		/// The location where to perform all the logging.
		/// </summary>
		[XmlElement]
		[Description("The location where to perform all the logging.")]
		[Category("Log")]
		[DataMember]
		public string LogLocation
		{
			get { return _logLocation; }
			set { _logLocation = value; }
		}

		/// <summary>
		/// Query the event log on exit.
		/// </summary>
		[XmlElement]
		[Description("Whether or not to query the event log on manager exit for any error logged from automation clients. Any errors will be logged to the test log.")]
		[Category("Log")]
		[Browsable(false)]
		[DataMember]
		public bool QueryEventLogErrorsOnExit
		{
			get { return _queryEventLogErrorsOnExit; }
			set { _queryEventLogErrorsOnExit = value; }
		}

		[XmlElement]
		[Description("Whether or not to log annotations to the log file. ")]
		[Category("Log")]
		[DataMember]
		public bool LogAnnotations
		{
			get { return _logAnnotations; }
			set { _logAnnotations = value; }
		}

		[XmlElement]
		[Description("The simulated mouse move speed for Desktop.Mouse.Move()/DragDrop() operations in pixels/msec. Typically between 0.1f - .5f.")]
		[Category("Desktop")]
		[DataMember]
		public float SimulatedMouseMoveSpeed
		{
			// No range check. LoadFrom parses this value from text using the current culture,
			// after normalizing the decimal separator.
			get { return _simulateMouseMoveSpeed; }
			set { _simulateMouseMoveSpeed = value; }
		}

		[XmlElement]
		[Description("Execute tests that are marked as In Development if it is set to true.")]
		[Category("Desktop")]
		[DataMember]
		public bool ExecuteInDevelopmentTests
		{
			get { return executeInDevelopmentTests; }
			set { executeInDevelopmentTests = value; }
		}

		[XmlElement]
		[Description("The wait interval (in msec.) to use between checks for all the WaitForxx methods")]
		[Category("Execution")]
		[DataMember]
		public int WaitCheckInterval
		{
			get { return _waitCheckInterval; }
			set { _waitCheckInterval = value; }
		}

		[XmlElement]
		[Description("The global wait on elements timeout used during execution. Default value is 15 seconds.")]
		[Category("Execution")]
		[DataMember]
		public int ElementWaitTimeout
		{
			get { return _elementWaitTimeout; }
			set { _elementWaitTimeout = value; }
		}

		[XmlElement]
		[Description("The global search by image first.")]
		[Category("Execution")]
		[DataMember]
		public bool SearchByImageFirst
		{
			get { return _searchByImageFirst; }
			set { _searchByImageFirst = value; }
		}

		[XmlElement]
		[Description("The timeout (in msec.) to wait for a command request to execute.")]
		[Category("Execution")]
		[DataMember]
		public int ExecuteCommandTimeout
		{
			get { return _executeCommandTimeout; }
			set { _executeCommandTimeout = value; }
		}

		[XmlElement]
		[Description("The amount of execution delay (in msec.) to insert in between commands. This can help in observing test execution.")]
		[Category("Execution")]
		[DataMember]
		public int ExecutionDelay
		{
			get { return _executionDelay; }
			set { _executionDelay = value; }
		}

		[XmlElement]
		[Description("If enabled, at the end of the test list execution all failed tests will be rerun once.")]
		[DisplayName("Rerun Failed Tests")]
		[Category("Execution")]
		[DataMember]
		public bool RerunFailedTests
		{
			// Stored under the AutoRerun key by LoadFrom, while data contract serialization uses
			// the property name.
			get { return rerunFailedTests; }
			set { rerunFailedTests = value; }
		}


		[XmlElement]
		[Description("Specifies the action that the DialogMonitor should take when it encounters unexpected dialogs.")]
		[Category("Execution")]
		[DataMember]
		public UnexpectedDialogAction UnexpectedDialogAction
		{
			get { return _unexpectedDialogAction; }
			set { _unexpectedDialogAction = value; }
		}

		[XmlElement]
		[Description("Whether or not to highlight/annotate the target element that the current action is being executed against.")]
		[Category("Annotation")]
		[DataMember]
		public bool AnnotateExecution
		{
			get { return _annotateExecution; }
			set { _annotateExecution = value; }
		}

		[XmlElement]
		[Description("The annotation mode when annotation is enabled. NativeOnly = Annotate only native WebAii framework actions. CustomOnly = Annotate only the user custom annotation commands. All = Annotate both native and custom annotation commands.")]
		[Category("Annotation")]
		[DataMember]
		public AnnotationMode AnnotationMode
		{
			get { return _annotationMode; }
			set { _annotationMode = value; }
		}

		[XmlElement]
		[Description("The screen recording mode. Off = Screen recording is disabled. OnFail = Screen recordings are preserved only on failure. Always = All screen recordings are preserved.")]
		[Category("Screen Recording")]
		[DataMember]
		public RecordingMode RecordingMode
		{
			get { return _recordingMode; }
			set { _recordingMode = value; }
		}

		[XmlElement]
		[Description("The screen recording codec. MJPEG = Motion JPEG. X264 = x264vfw - H.264/MPEG-4 AVC codec. XVID = Xvid MPEG-4 Codec.")]
		[Category("Screen Recording")]
		[DataMember]
		public RecordingCodec RecordingCodec
		{
			get { return _recordingCodec; }
			set { _recordingCodec = value; }
		}

		[XmlElement]
		[Description("The screen recording scale. ")]
		[Category("Screen Recording")]
		[DataMember]
		public int RecordingScale
		{
			get { return _recordingScale; }
			set { _recordingScale = value; }
		}

		[XmlElement]
		[Description("The screen recording frames per seconds.")]
		[Category("Screen Recording")]
		[DataMember]
		public int RecordingFPS
		{
			get { return _recordingFPS; }
			set { _recordingFPS = value; }
		}

		[XmlElement]
		[Description("The screen recording output location.")]
		[Category("Screen Recording")]
		[DataMember]
		public string RecordingOutputLocation
		{
			get { return _recordingOutputLocation; }
			set { _recordingOutputLocation = value; }
		}


		[XmlElement]
		[Description("The screen recording file size limit in MB. Default is 0 (unlimited)")]
		[Category("Screen Recording")]
		[DataMember]
		public int RecordingSizeLimit
		{
			get { return _recordingSizeLimit; }
			set { _recordingSizeLimit = value; }
		}



		[XmlElement]
		[Description("Whether or not to use WebAii 1.1 style connections. When set multiple Manager objects can co-exist on the machine.")]
		[Category("Execution")]
		[DataMember]
		public bool XMultiMgr
		{
			get { return _useXMultiMgr; }
			set { _useXMultiMgr = value; }
		}

		[XmlElement]
		[Description("The timeout (in msec.) to wait for a client to be ready after initial launch and after executing a command.")]
		[Category("Execution")]
		[DataMember]
		public int ClientReadyTimeout
		{
			get { return _clientReadyTimeout; }
			set { _clientReadyTimeout = value; }
		}

		/// <summary>
		/// Gets/sets whether to disable handling of dialog windows. Disabling
		/// dialog handling can prevent some undesirable behavior triggered by
		/// bugs in the .NET UI Automation services.
		/// </summary>
		[XmlElement]
		[Category("Execution")]
		[Description("Whether to disable handling of dialog windows. Disabling dialog handling can prevent some undesirable behavior triggered by bugs in the .NET UI Automation services.")]
		[DefaultValue(false)]
		[DataMember]
		public bool DisableDialogMonitoring
		{
			get { return this._disableDialogMonitoring; }
			set { this._disableDialogMonitoring = value; }
		}

		[XmlElement]
		[Category("Execution")]
		[Description("For remote runs, how long to wait (in msec.) for a response from ArtOfTest.Runner, before we decide that the runner is unresponsive. A value of 0 turns off this timeout. The minimum value is 20000.")]
		[DataMember]
		public double RunnerResponseTimeout
		{
			get { return this._runnerResponseTimeout; }
			set
			{
				// Values below 20000 other than 0 are raised to 20000. For example, 5000 becomes
				// 20000, -1 also becomes 20000, and 0 stays 0, meaning off. Larger values are
				// stored as given. LoadFrom and the copy constructor write the field directly and
				// skip this rule.
				if (value < 20000 && value != 0)
				{
					this._runnerResponseTimeout = 20000;
				}
				else
				{
					this._runnerResponseTimeout = value;
				}
			}
		}


		[XmlElement]
		[Category("Execution")]
		[Description("Enable image search during execution")]
		[DataMember]
		public bool EnableImageSearch
		{
			get { return _enableImageSearch; }
			set { _enableImageSearch = value; }
		}

		[XmlElement]
		[Category("Execution")]
		[Description("Element image search timeout")]
		[DataMember]
		public int ElementImageSearchTimeout
		{
			get { return _elementImageSearchTimeout; }
			set { _elementImageSearchTimeout = value; }
		}

		[XmlElement]
		[Category("Execution")]
		[Description("Element image search delay")]
		[DataMember]
		public int ElementImageSearchDelay
		{
			get { return _elementImageSearchDelay; }
			set { _elementImageSearchDelay = value; }
		}

		[XmlElement]
		[Category("Execution")]
		[Description("Use scrolling when searching by image")]
		[DataMember]
		public bool ScrollOnImageSearch
		{
			get { return _scrollOnImageSearch; }
			set { _scrollOnImageSearch = value; }
		}

		[XmlElement]
		[Category("Translators")]
		[Description("The version of Telerik Components in the application under test")]
		[DataMember]
		public TelerikComponentsVersion TelerikComponentsVersion
		{
			get { return _telerikComponentsVersion; }
			set { _telerikComponentsVersion = value; }
		}
		/// <summary>
		/// conver fromBrowserExecutionType to BrowserType.
		/// </summary>
		/// <param name="browserType"></param>
		/// <returns></returns>
		internal static BrowserType GetBrowserType(BrowserExecutionType browserType)
		{
			// Converts the nine listed types. SilverlightOutOfBrowser, EmbeddedClient and any
			// other value give NotSet, whereas the Browser setter maps EmbeddedClient to WebKit
			// and SilverlightOutOfBrowser to its own type.
			switch(browserType)
			{
				case BrowserExecutionType.InternetExplorer: return BrowserType.InternetExplorer;
				case BrowserExecutionType.MicrosoftEdge: return BrowserType.MicrosoftEdge;
				case BrowserExecutionType.FireFox: return BrowserType.FireFox;
                case BrowserExecutionType.Safari: return BrowserType.Safari;
                case BrowserExecutionType.Chrome: return BrowserType.Chrome;
				case BrowserExecutionType.EdgeChromium: return BrowserType.EdgeChromium;
				case BrowserExecutionType.ChromeHeadless: return BrowserType.ChromeHeadless;
				case BrowserExecutionType.EdgeChromiumHeadless: return BrowserType.EdgeChromiumHeadless;
				case BrowserExecutionType.AspNetHost: return BrowserType.AspNetHost;
                default: return BrowserType.NotSet;
			}
		}
	
		private static bool IsTargetAspNetServer(String keyName, LocalWebServerType server)
		{
			// Check if the current string server matches the user requested server
			if (server == LocalWebServerType.AspNetDevelopmentServer)
			{
				// Suffix match on the whole entry. For AspNetDevelopmentServer,
				// "C:|Tools|WebDev.WebServer20.exe" matches but one ending in "WebServer40.exe"
				// does not. For AspNetDevelopmentServer40 only the 40 suffix matches. None and any
				// other server type always give false.
				return keyName.EndsWith(ASPNETDEVSERVER90, StringComparison.OrdinalIgnoreCase) ||
					   keyName.EndsWith(ASPNETDEVSERVER10_20, StringComparison.OrdinalIgnoreCase);
			}
			else if (server == LocalWebServerType.AspNetDevelopmentServer40)
			{
				return keyName.EndsWith(ASPNETDEVSERVER10_40, StringComparison.OrdinalIgnoreCase);
			}

			else
			{
				return false;
			}
		}
		
		internal static void SetSettings(Settings settings)
		{
			// Replaces the process-wide instance behind Current without copying it. Passing null
			// makes Current throw again.
			Settings._current = settings;
		}

		/// <summary>
		/// Gets the processor architecture of the operating system.
		/// </summary>
		internal static Platform GetPlatform()
		{
			// GetNativeSystemInfo reports the machine's native architecture even when this process
			// runs as 32-bit under WOW64, so a 32-bit process on a 64-bit OS still gets X64.
			Win32.SYSTEM_INFO systemInfo = new Win32.SYSTEM_INFO();
			Win32.GetNativeSystemInfo(ref systemInfo);

			// Only PROCESSOR_ARCHITECTURE_INTEL and PROCESSOR_ARCHITECTURE_AMD64 are mapped. IA64,
			// PROCESSOR_ARCHITECTURE_UNKNOWN and any other value give Platform.Unknown.
			switch(systemInfo.wProcessorArchitecture)
			{
				case Win32.PROCESSOR_ARCHITECTURE_INTEL: return Platform.X86;
				case Win32.PROCESSOR_ARCHITECTURE_AMD64: return Platform.X64;
				default: return Platform.Unknown;
			}
		}

		#region IXmlPersistable Members

		[Browsable(false)]
		public string RootName
		{
			get { return "Settings"; }
		}

		[Browsable(false)]
		public Version CurrentVersion
		{
			get { return new Version(VersionConstants.DesignerVersion); }
		}

		public void SaveTo(XmlStoreNode store)
		{
			throw new SerializationException("This class should be serialized via DCS or JSON.net");
		}

		public void LoadFrom(XmlStoreNode store)
		{
			// Global settings
			this._clientReadyTimeout				= store.GetValue<int>(XmlDataKeys.ClientReadyTimeout);
			this._executeCommandTimeout				= store.GetValue<int>(XmlDataKeys.ExecuteCommandTimeout);
			this._logLocation						= store.GetValue<string>(XmlDataKeys.LogLocation);
			this._queryEventLogErrorsOnExit			= store.GetValue<bool>(XmlDataKeys.QueryEventLogErrorsOnExit);
			this._executionDelay					= store.GetValue<int>(XmlDataKeys.ExecutionDelay);
			this.rerunFailedTests					= store.GetValue<bool>(XmlDataKeys.AutoRerun);
			this._annotateExecution					= store.GetValue<bool>(XmlDataKeys.AnnotateExecution);

			// Accept both '.' and ',' as decimal separator for the mouse move speed
			string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// With a culture whose separator is ',', stored "0.3" lacks ',' but contains '.', so
			// it becomes "0,3" before parsing. Stored "0,3" under a '.' culture becomes "0.3". A
			// value already using the current separator, or one with neither character such as
			// "1", is parsed as it is.
			string mouseMoveSpeed = store.GetValue<string>(XmlDataKeys.SimulateMouseMoveSpeed);
			if(!mouseMoveSpeed.Contains(decimalSeparator))
			{
				if(mouseMoveSpeed.Contains("."))
				{
					mouseMoveSpeed = mouseMoveSpeed.Replace(".", decimalSeparator);
				}
				else
				{
					mouseMoveSpeed = mouseMoveSpeed.Replace(",", decimalSeparator);
				}
			}
			// float.Parse uses the current culture and throws FormatException for text that still
			// does not parse, such as an empty string. A null stored value throws
			// NullReferenceException earlier, at the Contains check.
			this._simulateMouseMoveSpeed			= float.Parse(mouseMoveSpeed);

			this._waitCheckInterval					= store.GetValue<int>(XmlDataKeys.WaitCheckInterval);
			this._annotationMode					= store.GetValue<AnnotationMode>(XmlDataKeys.AnnotationMode);
			this._logAnnotations					= store.GetValue<bool>(XmlDataKeys.LogAnnotations);
			this._createLogFile						= store.GetValue<bool>(XmlDataKeys.CreateLogFile);
			this._useXMultiMgr						= store.GetValue<bool>(XmlDataKeys.UseXMultiMgr);
			this._unexpectedDialogAction			= store.GetValue<UnexpectedDialogAction>(XmlDataKeys.UnexpectedDialogAction);
			this._recordingMode						= store.GetValue<RecordingMode>(XmlDataKeys.RecordingMode);
			this._recordingCodec					= store.GetValue<RecordingCodec>(XmlDataKeys.RecordingCodec);
			this._recordingScale					= store.GetValue<int>(XmlDataKeys.RecordingScale);
			this._recordingFPS						= store.GetValue<int>(XmlDataKeys.RecordingFPS);
			this._recordingSizeLimit				= store.GetValue<int>(XmlDataKeys.RecordingSizeLimit);
			this._recordingOutputLocation			= store.GetValue<string>(XmlDataKeys.RecordingOutputLocation);
			this._telerikComponentsVersion			= store.GetValue<TelerikComponentsVersion>(XmlDataKeys.TelerikComponentsVersion);

			int elementWaitTimeout = store.GetValue<int>(XmlDataKeys.ElementWaitTimeout);
			// A stored 0 keeps the current ElementWaitTimeout, 15000 unless already changed,
			// rather than setting a zero wait.
			if(elementWaitTimeout != 0)
			{
				this._elementWaitTimeout = elementWaitTimeout;
			}

			// Web settings
			this._webSettings = store.GetValue<WebSettings>(XmlDataKeys.WebSettings);
			// A serialized WebSettings object takes priority. Only when the lookup yields null is
			// a new WebSettings filled from the flat keys of this same node.
			if(this._webSettings == null)
			{
				this._webSettings = new WebSettings();
				this._webSettings.LoadFrom(store);
			}

			// Wpf settings
			this._wpfSettings = store.GetValue<WpfSettings>(XmlDataKeys.WpfSettings);
			if(this._wpfSettings == null)
			{
				this._wpfSettings = new WpfSettings();
				this._wpfSettings.LoadFrom(store);
			}

			// ResponsiveWeb settings
			this._responsiveWebSettings = store.GetValue<ResponsiveWebSettings>(XmlDataKeys.ResponsiveWebSettings);
			// ResponsiveWeb has no flat-key fallback here. A missing object simply yields the 320
			// by 640 defaults.
			if(this._responsiveWebSettings == null)
			{
				this._responsiveWebSettings = new ResponsiveWebSettings();
			}

			// Desktop settings
			this._desktopSettings = store.GetValue<DesktopSettings>(XmlDataKeys.DesktopSettings);
			if(this._desktopSettings == null)
			{
				this._desktopSettings = new DesktopSettings();
				this._desktopSettings.LoadFrom(store);
			}

			this._disableDialogMonitoring			= store.GetValue<bool>(XmlDataKeys.DisableDialogMonitoring);
			// Read as an int and widened to double straight into the field, skipping the 20000
			// floor that the property setter applies.
			this._runnerResponseTimeout				= store.GetValue<int>(XmlDataKeys.RunnerResponseTimeout);
		}

		/// <summary>
		/// Custom user data persistor.
		/// </summary>
		[Browsable(false)]
		public XmlBlob XmlBlob
		{
			get { return _blob; }
			set { _blob = value; }
		}
		#endregion

		#region Nested Classes

		/// <summary>
		/// P/Invoke declarations for the native registry and system-information APIs. The registry
		/// calls return Win32 error codes, with zero meaning success.
		/// </summary>
		internal class Win32
		{
			/// <summary>
			/// Opens subKey under a predefined root from HKEYS with the access rights in sam. The
			/// handle returned in phkResult has to be released later with RegCloseKey.
			/// </summary>
			[DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
			internal static extern Int32 RegOpenKeyEx(HKEYS hKey, string subKey, UInt32 options, KeySecurityAccessMode sam,
				out UIntPtr phkResult);

			/// <summary>
			/// Fills lpName with the name of the subkey at index. Callers step index upward from 0
			/// until a non-zero result signals there are no more subkeys.
			/// </summary>
			[DllImport("advapi32.dll")]
			internal static extern Int32 RegEnumKey(UIntPtr hkey, UInt32 index, System.Text.StringBuilder lpName, ref UInt32 lpcbSize);


			/// <summary>
			/// Reads a value into pvData. pcbData gives the buffer size in bytes on input and the
			/// size written on return, and dwFlags such as RRF_RT_REG_SZ restrict which value types
			/// are accepted.
			/// </summary>
			[DllImport("advapi32.dll", SetLastError = true)]
			internal static extern Int64 RegGetValue(UIntPtr hkey, string lpSubKey, string lpValue, UInt32 dwFlags, UIntPtr pdwType, System.Text.StringBuilder pvData, ref UInt32 pcbData);

			[DllImport("advapi32.dll", SetLastError = true)]
			internal static extern Int32 RegCloseKey(UIntPtr hKey);

			/// <summary>
			/// Defines values that can be used for the hkey parameter in most Reg functions.
			/// </summary>
			internal enum HKEYS : uint
			{
				/// <summary>
				/// Predefined root-key handle values from the Windows API. They are passed where a
				/// key handle is expected, which is why the enum is based on uint.
				/// </summary>
				HKEY_CLASSES_ROOT = 0x80000000,
				HKEY_CURRENT_USER = 0x80000001,
				HKEY_LOCAL_MACHINE = 0x80000002,
				HKEY_USERS = 0x80000003,
				HKEY_PERFORMANCE_DATA = 0x80000004,
				HKEY_PERFORMANCE_TEXT = 0x80000050,
				HKEY_PERFORMANCE_NLSTEXT = 0x80000060,
				HKEY_CURRENT_CONFIG = 0x80000005,
				HKEY_DYN_DATA = 0x80000006
			}

			/// <summary>
			/// Defines values that can be used on for the dwFlags parameter in <see cref="Win32.RegGetValue"/> function
			/// </summary>
			internal const UInt32 RRF_RT_REG_SZ = 0x00000002;


			/// <summary>
			/// Deifne values that can be used for the sam parameters in the <see cref="Win32.RegOpenKeyEx"/> function.
			/// </summary>
			[Flags]
			internal enum KeySecurityAccessMode : int
			{
				/// <summary>
				/// Access rights combined with |. KEY_WOW64_64KEY and KEY_WOW64_32KEY select the
				/// 64-bit or 32-bit registry view, and KEY_WOW64_RES is the mask covering both.
				/// </summary>
				KEY_QUERY_VALUE = 0x0001,
				KEY_SET_VALUE = 0x0002,
				KEY_CREATE_SUB_KEY = 0x0004,
				KEY_ENUMERATE_SUB_KEYS = 0x0008,
				KEY_NOTIFY = 0x0010,
				KEY_CREATE_LINK = 0x0020,
				KEY_WOW64_32KEY = 0x0200,
				KEY_WOW64_64KEY = 0x0100,
				KEY_WOW64_RES = 0x0300
			}

			/* processor architecture constants*/
			internal const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;       // Intel x86
			internal const ushort PROCESSOR_ARCHITECTURE_IA64 = 6;        // Intel Itanium
			internal const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;       // AMD x64
			internal const ushort PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;  // Unknown



			/// <summary>
			/// Field order and sizes follow the native SYSTEM_INFO, because GetNativeSystemInfo
			/// fills it through a ref pointer. Reordering or resizing a field would shift every
			/// value after it. The pointer-sized fields keep the layout correct in both 32- and
			/// 64-bit processes.
			/// </summary>
			internal struct SYSTEM_INFO
			{
				public UInt16 wProcessorArchitecture;
				public UInt16 wReserved;
				public UInt32 dwPageSize;
				public IntPtr lpMinimumApplicationAddress;
				public IntPtr lpMaximumApplicationAddress;
				public UIntPtr dwActiveProcessorMask;
				public UInt32 dwNumberOfProcessors;
				public UInt32 dwProcessorType;
				public UInt32 dwAllocationGranularity;
				public UInt16 wProcessorLevel;
				public UInt16 wProcessorRevision;
			};


			/// <summary>
			/// Returns nothing. The result is read only from the struct passed by ref, which
			/// GetPlatform then inspects.
			/// </summary>
			[DllImport("kernel32.dll")]
			internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

		}

		/// <summary>
		/// Unknown also marks the static cache behind Is64BitOS as not yet computed.
		/// </summary>
		internal enum Platform
		{
			X86, X64, Unknown
		}


		#endregion
	}
}
