/*
 * Hosts the test explorer view and keeps its browser dropdown (tsBrowser) in line with the active
 * test. It then turns the dropdown and annotation settings into a QuickExecutionInfo.
 * ConfigureContainerForTest adds or removes browser names through EnableBrowserSelection, and may
 * force the out-of-browser choice through SelectBrowser. GetQuickExecutionInfo reads the chosen
 * name back by comparing it against the same string constants. Command bindings forward routed
 * commands to the explorer's controller, first swapping certain string parameters for newly built
 * step descriptors. The constructor registers this container with that controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility;

using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// Interaction logic for TestExplorerContainer.xaml
    /// </summary>
    public partial class TestExplorerContainer : UserControl, ITestExplorerContainer
    {
        #region Fields (5)

        /// <summary>
        /// These strings are both the dropdown items and the keys that GetQuickExecutionInfo,
        /// EnableBrowserSelection and SelectBrowser match against, so a change to one must hold in
        /// all three.
        /// </summary>
        private const String OutOfBrowser = "Out-Of-Browser";
        private const String InternetExplorerBrowser = "Internet Explorer";
        private const String FireFoxBrowser = "Firefox";
        private const String SafariBrowser = "Safari";
        private const String ChromeBrowser = "Chrome";

        #endregion Fields

        #region Properties (1)

        /// <summary>
        /// Gets a reference to the underlying test explorer user control.
        /// </summary>
        public ITestExplorerView TestExplorerView
        {
            get { return this._explorer; }
        }

        #endregion Properties

        #region Methods (6)

        // Public Methods (2)
     
        /// <summary>
        /// Configures container dynamically to the current test settings
        /// </summary>
        /// <param name="test"></param>
        public void ConfigureContainerForTest(Test test)
        {
            // Out-of-browser is offered only for a Silverlight test with a local directory set;
            // for example, a Silverlight test with an empty SilverlightAppLocalDirectory has the
            // "Out-Of-Browser" item removed.
            bool soMode = test.IsSilverlightApp && !string.IsNullOrEmpty(test.SilverlightAppLocalDirectory);
            EnableBrowserSelection(ArtOfTest.WebAii.Core.BrowserType.SilverlightOutOfBrowser, soMode);

            // The item is guaranteed present here because the call above just enabled it;
            // SelectBrowser uses IndexOf, so an absent item would give index -1.
            if (soMode && test.SilverlightAppRecordLocal)
            {
                //If we are in local mode, select OoB anyway.
                SelectBrowser(ArtOfTest.WebAii.Core.BrowserType.SilverlightOutOfBrowser);
            }

            // Enable/disable browser dropdown
            bool enableWeb = (!test.IsSilverlightApp || (test.IsSilverlightApp && !string.IsNullOrEmpty(test.SilverlightAppWebUrl)));
            // The four web browsers are offered for any non-Silverlight test, and for a
            // Silverlight test only when a web URL is set; removing the selected one moves the
            // selection to index 0.
            EnableBrowserSelection(ArtOfTest.WebAii.Core.BrowserType.InternetExplorer, enableWeb);
            EnableBrowserSelection(ArtOfTest.WebAii.Core.BrowserType.FireFox, enableWeb);
            EnableBrowserSelection(ArtOfTest.WebAii.Core.BrowserType.Safari, enableWeb);
            EnableBrowserSelection(ArtOfTest.WebAii.Core.BrowserType.Chrome, enableWeb);
        }

        /// <summary>
        /// Gets the required information needed for quick execution
        /// </summary>
        /// <returns></returns>
        public QuickExecutionInfo GetQuickExecutionInfo()
        {
            QuickExecutionInfo info = new QuickExecutionInfo();
           
            // For a Silverlight test the path starts as the web URL; it is overwritten with the
            // local directory if Out-Of-Browser is chosen below.
            if (((Test)Orchestrator.Current.ActiveTest).IsSilverlightApp)
            {
                // For Silverlight tests, get the path from the project
                info.SilverlightApplicationPath = ((Test)Orchestrator.Current.ActiveTest).SilverlightAppWebUrl;
            }

            // Matching is by exact, case-sensitive text; any text that matches none of the four
            // names, including an empty dropdown, falls through to Internet Explorer.
            if (tsBrowser.Text.Equals(FireFoxBrowser))
            {
                info.Browser = ArtOfTest.WebAii.Core.BrowserType.FireFox;
            }
            else if (tsBrowser.Text.Equals(SafariBrowser))
            {
                info.Browser = ArtOfTest.WebAii.Core.BrowserType.Safari;
            }
            else if (tsBrowser.Text.Equals(ChromeBrowser))
            {
                info.Browser = ArtOfTest.WebAii.Core.BrowserType.Chrome;
            }
            else if (tsBrowser.Text.Equals(OutOfBrowser))
            {
                info.Browser = ArtOfTest.WebAii.Core.BrowserType.SilverlightOutOfBrowser;
                info.SilverlightApplicationPath = ((Test)Orchestrator.Current.ActiveTest).SilverlightAppLocalDirectory;
            }
            else
            {
                info.Browser = ArtOfTest.WebAii.Core.BrowserType.InternetExplorer;
            }

            int timeout = 0;
            // IsChecked is nullable; an indeterminate (null) checkbox is treated the same as
            // unchecked.
            bool? useAnnotation = tsAnnotate.IsChecked;
            if (useAnnotation.HasValue && useAnnotation.Value)
            {
                info.UseAnnotation = true;
                // A delay that fails to parse, such as "abc" or "1.5", becomes 0; a parsed
                // negative value passes through unchanged. The delay is set only when annotation
                // is on.
                if (Int32.TryParse(ExecutionDelayTimeout.Text, out timeout))
                {
                    info.ExecutionDelay = timeout;
                }
                else
                {
                    info.ExecutionDelay = 0;
                }
            }
            else
            {
                info.UseAnnotation = false;
            }

            return info;
        }

        // Private Methods (4)

        void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Without an explorer or controller, CanExecute keeps its default false, so the
            // command stays disabled.
            if (this._explorer != null && this._explorer.Controller != null)
                e.CanExecute = this._explorer.Controller.CanExecute(e.Command, e.Parameter);
        }

        void CommandBinding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            object parm = e.Parameter;

            // Closes the drop-down button that raised the command so its popup does not stay open
            // after a choice.
            RadDropDownButton ddb = e.Source as RadDropDownButton;
            if (ddb != null)
                ddb.IsOpen = false;

            // For AddGenericDescriptor the parameter arrives as a descriptor name and is replaced
            // with a new descriptor instance; an unrecognized or non-string parameter is forwarded
            // unchanged.
            if(e.Command == TestExplorerCommands.AddGenericDescriptor)
            {
                switch(e.Parameter as string)
                {
                    case "CaptureDesktopWindowActionDescriptor":
                        parm = new CaptureWindowActionDescriptor(CaptureWindowType.Desktop);
                        break;
                    case "CaptureBrowserWindowActionDescriptor":
                        parm = new CaptureWindowActionDescriptor(CaptureWindowType.Browser);
                        break;
                    case "CustomAnnotationActionDescriptor":
                        parm = new CustomAnnotationActionDescriptor();
                        break;
                    case "SleepActionDescriptor":
                        parm = new SleepActionDescriptor();
                        break;
                    case "ClearCookiesActionDescriptor":
                        parm = new ClearCookiesActionDescriptor();
                        break;
                    case "WaitForUrlActionDescriptor":

                        // Pre-fills the wait step with the active browser's URL when the web
                        // recorder is active, otherwise with placeholder text the user edits in
                        // properties.
                        IWebRecorderWindowManager webManager = Orchestrator.Current.Recorders[TestType.Web] as IWebRecorderWindowManager;
                        WaitForUrlActionDescriptor url = new WaitForUrlActionDescriptor();
                        if (webManager.IsActive)
                        {
                            url.Url = webManager.GetActiveBrowserOrNull().Url;
                        }
                        else
                        {
                            url.Url = "Enter URL in properties";
                        }

                        parm = url;
                    break;
                    case "InspectionPointActionDescriptor":
                        parm = new InspectionPointActionDescriptor();
                        break;
                }
            }



            // Every command ends up here, generic-descriptor or not, carrying the possibly
            // replaced parameter.
            if (this._explorer != null && this._explorer.Controller != null)
                this._explorer.Controller.ExecuteCommand(e.Command, parm);
        }

        private void EnableBrowserSelection(ArtOfTest.WebAii.Core.BrowserType type, bool enable)
        {
            // Get the browser key string
            string key;
            // BrowserType values other than the five listed return early and leave the dropdown
            // untouched.
            switch (type)
            {
                case BrowserType.SilverlightOutOfBrowser:
                    key = OutOfBrowser;
                    break;
                case BrowserType.InternetExplorer:
                    key = InternetExplorerBrowser;
                    break;
                case BrowserType.FireFox:
                    key = FireFoxBrowser;
                    break;
                case BrowserType.Safari:
                    key = SafariBrowser;
                    break;
                case BrowserType.Chrome:
                    key = ChromeBrowser;
                    break;
                default:
                    return;
            }
            // The Contains checks make repeated calls harmless: enabling a present item or
            // disabling an absent one does nothing, so reconfiguring never adds duplicates.
            if (enable && !tsBrowser.Items.Contains(key))
            {
                tsBrowser.Items.Add(key);
            }
            else if (!enable && tsBrowser.Items.Contains(key))
            {
                // If we are removing to current item, then re-select the first one after removing
                bool reselect = false;
                // The index must be read before removal; for example, removing "Chrome" while it
                // is selected resets the selection to the first remaining item.
                if (tsBrowser.Items.IndexOf(key) == tsBrowser.SelectedIndex)
                {
                     reselect = true;
                }

                tsBrowser.Items.Remove(key);
                
                if (reselect)
                {
                    tsBrowser.SelectedIndex = 0;
                }
            }
        }

        private void SelectBrowser(ArtOfTest.WebAii.Core.BrowserType type)
        {
            int i;

            // Unlisted types return without change; a listed name not currently in the items gives
            // -1, which clears the selection.
            switch (type)
            {
                case BrowserType.SilverlightOutOfBrowser:
                    i = tsBrowser.Items.IndexOf(OutOfBrowser);
                    break;
                case BrowserType.InternetExplorer:
                    i = tsBrowser.Items.IndexOf(InternetExplorerBrowser);
                    break;
                case BrowserType.FireFox:
                    i = tsBrowser.Items.IndexOf(FireFoxBrowser);
                    break;
                case BrowserType.Safari:
                    i = tsBrowser.Items.IndexOf(SafariBrowser);
                    break;
                case BrowserType.Chrome:
                    i = tsBrowser.Items.IndexOf(ChromeBrowser);
                    break;
                default:
                    return;
            }
            tsBrowser.SelectedIndex = i;
        }

        #endregion Methods

        public TestExplorerContainer()
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates _explorer from the XAML; the
            // controller then keeps a reference to this container.
            this._explorer.Controller.RegisterContainer(this);
        }

        public void ProjectClosed(ProjectClosedEventArg e)
        {

        }

        public void TestSelected(TestEventArg e)
        {

        }
    }
}
