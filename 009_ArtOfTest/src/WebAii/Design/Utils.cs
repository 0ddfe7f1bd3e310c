/*
 * Static helpers for the designer, covering several areas: image encoding and scaling, help
 * lookup, URL and folder paths, discovery and creation of plugin types, assembly loading, and
 * checks on ports, email, services and browsers. Plugin discovery runs in two stages.
 * EnumPluginTypes gathers the assemblies already loaded plus any DLLs in a given folder,
 * GetInterfaceImplementerTypes filters them to concrete implementers, and InstantiatePlugins
 * builds one instance of each. InstantiatePluginType instead finds a single named type, loading
 * the plugins assembly from the Plugins folder through LoadPluginsAssembly when it is not yet
 * loaded. Two pieces of static state are kept: the date pattern, cached on first use, and the
 * AssemblyResolve handler that EnumPluginTypes registers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using Autofac;
using Telerik.TestStudio.Interfaces;

namespace ArtOfTest.WebAii.Design
{
	using ArtOfTest.Common;
	using ArtOfTest.Common.Design;
	using ArtOfTest.Common.Win32;
	using ArtOfTest.WebAii.Core;
	using ArtOfTest.WebAii.Design.Execution.Scheduling;
	using System.ServiceProcess;
	using System.Windows.Forms;
	using ArtOfTest.WebAii.Design.ProjectModel;
	using System.Net.Mail;
	using Telerik.TestingFramework.Interop.Win32;
	using NM_Utils = ArtOfTest.Common.Utils;
	using Telerik.TestingFramework.Wpf;

	internal static class Utils
	{
		public const string PLUGINS_ASSEMBLY_NAME = "Telerik.TestStudio.Plugins";
		public const string JIRA_PLUGIN_NAME = "Telerik.TestStudio.Jira.BugTracking";
		public const string STORAGE_SERVICE_NAME = "Telerik Storage Service";
		public const string SCHEDULING_SERVICE_NAME = "Telerik Scheduling Service";
		public const string MONGODB_SERVICE_NAME = "MongoDB";
		public const string CalibrateBrowserFromTestListToolTipText = "To calibrate it turn on AutoCalibrateBrowsers setting in the web section of Test List Settings.";
		public const string ListOfExecutionServersHelpTipText = "Below is a list of all Execution Servers which are currently reporting to the Scheduling Service this project is connected to. ";
		public const string DistributedExecutionHelpTipText = "If the \"Distribute among these machines\" checkbox is checked the tests will be executed on all selected machines distributing the workload across them. Running a test list without selecting the checkbox will execute the whole test list on each of the selected machines producing individual results for each run.";
		internal const string OVERLAY_SURFACE_TITLE = "Telerik.TestStudio.OverlaySurface";

		/// <summary>
		/// Device pixels to WPF units across: 96 over the screen's horizontal DPI (0.8 at 120 DPI).
		/// </summary>
		internal static double ScalingFactorX
		{
			get
			{
				// Graphics.FromHwnd(IntPtr.Zero) gives a Graphics for the whole screen, so the DPI
				// read here is the screen's; a new one is made and disposed on every read.
				using (Graphics screen = Graphics.FromHwnd(IntPtr.Zero))
				{
					return 96.0 / screen.DpiX;
				}
			}
		}

		/// <summary>
		/// Device pixels to WPF units down: 96 over the screen's vertical DPI.
		/// </summary>
		internal static double ScalingFactorY
		{
			get
			{
				using (Graphics screen = Graphics.FromHwnd(IntPtr.Zero))
				{
					return 96.0 / screen.DpiY;
				}
			}
		}

		/// <summary>
		/// Writes an error that the designer handles itself to the trace log's Error category, named by the part of
		/// the designer and the function it comes from.
		/// </summary>
		public static void LogError(ComponentType component, string function, string message)
		{
			ArtOfTest.Common.Design.Logging.LogProvider.LogError(component.ToString(), function, message);
		}

		public static MemoryStream CompressBitmap(Image bitmap, int reduceSizePercent)
		{
			// One percent sets both the thumbnail size and the JPEG quality: an 800x600 image at
			// 50 becomes a 400x300 thumbnail saved at quality 50.
			var width = bitmap.Width * (reduceSizePercent / 100.0);
			var height = bitmap.Height * (reduceSizePercent / 100.0);
			Image compressedImage = null;

			try
			{
				compressedImage = bitmap.GetThumbnailImage((Int32)width, (Int32)height, null, IntPtr.Zero);
			}
			catch
			{
				// If the thumbnail cannot be made, the full-size image is encoded instead, still
				// at the reduced quality.
				compressedImage = bitmap;
			}

			var ms = new MemoryStream();
			var qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, reduceSizePercent);
			// First() throws if no JPEG encoder is installed.
			var jpegCodec = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().Where(info => info.MimeType == "image/jpeg").First();
			var encoderParams = new EncoderParameters();
			encoderParams.Param[0] = qualityParam;

			compressedImage.Save(ms, jpegCodec, encoderParams);
			// When the fallback above ran, this disposes the bitmap that was passed in. The stream
			// is returned with its position at the end of the written data.
			compressedImage.Dispose();

			return ms;
		}

		public static MemoryStream ScaleImage(MemoryStream stm, int percent)
		{
			// OnLoad decodes all pixels now, so the image stays usable after stm is closed below.
			System.Windows.Media.Imaging.BitmapSource image = System.Windows.Media.Imaging.BitmapFrame.Create(stm, System.Windows.Media.Imaging.BitmapCreateOptions.None, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad);

			// Width is in 96-DPI units and PixelWidth is in pixels. A 1000-pixel image at 96 DPI
			// and 50 percent scales by 0.5, but the same image at 192 DPI has a Width of 500 and
			// scales by 0.25.
			double destWidth = image.Width * (percent / 100.0);
			double scaleX = destWidth / image.PixelWidth;
			// This works out to the same value as scaleX, so the aspect ratio is kept.
			double scaleY = (destWidth * image.PixelHeight / image.PixelWidth) / image.PixelHeight;

			System.Windows.Media.Imaging.BitmapSource scaledImage =
					new System.Windows.Media.Imaging.TransformedBitmap(
					image,
					new System.Windows.Media.ScaleTransform(scaleX, scaleY));

			int width = scaledImage.PixelWidth;
			int height = scaledImage.PixelHeight;
			// Bits per pixel are rounded up to whole bytes, so a 32-bit image 500 pixels wide has
			// a stride of 2000 bytes.
			int stride = width * ((scaledImage.Format.BitsPerPixel + 7) / 8);
			byte[] bits = new byte[height * stride];
			scaledImage.CopyPixels(bits, stride, 0);

			
			// The stream holds only raw pixel rows, with no image header, size or pixel format, so
			// a reader must already know those values.
			var ms = new MemoryStream(bits);
			// Closes the caller's stream, which cannot be used after this call.
			stm.Close();
			stm.Dispose();
			image = null;

			scaledImage = null;
			
			return ms;
		}

		public static byte[] BitmapToBinary(System.Drawing.Bitmap bitmap)
		{
			if (bitmap == null)
				return null;

			using (MemoryStream memory = new MemoryStream())
			{
				// Saves the image as PNG bytes; a null bitmap gives null.
				bitmap.Save(memory, ImageFormat.Png);
				return memory.ToArray();
			}
		}

		public static Bitmap BinaryToBitmap(byte[] imageBytes)
		{
			if (imageBytes == null)
				return null;

			using (MemoryStream memory = new MemoryStream(imageBytes)) // dispose of memory stream
			{
				// Image.FromStream needs its stream for the life of the image, so the result is
				// copied into a new Bitmap before the stream is disposed.
				return new Bitmap(Image.FromStream(memory));
			}
		}

		/// <summary>
		/// Loads help information from resource.
		/// </summary>
		/// <returns> The topic Id and text.</returns>
		public static HelpInfo GetHelp(string key)
		{
			// The resource value is expected to hold at least one ';'; HelpInfo reads the parts on
			// either side of it.
			return new HelpInfo(HelpTopicsTable.ResourceManager.GetString(key, HelpTopicsTable.Culture));
		}

		/// <summary>
		/// This method gets an absolute Url and returns a relative path.
		/// </summary>
		/// <param name="baseUrl">The absolute base url.</param>
		/// <param name="fullUrl">The full url to return the relative path to</param>
		public static string GetRelativeUrl(string baseUrl,
			string fullUrl)
		{
			if (fullUrl.StartsWith(
				baseUrl,
				StringComparison.OrdinalIgnoreCase))
			{
				// calculate the relative Url
				string relativeUrl = fullUrl.Substring(
					baseUrl.Length);

				// A base without a trailing slash leaves the slash on the remainder, and a base
				// with one does not; both cases end up with exactly one leading '/'.
				if (!relativeUrl.StartsWith("/"))
				{
					relativeUrl = "/" + relativeUrl;
				}

				return relativeUrl;
			}
			// could not calculate the url
			return string.Empty;
		}

		/// <summary>
		/// Create a folder if doesn't exist, and return the path to it
		/// can throw IOException
		/// </summary>
		public static string CreateFolder(string path, string name)
		{
			string finalPath = Path.Combine(path, name);
			CreateFolder(finalPath);
			return finalPath;
		}

		/// <summary>
		/// Create a folder if doesn't exist,
		/// can throw IOException
		/// </summary>
		public static void CreateFolder(string path)
		{
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
		}

		public static DateTime GetTimeToSeconds(DateTime time)
		{
			// Drops the milliseconds and smaller ticks but keeps Kind, so 10:15:30.789 becomes
			// 10:15:30.000.
			return new DateTime(
				time.Year,
				time.Month,
				time.Day,
				time.Hour,
				time.Minute,
				time.Second,
				time.Kind);
		}

		public static DirectoryInfo GetPluginsFolder()
		{
			// BinPath comes from the registry; without it there is no Plugins folder to point to.
			if (string.IsNullOrWhiteSpace(RegistryConstants.BinPath))
			{
				TraceInfo.Error.WriteLine("Unable to get registry value for BinPath.");
				return null;
			}

			string pluginsPath = Path.Combine(RegistryConstants.BinPath, "Plugins");
			if (!Directory.Exists(pluginsPath))
			{
				TraceInfo.Error.WriteLine("Plugins directory \"{0}\" not found.", pluginsPath);
				return null;
			}

			// Gives the full, normalized form of the path for the returned DirectoryInfo.
			pluginsPath = Path.GetFullPath(pluginsPath);
			return new DirectoryInfo(pluginsPath);
		}

		public static IEnumerable<Type> GetInterfaceImplementerTypes(IEnumerable<Assembly> assemblies, Type desiredInterface)
		{
			List<Type> foundTypes = new List<Type>();
			string interfaceAssemblyName = desiredInterface.Assembly.GetName().Name;
			foreach (var assembly in assemblies)
			{
				// Only the interface's own assembly and those that reference it can implement it; the others are
				// not looked into (Mono fails natively on the types of some libraries, such as WebDriverBiDi of the
				// DevTools client).
				if (assembly != desiredInterface.Assembly
					&& !assembly.GetReferencedAssemblies().Any(reference => reference.Name == interfaceAssemblyName))
				{
					continue;
				}

				try
				{
					// For assemblies whose full name contains "OpenAccess", only the public
					// exported types are examined.
					var types = assembly.FullName.Contains("OpenAccess")
						? assembly.GetExportedTypes()
						: assembly.GetTypes();
					foreach (var type in types)
					{
						// Keeps only classes that can be created, since interfaces and abstract
						// types cannot be instantiated.
						if (desiredInterface.IsAssignableFrom(type) &&
							!type.IsAbstract &&
							!type.IsInterface)
						{
							foundTypes.Add(type);
						}
					}
				}
				catch
				{
				}
			}

			// If an assembly throws while its types are read, the types found in it before the
			// failure stay in the list and the rest of that assembly is skipped.
			return foundTypes;
		}

		public static IEnumerable<Type> EnumPluginTypes<T>(DirectoryInfo specializedPluginsFolder = null) where T : class
		{
			// The handler lets dependencies of files loaded by path resolve to assemblies already
			// loaded with the identical full name. It is subscribed again on every call.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

			HashSet<Assembly> allAssemblies = new HashSet<Assembly>();
			
			// get all current assemblies that are loaded in our app domain, this is done so plugins don't need to be put in a special folder
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a.GetName().Name))
			{
				// The HashSet only removes duplicate Assembly references, so files loaded below
				// are also checked by full name.
				allAssemblies.Add(assembly);
			}

			// now load any specialized plugin folder
			if (specializedPluginsFolder != null)
			{
				string[] pluginAssemblies = Directory.GetFiles(specializedPluginsFolder.FullName, "*.dll", SearchOption.TopDirectoryOnly);
				foreach (var assemblyToLoad in pluginAssemblies)
				{
					try
					{
						var assembly = Assembly.LoadFile(assemblyToLoad);
						// A DLL whose identity is already loaded is not added, so its types are
						// not reported twice from two copies.
						if (!(from loadedAssembly in allAssemblies
							  select loadedAssembly.FullName).Contains(assembly.FullName))
						{
							allAssemblies.Add(assembly);
						}
					}
					catch (Exception ex)
					{
						TraceInfo.Error.ReportException(ex, "Failed to load potential plugin assembly \"{0}\".", assemblyToLoad);
					}
				}
			}

			return GetInterfaceImplementerTypes(allAssemblies, typeof(T));
		}

		public static ReadOnlyCollection<T> InstantiatePlugins<T>(DirectoryInfo specializedPluginsFolder = null) where T : class
		{
			List<T> instances = new List<T>();

			foreach(var type in EnumPluginTypes<T>(specializedPluginsFolder))
			{
				try
				{
					// Needs a public parameterless constructor. A type that fails to construct is
					// logged and skipped, and the remaining types are still created.
					T instance = Activator.CreateInstance(type) as T;
					if (instance != null)
						instances.Add(instance);
				}
				catch (Exception ex)
				{
					TraceInfo.Error.ReportException(ex);
				}
			}

			return instances.AsReadOnly();
		}

		public static object InstantiatePluginType(string pluginAssembly, string pluginTypeName, params object[] parameters)
		{
			// Matches on the start of the full name, so "Name" matches "Name, Version=...".
			Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName.StartsWith(pluginAssembly));
			if (assembly == null)
			{
				assembly = LoadPluginsAssembly(pluginAssembly);
			}

			if (assembly != null)
			{
				List<Assembly> pluginAssemblies = new List<Assembly>();
				pluginAssemblies.Add(assembly);

				var allTypes = GetInterfaceImplementerTypes(pluginAssemblies, typeof(ITestStudioPluginBase));
				foreach (Type type in allTypes)
				{
					// The first implementer of ITestStudioPluginBase whose short name matches is
					// constructed with the given arguments. If none matches or the constructor
					// fails, the result is null.
					if (type.Name == pluginTypeName)
					{
						try
						{
							return Activator.CreateInstance(type, parameters);
						}
						catch (Exception ex)
						{
							TraceInfo.Error.ReportException(ex);
							return null;
						}
					}
				}
			}
			return null;
		}

		public static Assembly LoadPluginsAssembly(string assemblyName)
		{
			if (string.IsNullOrWhiteSpace(RegistryConstants.BinPath))
			{
				return null;
			}

			// The file looked for is BinPath\Plugins\{assemblyName}.dll. If it is missing or
			// BinPath is unset, the result is null.
			string jiraPluginLocation = Path.Combine(Path.GetFullPath(Path.Combine(RegistryConstants.BinPath, "Plugins")), $"{assemblyName}.dll");
			try
			{
				if (File.Exists(jiraPluginLocation))
				{
					return Assembly.LoadFrom(jiraPluginLocation);
				}

				return null;
			}
			catch (Exception ex)
			{
				TraceInfo.TestStudio.ReportException(ex, "Error loading the plugins assembly!");
				return null;
			}
		}

		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string assemblyName = args.Name;

			var assemblyInfo = new AssemblyName(assemblyName);

			// Satellite resource assemblies get null, which lets the runtime fall back to its
			// neutral resources.
			if (assemblyInfo.Name.EndsWith(".resources"))
				return null;

			// assemblies are loaded with a name, version, culture, and public key token
			// we return one that is already loaded with the same full name.
			var result = (from asm in AppDomain.CurrentDomain.GetAssemblies()
						  where asm.FullName == assemblyName
						  select asm
						  ).FirstOrDefault();
			return result;
		}

		public static string ArrayToStringGeneric<T>(IList<T> array, string delimeter)
		{
			string result = string.Empty;
			for (int i = 0; i < array.Count; i++)
			{
				// Elements that are themselves lists are flattened with the same delimiter: with T
				// as object, [1, [2, 3]] and "," give "1,2,3". An empty list gives an empty
				// string.
				if (array[i] is IList<T>)
				{
					result += ArrayToStringGeneric((IList<T>)array[i], delimeter);
				}
				else
				{
					result += array[i];
				}

				// A delimiter goes between elements only, never after the last one.
				if (i != array.Count - 1)
				{
					result += delimeter;
				}
			}

			return result;
		}

		/// <summary>
		/// Whether the list holds the test (by its unique id).
		/// </summary>
		public static bool Contains(this List<LightTest> tests, Test test)
		{
			// LightTest ids are compared with the test's UniqueId.
			return tests.Any(t => t.Id == test.UniqueId);
		}

		public static bool Contains(this List<TestListNode> testLists, Guid containsId)
		{
			foreach (var testList in testLists)
			{
				if (testList.TestList.Id == containsId)
				{
					return true;
				}
			}

			return false;
		}

		public static bool TryBuildRelativePathRefernece(string assemblyPath, out string relativePath)
		{
			// relativePath is set before any check, so callers get a value even when the result is
			// false.
			relativePath = string.Empty;
			if (Orchestrator.Current == null || Orchestrator.Current.Project == null)
			{
				return false;
			}

			try
			{
				Uri fullURI = new Uri(Orchestrator.Current.Project.ProjectFullPath);
				Uri extraURI = new Uri(assemblyPath);
				// With a project path of C:\Work\Proj\ and an assembly at C:\Work\Lib\a.dll, this
				// yields "../Lib/a.dll". The lines below unescape it (%20 back to a space) and
				// switch it to backslashes, giving "..\Lib\a.dll".
				Uri differenceURI = fullURI.MakeRelativeUri(extraURI);
				relativePath = Uri.UnescapeDataString(differenceURI.ToString());
				relativePath = relativePath.Replace('/', Path.DirectorySeparatorChar);
				// Whether the path is valid is judged by checking that the file exists. Standalone
				// resolves it against the project file path, and the team editions resolve it one
				// level above the project folder. Any other SKU returns false.
				if (Orchestrator.Current.SKU == DesignSKU.Standalone)
				{
					return File.Exists(Path.Combine(Orchestrator.Current.Project.ProjectFileFullPath, relativePath));
				}

				if (Orchestrator.Current.SKU == DesignSKU.TestStudioWithTeamEditions)
				{
					return File.Exists(Path.Combine(Orchestrator.Current.Project.ProjectFullPath, @"..\" + relativePath));
				}
			}
			catch (Exception e)
			{
				TraceInfo.TestStudio.ReportException(e);
			}

			return false;
		}

		public static bool TryBuildRelativePathRefernece(this Assembly assembly, out string relativePath)
		{
			// Uses the assembly's own file location.
			return TryBuildRelativePathRefernece(assembly.Location, out relativePath);
		}

		public static bool TryLoadAssemblyWithoutDllLock(string path, string name)
		{
			try
			{
				// A missing file gives false without anything being loaded.
				if (!File.Exists(path))
				{
					return false;
				}

				//Fixes the problem of already loaded dlls when updating the plugins from the services
				//implemented cache during the deserialization and is a slight performace degradation but there is no other way around it
				// http://support.microsoft.com/kb/2009097
				if (string.IsNullOrEmpty(NM_Utils.QueryAssemblyInfo(name)))
				{
					// Loading from bytes instead of from the path leaves the DLL file unlocked. A
					// .pdb with the same name beside it is loaded too, so symbols are available.
					var assemblyBytes = System.IO.File.ReadAllBytes(path);
					string pdbFile = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path)) + ".pdb";
					byte[] pdbBytes = null;
					if (File.Exists(pdbFile))
					{
						pdbBytes = System.IO.File.ReadAllBytes(pdbFile);
					}

					Assembly.Load(assemblyBytes, pdbBytes);
				}
				else
				{
					// A non-empty answer from the query for the name gives false, and nothing is
					// loaded.
					return false;
				}
			}
			catch (Exception ex)
			{
				TraceInfo.TestStudio.ReportException(ex);
				return false;
			}

			return true;
		}

		public static void TryDeleteProjectTempResultResources(Project project)
		{
			try
			{
				// The folder removed is <project>\Results\Temp with all its contents. A failure is
				// logged, not thrown.
				string tempResourceFolder = System.IO.Path.Combine(project.ProjectFullPath, @"Results\Temp");
				if (Telerik.TestingFramework.Interop.Win32.SHLWAPI.PathIsDirectory(tempResourceFolder))
				{
					System.IO.Directory.Delete(tempResourceFolder, true);
				}
			}
			catch (Exception ex)
			{
				TraceInfo.Error.ReportException(ex);
			}
		}

		public static int TryGetFreePort()
		{
			try
			{
				// Port 0 lets the operating system pick an unused port. The socket is disposed on
				// return, so only the number is kept. 0 means the lookup failed.
				IPEndPoint endpoint = new IPEndPoint(IPAddress.Any, 0);
				using (Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
				{
					sock.Bind(endpoint);
					return (sock.LocalEndPoint as IPEndPoint).Port;
				}
			}
			catch (Exception ex)
			{
				TraceInfo.Recording.ReportException(ex);
				return 0;
			}
		}

		public static bool IsEmailValid(string email)
		{
			try
			{
				new MailAddress(email);
				return true;
			}
			catch
			{
				return false;
			}
		}

		private static string pattern = string.Empty;

		private static string QualifiedDateTimeFormat
		{
			get
			{
				// Built once and reused for all later calls; it follows the culture current at
				// that first call.
				if (pattern == string.Empty)
				{
					pattern = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.MonthDayPattern;
					// "MMMM?" matches three or four M's and shortens them to "MMM". An en-US "MMMM
					// d" thus becomes "MMM d yyyy h:mm:ss tt (UTCK)". In that pattern, K writes
					// the value's time-zone offset, and the letters that are not format specifiers
					// are copied as they are.
					pattern = System.Text.RegularExpressions.Regex.Replace(pattern, @"MMMM?", "MMM");
					pattern = pattern + " yyyy h:mm:ss tt (UTCK)";
				}

				return pattern;
			}
		}

		public static string QualifiedDateTime(DateTime dateTime)
		{
			return dateTime.ToString(QualifiedDateTimeFormat, System.Globalization.CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Captures the rest of a line after a colon and any whitespace, starting at its first
		/// non-space character: "Path:  C:\x" gives "C:\x".
		/// </summary>
		public static System.Text.RegularExpressions.Regex DirectoryRegex = new System.Text.RegularExpressions.Regex(@":\s+([^\s].*$)", RegexOptions.Compiled);

		internal static ServiceController GetService(string serviceName)
		{
			// Compares the service name exactly, including case, and returns null when no service
			// matches.
			return ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);
		}

		/// <summary>
		/// The browsers a test list runs in: with multi-browser execution on, each of its executing browsers, else its
		/// one browser; a browser left unset (each test runs in its own) is no requirement.
		/// </summary>
		internal static IEnumerable<BrowserType> GetExecutionBrowsersFromTestlistSettings(Core.Settings settings)
		{
			IEnumerable<BrowserExecutionType> browsers = settings.Web.UseMultiBrowserExecution ? settings.Web.ExecutingBrowsers : new List<BrowserExecutionType> { settings.Web.Browser };
			// Distinct keeps each browser once, which matters for the count comparison in
			// AreRequiredBrowsersInstalledOnMachine.
			return browsers.Select(b => Core.Settings.GetBrowserType(b)).Where(b => b != BrowserType.NotSet).Distinct().ToList();
		}

		internal static bool AreRequiredBrowsersInstalledOnMachine(IEnumerable<BrowserInformation> installedBrowsers, IEnumerable<BrowserType> requiredBrowsers)
		{
			List<BrowserType> installed = new List<BrowserType>();
			foreach (var browser in installedBrowsers)
			{
				installed.Add(browser.Type);
			}

			// True when every required browser is installed. With installed Chrome and FireFox,
			// requiring Chrome gives 1 == 1 (true) while requiring Chrome and IE gives 1 != 2
			// (false). An empty requirement is always met.
			return installed.Intersect(requiredBrowsers).Count() == requiredBrowsers.Count();
		}

		class BindRadChartScrollSettings_ItemCountToViewablePageRatioConverter : SimpleSingleValueConverterExtensionBase
		{
			int maxItemsPerPage;

			public BindRadChartScrollSettings_ItemCountToViewablePageRatioConverter(int maxItemsPerPage)
			{
				this.maxItemsPerPage = maxItemsPerPage;
			}

			public object DataContext
			{
				get; set;
			}

			/// <summary>
			/// Gives the fraction of items visible on one page: with a maximum of 50, 200 items
			/// give 0.25 and 30 items give 1.0. The value must be a boxed int, or the cast throws.
			/// </summary>
			public override object Convert(object value)
			{
				var totalItems = (int)value;
				if (totalItems <= maxItemsPerPage)
				{
					return 1.0;
				}

				return (double)maxItemsPerPage / (double)totalItems;
			}
		}
	}
}
