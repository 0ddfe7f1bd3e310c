namespace ArtOfTest.WebAiiVSIP
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.ComponentModel.Design;
	using System.Drawing;

	using Microsoft.Win32;
	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using Microsoft.VisualStudio.TestTools.Vsip;
	using Microsoft.VisualStudio.TestTools.Common;
	using WaiiDef;
		
	using ArtOfTest.Common;
	using ArtOfTest.Common.Design;
	using ArtOfTest.WebAii.Design;
	using ProjectModel;

	using EnvDTE;
	using EnvDTE80;
	using Telerik.Licensing;
	using Telerik.Windows.Controls;
	using Utils = ArtOfTest.WebAii.Design.Utils;

	/// <summary>
	/// This is the class that implements the package exposed by this assembly.
	/// The minimum requirement for a class to be considered a valid package for
	/// Visual Studio is to implement the IVsPackage interface and register itself
	/// with the shell. This package uses the helper classes defined inside the
	/// Managed Package Framework (MPF) to do it: it derives from the Package class
	/// that provides the implementation of the IVsPackage interface and uses the
	/// registration attributes defined in the framework to register itself and its
	/// components with the shell.
	/// </summary>
	// This attribute tells the PkgDef creation utility (CreatePkgDef.exe) that this class is
	// a package.
	[PackageRegistration(UseManagedResourcesOnly = true)]
	// This attribute is needed to let the shell know that this package exposes menus.
 	[ProvideMenuResource(1000, 1)]

	// This attribute registers the package as a test type tool package.
	[ProvideServiceForTestTypeAttribute(typeof(WebAiiTest), typeof(SWebAiiTestService))]

	[ProvideToolWindow(typeof(WebAiiTestResultViewWindow), Style = VsDockStyle.MDI, Orientation = ToolWindowOrientation.Left )]
	[Guid("d5edec6d-8025-40cf-987c-b8eaba2c7451")]

	[System.Runtime.InteropServices.ComVisible(true)]
	[ProvideToolWindow(typeof(ElementExplorerWindow), Style = VsDockStyle.Linked, Window = "34E76E81-EE4A-11D0-AE2E-00A0C90FFFC3")]
	[ProvideAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}")]
	[RegisterTestType(typeof(WebAiiTest), typeof(WebAiiTestTip), typeof(WebAiiTestEditorFactory),
		100, new string[] { ".aii", ".tstest" }, new int[] { 103, 103 },
		114, 104)]

	[DefaultRegistryRoot(@"Software\Microsoft\VisualStudio\10.0")]
	[ProvideLoadKey("Professional", "2011.1.428.0", "Telerik Test Studio", "Telerik", 604)]
	[InstalledProductRegistration("#110", "#112", "2011.1.502.0", IconResourceID = 155)]
	internal sealed class WebAiiVSIP : Package, IVsInstalledProduct
	{
		// This list is created in Initialize and cleared when the last project closes.
		List<ITestElement> _webAiitests;
		Orchestrator _orchestrator;
		DietProject _dietProject;
		OutputWindowPane _logPane;
		const string LOG_DC_NAME = "Test Studio";
		internal bool SolutionLoaded;
		internal bool Valid; /* valid license */
		string _currentTipTest;
		const int bitmapResourceID = 300;
		static WebAiiVSIP _package;
		
		/// <summary>
		/// Default constructor of the class.
		/// </summary>
		public WebAiiVSIP()
		{
			Telerik.Windows.Controls.StyleManager.ApplicationTheme = new Telerik.Windows.Controls.External.Office_BlackThemeExternal();
			Telerik.Licensing.LicenseManager.Register();

			ServiceCreatorCallback callback = new ServiceCreatorCallback(OnCreateService);

			// The service is added with promote set to true so it is offered beyond this package.
			// The callback delays creating WebAiiTestTuip until the service is first requested.
			IServiceContainer serviceContainer = GetService(typeof(IServiceContainer)) as IServiceContainer;
			if (serviceContainer != null)
				serviceContainer.AddService(typeof(SWebAiiTestService), callback, true);

			// The Instance property depends on this assignment.
			_package = this;
		}

		#region Static Properties

		internal static WebAiiVSIP Instance
		{
			get
			{
				// Asking the shell for SWebAiiTestService makes it load this package, and the
				// constructor then sets _package. If that request fails, null is still returned.
				if(_package == null)
				{
					// Instantiate the service
					Package.GetGlobalService(typeof(SWebAiiTestService));
				}
				return _package;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Returns the output log window pane
		/// </summary>
		internal OutputWindowPane VsOutputLog
		{
			get
			{
				// The pane is created lazily under the "Test Studio" name. On failure it stays
				// null, so creation is tried again on the next access and callers must check for
				// null.
				if (_logPane == null)
				{
					try
					{
						DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
						Window w = dte.Windows.Item(EnvDTE.Constants.vsWindowKindOutput);

						OutputWindow outputWin = w.Object as OutputWindow;
						_logPane = outputWin.OutputWindowPanes.Add(LOG_DC_NAME);
					}
					catch
					{
						_logPane = null;
					}
				}
				return _logPane;
			}
		}

		IVsStatusbar _statusBar;

		internal IVsStatusbar VsStatusBar
		{
			get
			{
				if (_statusBar == null)
				{
					_statusBar = (IVsStatusbar)GetService(typeof(SVsStatusbar));
				}

				return _statusBar;
			}
		}


		internal Orchestrator Orchestrator
		{
			get
			{
				if (_orchestrator == null)
				{
					// A missing orchestrator is logged, but null is still returned to the caller.
					Utils.LogError(ComponentType.Orchestrator, "Orchestrator Get", "Orchestrator is null"); 
				}
				return _orchestrator;
			}
		}

		#endregion
		#region IWebAiiTestTuip Implementation
		public ITestElement GetTest(string testpath)
		{
			foreach (ITestElement t in WebAiiTests)
			{
				// The match is ordinal and ignores case, so paths that differ only in case find
				// the same test. The first match wins.
				if (t.Storage.Equals(testpath, StringComparison.OrdinalIgnoreCase))
					return t;
			}
			return null;
		}

		public bool IsTestLoaded(string location)
		{
			ITestElement testelement = GetTest(location);
			if (testelement == null)
				return false;
			return true;
		}


		public List<ITestElement> WebAiiTests
		{
			get { return _webAiitests; }
			set { _webAiitests = value; }
		}


		internal string CurrentTipTest
		{
			get { return _currentTipTest; }
			set { _currentTipTest = value; }
		}

		internal VSProject VsProject
		{
			get
			{
				return _vsProject;
			}
		}

		#endregion

		Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame _vspropertiesWindow;
		VSProject _vsProject = null;

		#region Package Members

		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			// A throw at any step is logged and Initialize returns normally. Every step after the
			// failing one stays undone, so WebAiiTests or _dietProject can be left unset.
			try
			{
				// The SKU is read from the registry before the orchestrator exists.
				// Orchestrator.Current is then set so static callers reach this same instance.
				_orchestrator = new Orchestrator { SKU = IsTestEdition() ? DesignSKU.Testing : DesignSKU.Developer };
				Orchestrator.Current = _orchestrator;

				// GetToolStripColors returns null when the shell colors are unavailable, and the
				// cast passes that null through.
				_orchestrator.ToolbarGradientColors = (Color[])GetToolStripColors();

				WebAiiTestEditorFactory f = new WebAiiTestEditorFactory();
				
				RegisterEditorFactory(f);
				
				// Add our command handlers for menu (commands must exist in the .vsct file)
				RegisterCommandHandlers();

				WebAiiTests = new List<ITestElement>();

				_dietProject = new DietProject();
			}
			catch (Exception e)
			{
				Utils.LogError(ComponentType.Orchestrator, "Initialize", e.ToString());
			}
		}

		void _orchestrator_ProjectDirtied(object sender, GenericEventArgs<string> e)
		{
			MarkProjectDirty(e.Value);
		}

		void _orchestrator_LoadHelpBrowser(object sender, GenericEventArgs<string> e)
		{
			LoadHelpTopic(e.Value);
		}

		bool _orchestrator_SaveClosedTest(string testPath)
		{
			List<string> s = new List<string>();
			s.Add(testPath);
			// With &&, NotifySave runs only after NotifyEdit has approved the edit. A false from
			// either one reports the save as failed.
			if (_vsProject.NotifyEdit(s) && _vsProject.NotifySave(s))
				return true;
			else
				return false;
		}

		internal void LoadHelpTopic(string id)
		{
			IVsWebBrowsingService srv = GetService(typeof(SVsWebBrowsingService)) as IVsWebBrowsingService;

			IVsWindowFrame frame;

			// Open the url in the internal browser
			srv.Navigate("http://help.testdocs.example/Topic.aspx?id=" + id, 1, out frame);

			frame.Show();
		}

		internal void OpenProject()
		{
			// ForceImportCheck is set only when no project is currently loading, so a load that is
			// already running keeps its own setting.
			if (!WebAiiTestEditorPane.LoadingProject)
				WebAiiTestEditorPane.ForceImportCheck = true;

			_vsProject = new ProjectModel.VSProject();

			// Startup runs before the event handlers are attached, so events raised during startup
			// reach no handler here.
			_vsProject.Startup();
			_orchestrator.ProjectDirtied += new EventHandler<GenericEventArgs<string>>(_orchestrator_ProjectDirtied);
			_orchestrator.HelpTopicRequested += new EventHandler<GenericEventArgs<string>>(_orchestrator_LoadHelpBrowser);
			_orchestrator.SaveClosedTest+=new ArtOfTest.WebAii.Design.Orchestrator.SaveClosedTestEvent(_orchestrator_SaveClosedTest);
		}

		internal void CloseProject()
		{
			// Shutdown happens only once no projects remain open; while any project is open this
			// does nothing. The event handlers can be removed with new delegates because delegate
			// equality compares the target and the method.
			if (Orchestrator.Current.Project == null)
			{
				_orchestrator.ShutDown();
				_vsProject.ShutDown();
				_vsProject = null;

				_orchestrator.ProjectDirtied -= new EventHandler<GenericEventArgs<string>>(_orchestrator_ProjectDirtied);
				_orchestrator.HelpTopicRequested -=new EventHandler<GenericEventArgs<string>>(_orchestrator_LoadHelpBrowser);
				_orchestrator.SaveClosedTest -= new ArtOfTest.WebAii.Design.Orchestrator.SaveClosedTestEvent(_orchestrator_SaveClosedTest);

				WebAiiTests.Clear();
				
			}
		}

		internal void MarkProjectDirty(string fullPathToProjFile)
		{
			Project p = VSProjHelper.GetProject(fullPathToProjFile);
			if (p != null)
				p.IsDirty = true;
		}


		internal void WriteToStatusBar(string text)
		{
			try
			{
				int frozen;

				VsStatusBar.IsFrozen(out frozen);

				// IsFrozen gives a nonzero value while another component holds the bar. The text
				// is then dropped entirely, and the output pane does not get it either.
				if (frozen == 0)
				{
					VsStatusBar.SetText(text);
					WriteToOutputPane(text, true);
				}
			}
			catch (Exception e)
			{
				Utils.LogError(ComponentType.Orchestrator, "WriteToStatusBar", e.ToString());
			}

		}

		internal void WriteToOutputPane(string text, bool includeDate)
		{
			if (VsOutputLog != null)
			{
				string final = string.Empty;

				if (includeDate)
					final = string.Format("[{0}] - {1}\r", DateTime.Now.ToLongTimeString(), text);
				else
					final = string.Format("{0}\r", text);

				VsOutputLog.OutputString(final);
			}
		}

		internal void ClearStatusBar()
		{
			try
			{
				int frozen;

				VsStatusBar.IsFrozen(out frozen);

				if (frozen == 0)
				{
					// The bar is unfrozen before it is cleared.
					VsStatusBar.FreezeOutput(0);
					VsStatusBar.Clear();
				}
			}
			catch (Exception e)
			{
				Utils.LogError(ComponentType.Orchestrator, "ClearStatusBar", e.ToString());
			}
		}


		internal void ShowPropertiesWindow()
		{
			// Optimize - do this only once
			if (_vspropertiesWindow == null)
			{
				//Obtain a reference to the shell

				Microsoft.VisualStudio.Shell.Interop.IVsUIShell shell = this.GetService(typeof(SVsUIShell)) as Microsoft.VisualStudio.Shell.Interop.IVsUIShell;
				if (shell != null)
				{
					Guid persistenceSlot = new Guid("{EEFA5220-E298-11D0-8F78-00A0C9110057}");

					shell.FindToolWindow(0x80000, ref persistenceSlot, out _vspropertiesWindow);
				}
			}

			// The frame is cached after the first successful lookup. A failed lookup is tried
			// again on the next call.
			if (_vspropertiesWindow != null)
			{
				// IsVisible returns S_OK (0) when the window is visible, so 1 means hidden. The
				// window is then shown without taking focus.
				if (_vspropertiesWindow.IsVisible() == 1)
				{
					_vspropertiesWindow.ShowNoActivate();
				}
			}

		}

		internal object GetService(Type typeService)
		{
			return base.GetService(typeService);
		}

		#region Helpers

		static bool IsTestEdition()
		{
			bool testEdition = false;
			RegistryKey regKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\VisualStudio\\10.0\\Setup\\VS");
			string[] subKeyNames = regKey.GetSubKeyNames();
			foreach (string keyName in subKeyNames)
			{
				// Finding any one of these subkeys is enough to select the Testing SKU. Otherwise
				// the Developer SKU is used.
				if (keyName == "VSTS" || keyName == "VSTT" || keyName == "VSTD" || keyName == "VSTA")
				{
					testEdition = true;
				}
			}
			return testEdition;
		}

		/// <summary>
		/// Helper function that hooks up our command handlers to the menu service.
		/// </summary>
		private void RegisterCommandHandlers()
		{
			OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
			if (mcs != null)
			{
				// Create the command for the tool window
				CommandID toolwndCommandID = new CommandID(GuidList.guidWebAiiVSIPCmdSet, 260);
				MenuCommand menuToolWin = new MenuCommand(new EventHandler(ShowElementWindow), toolwndCommandID);
				mcs.AddCommand( menuToolWin );

				// Settings
				CommandID settingsCmdID = new CommandID(GuidList.guidWebAiiVSIPCmdSet, 261);
				MenuCommand menuSettings = new MenuCommand(new EventHandler(ShowSettings), settingsCmdID);
				mcs.AddCommand(menuSettings);

				// Main Page
				CommandID mainCmdID = new CommandID(GuidList.guidWebAiiVSIPCmdSet, 768);
				MenuCommand menuMainPage = new MenuCommand(new EventHandler(CreateProject), mainCmdID);
				mcs.AddCommand(menuMainPage);
			}
		}

		void ShowSettings(object sender, EventArgs e)
		{
			if(Orchestrator.Current.Project != null)
				Orchestrator.Current.ShowUserSettingsConfigUI();
		}

		void CreateProject(object sender, EventArgs e)
		{
			MenuCommandService mcs = GetService(typeof(IMenuCommandService)) as MenuCommandService;

			CommandID cmdId = new CommandID(typeof(VSConstants.VSStd97CmdID).GUID, 415);

			// Each argument is quoted so that names containing spaces reach the command as single
			// arguments.
			mcs.GlobalInvoke(cmdId, String.Format("\"{0}\" \"{1}\"", "Telerik", "Visual C# TestStudio Project"));
		}

		/// <summary>
		/// Displays tool window
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ShowElementWindow(object sender, EventArgs e)
		{
			// Get the instance number 0 of this tool window. This window is single instance so this instance
			// is actually the only one.
			// The last flag is set to true so that if the tool window does not exists it will be created.
			ToolWindowPane window = this.FindToolWindow(typeof(ElementExplorerWindow), 0, true);  
			IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;

			windowFrame.ShowNoActivate();
		}

		#endregion

		Color[] GetToolStripColors()
		{
			try
			{

				IVsUIShell2 shell = GetService(typeof(SVsUIShell)) as IVsUIShell2;

				if (shell != null)
				{
					uint lightColor, darkColor;

					// The two shell colors come back in Win32 format and are converted into the
					// start and end of the toolbar gradient.
					shell.GetVSSysColorEx(-13, out lightColor);
					shell.GetVSSysColorEx(-14, out darkColor);

					Color sysColorBegin = System.Drawing.ColorTranslator.FromWin32((int)lightColor);
					Color sysColorEnd = System.Drawing.ColorTranslator.FromWin32((int)darkColor);

					return new Color[] { sysColorBegin, sysColorEnd };
				}
			}
			catch (Exception e)
			{
			   Utils.LogError( ComponentType.Orchestrator, "GetToolStripColors", e.ToString());
			}

			// Callers receive null when there is no shell or when a call throws.
			return null;
		}

		/// <summary>
		/// Creates my test tuip service.
		/// </summary>
		private object OnCreateService(IServiceContainer container, Type serviceType)
		{
			if (container == null)
				throw new ArgumentNullException("container");

			if(serviceType == null)
				throw new ArgumentNullException("serviceType");

			// Only SWebAiiTestService is created here; any other service type gets null.
			if (serviceType == typeof(SWebAiiTestService))
				return new WebAiiTestTuip(this);


			return null;
		}

		#endregion

		/// <summary>
		/// This code will ensure the windows are docked and displayed in the expected 
		/// order (the windows that are no requested by menu's for example should still show
		/// and docked in a visible manner in case the user closed them.
		/// </summary>
		internal void EnsureAllWindowsAreShowing()
		{
			// Refernce to the field explorer
			try
			{
				// Get the instance number 0 of this tool window. This window is single instance so this instance
				// is actually the only one.
				// The last flag is set to true so that if the tool window does not exists it will be created.
				ToolWindowPane window = this.FindToolWindow(typeof(ElementExplorerWindow), 0, true);  
				IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
				// A nonzero result from IsVisible means the frame is not visible, so it is shown
				// without stealing focus from the active window.
				if (windowFrame.IsVisible() != 0)
				{
					windowFrame.ShowNoActivate();
				}

			}
			catch(Exception e)
			{
				Utils.LogError(ComponentType.Orchestrator, "EnsureAllWindowsAreShowing",e.ToString());
			}
		}

		#region IVsInstalledProduct Members

		public int IdBmpSplash(out uint pIdBmp)
		{
			// 155 matches IconResourceID in the InstalledProductRegistration attribute.
			pIdBmp = 155;
			return VSConstants.S_OK;
		}

		public int IdIcoLogoForAboutbox(out uint pIdIco)
		{
			pIdIco = 155;
			return VSConstants.S_OK;
		}

		public int OfficialName(out string pbstrName)
		{
			// 110 and 112 are the same resource IDs as the name and details in the
			// InstalledProductRegistration attribute.
			pbstrName = GetResourceString("@110");
			return VSConstants.S_OK;
		}

		public int ProductDetails(out string pbstrProductDetails)
		{
			pbstrProductDetails = GetResourceString("@112");
			return VSConstants.S_OK;
		}

		public int ProductID(out string pbstrPID)
		{
			pbstrPID = GetResourceString("@125");
			return VSConstants.S_OK;
		}
		#endregion

		public string GetResourceString(string resourceName)
		{
			// An empty string is returned when the resource manager is unavailable.
			string resourceValue = string.Empty;
			IVsResourceManager resourceManager = (IVsResourceManager)GetService(typeof(SVsResourceManager));
			if (resourceManager != null)
			{
				// Resources are looked up under this package's own GUID.
				Guid packageGuid = this.GetType().GUID;
				resourceManager.LoadResourceString(ref packageGuid, -1, resourceName, out resourceValue);
			}
			return resourceValue;
		}
	}
}
