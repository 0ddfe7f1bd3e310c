using System.Collections.Generic;
using System.Windows.Automation;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchFactoriesContracts;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchProviders;
using Telerik.TestStudio.DialogMatches.Factories;

namespace Telerik.TestStudio.DialogMatches
{
	/// <summary>
	/// The default dialog match provider used with the dialog handlers framework.
	/// </summary>
	internal class DefaultDialogMatchProvider : IDialogMatchProvider
	{
		/// <summary>
		/// Keyed by browser type; stays empty until Initialize runs, so lookups before then find no
		/// factory and return null.
		/// </summary>
		private readonly Dictionary<BrowserType, IAutomationElementDialogMatchesFactory> automationElementDialogMatchFactories;

		private readonly IWindowDialogMatchesFactory defaultWindowDialogMatchFactory;

		/// <summary>
		/// Guards Initialize so the factories are added once; a second Add with the same key would
		/// throw.
		/// </summary>
		private bool isInitialized;

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultDialogMatchProvider"/> class.
		/// </summary>
		public DefaultDialogMatchProvider()
		{
			this.automationElementDialogMatchFactories = new Dictionary<BrowserType, IAutomationElementDialogMatchesFactory>();
			this.defaultWindowDialogMatchFactory = new WindowDialogMatchesFactory();
		}

		/// <summary>
		/// Create the dialog match for automation element based on the browser type and the dialog match the user is looking for
		/// </summary>
		/// <typeparam name="T">The type of match the user wants to find. This should be inherited from IAutomationElementDialogMatch</typeparam>
		/// <param name="browserType">The automation element's browser type</param>
		/// <param name="dialogElement">The dialog element to be evaluated</param>
		/// <returns>The wanted dialog match, should return null if match for the given dialog element cannot be found</returns>
		public T CreateDialogMatch<T>(BrowserType browserType, AutomationElement dialogElement) where T : class, IAutomationElementDialogMatch
		{
			IAutomationElementDialogMatchesFactory factory;
			// An unknown browser, or a call made before Initialize, yields null rather than
			// throwing.
			return this.automationElementDialogMatchFactories.TryGetValue(browserType, out factory) ? factory.CreateDialogMatch<T>(dialogElement) : null;
		}

		/// <summary>
		/// Create the dialog match for window dialogs based on the dialog match the user is looking for
		/// </summary>
		/// <typeparam name="T">The type of match the user wants to find. This should be inherited from IWindowDialogMatch</typeparam>
		/// <param name="dialogWindow">The window to be evaluated</param>
		/// <returns>The wanted dialog match, never should return null because there is no browser association</returns>
		public T CreateDialogMatch<T>(Window dialogWindow) where T : class, IWindowDialogMatch
		{
			// Window dialogs have no browser association, so one factory serves every browser and
			// exists from construction on.
			var matchFactory = this.defaultWindowDialogMatchFactory;

			// Sanity check, not expected to reach here
			return matchFactory != null ? matchFactory.CreateDialogMatch<T>(dialogWindow) : null;
		}

		/// <summary>
		/// Initializes dialog match factories needed for each provided browser
		/// </summary>
		/// <param name="dialogBrowserVersionInformation">The information about the versions of the browsers that are in use</param>
		public void Initialize(IDialogBrowserVersionInformation dialogBrowserVersionInformation)
		{
			// Repeat calls keep the factories built from the first version information; later
			// versions are ignored.
			if (this.isInitialized) return;

			// Chrome, Firefox and Edge Chromium factories take a major version, and Edge takes the
			// Windows build, so each can pick matching logic for that release. Safari and Internet
			// Explorer take none.
			this.automationElementDialogMatchFactories.Add(BrowserType.Chrome, new ChromeDialogMatchesFactory(dialogBrowserVersionInformation.ChromeMajorVersion));
			this.automationElementDialogMatchFactories.Add(BrowserType.FireFox, new FirefoxDialogMatchesFactory(dialogBrowserVersionInformation.FirefoxMajorVersion));
			this.automationElementDialogMatchFactories.Add(BrowserType.MicrosoftEdge, new EdgeDialogMatchesFactory(dialogBrowserVersionInformation.WindowsBuildVersion));
			this.automationElementDialogMatchFactories.Add(BrowserType.Safari, new SafariDialogMatchesFactory());
			this.automationElementDialogMatchFactories.Add(BrowserType.InternetExplorer, new InternetExplorerDialogMatchesFactory());
			this.automationElementDialogMatchFactories.Add(BrowserType.EdgeChromium, new EdgeChromiumDialogMatchesFactory(dialogBrowserVersionInformation.EdgeChromiumMajorVersion));

			// Set only after all six adds succeed, so a throw partway leaves the flag false.
			this.isInitialized = true;
		}
	}
}
