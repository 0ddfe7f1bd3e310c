/*
 * Hosts the test explorer view beside a quick-run toolbar made of a browser combo box, an annotate
 * toggle and a delay text box. The constructor registers the container with the explorer's
 * controller, and the toolbar's routed commands are passed to that controller to decide whether
 * they are enabled and to run them. ConfigureContainerForTest adds or removes browser names in the
 * combo box from the test's Silverlight settings. GetQuickExecutionInfo later turns the combo box
 * text, the toggle and the delay text into a QuickExecutionInfo for the active test.
 */
using System.Windows.Controls;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Windows.Controls;
using System;
using System.Windows.Input;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for TestExplorerContainer.xaml
    /// </summary>
    public partial class TestExplorerContainer : UserControl, ITestExplorerContainer
    {
        #region Constants

        /// <summary>
        /// These strings are the combo box items and also the text that GetQuickExecutionInfo
        /// matches against, so changing one changes both what is shown and what is recognized.
        /// </summary>
        private const string OutOfBrowser = "Out-Of-Browser";
        private const string InternetExplorerBrowser = "Internet Explorer";
        private const string FireFoxBrowser = "Firefox";
        private const string SafariBrowser = "Safari";
        private const string ChromeBrowser = "Chrome";


        #endregion // Constants

        /// <summary>
        /// Default constructor
        /// </summary>
        public TestExplorerContainer()
        {
            InitializeComponent();
            // InitializeComponent must run first because _explorer comes from the XAML; without it
            // this line would hit a null field.
            _explorer.Controller.RegisterContainer(this);
        }

        #region events
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // When the explorer or its controller is missing, CanExecute keeps its default of
            // false, so the command stays disabled.
            if (_explorer != null && _explorer.Controller != null)
            {
                e.CanExecute = _explorer.Controller.CanExecute(e.Command, e.Parameter);
            }
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // A command raised from a drop-down button closes that drop-down first, so the menu
            // does not stay open after a choice.
            RadDropDownButton par = e.Source as RadDropDownButton;
            if (par != null)
            {
                par.IsOpen = false;
            }

            if (_explorer != null && _explorer.Controller != null)
            {
                _explorer.Controller.ExecuteCommand(e.Command, e.Parameter);
            }
        }
        #endregion // events

        #region properties

        /// <summary>
        /// UI Interface for the Test Explorer portion of the container.
        /// </summary>
        public ITestExplorerView TestExplorerView { get { return _explorer; } }

        #endregion properties

        /// <summary>
        /// Offers the browsers the test runs in: Out-Of-Browser for a Silverlight test with a local directory (selected
        /// when it records locally), the web browsers unless the test is a Silverlight test without a web address.
        /// </summary>
        public void ConfigureContainerForTest(Test test)
        {
            bool outOfBrowser = test.IsSilverlightApp && !string.IsNullOrEmpty(test.SilverlightAppLocalDirectory);
            EnableBrowserSelection(BrowserType.SilverlightOutOfBrowser, outOfBrowser);
            // Out-of-Browser is selected only when the test records locally; otherwise the current
            // selection is left alone.
            if (outOfBrowser && test.SilverlightAppRecordLocal)
            {
                SelectBrowser(BrowserType.SilverlightOutOfBrowser);
            }

            // A non-Silverlight test always counts as web. For example, a Silverlight test with a
            // local directory but no web address keeps only Out-Of-Browser, and the four web
            // browsers are removed.
            bool isWebTest = !test.IsSilverlightApp || !string.IsNullOrEmpty(test.SilverlightAppWebUrl);
            EnableBrowserSelection(BrowserType.InternetExplorer, isWebTest);
            EnableBrowserSelection(BrowserType.FireFox, isWebTest);
            EnableBrowserSelection(BrowserType.Safari, isWebTest);
            EnableBrowserSelection(BrowserType.Chrome, isWebTest);
        }

        // The container's toolbar does not change when the project closes or a test is selected: the test explorer's
        // controller follows the active test.
        public void ProjectClosed(ProjectClosedEventArg e)
        {
        }

        public void TestSelected(TestEventArg e)
        {
        }

        #region browsers
        /// <summary>
        /// Enables or disable a browser in the combo box
        /// </summary>
        public void EnableBrowserSelection(BrowserType type, bool enable)
        {
            string typeStr = string.Empty;

            switch (type)
            {
                case BrowserType.SilverlightOutOfBrowser:
                    typeStr = OutOfBrowser;
                    break;
                case BrowserType.InternetExplorer:
                    typeStr = InternetExplorerBrowser;
                    break;
                case BrowserType.FireFox:
                    typeStr = FireFoxBrowser;
                    break;
                case BrowserType.Safari:
                    typeStr = SafariBrowser;
                    break;
                case BrowserType.Chrome:
                    typeStr = ChromeBrowser;
                    break;
                default:
                    // An unlisted browser type returns without touching the list.
                    return;
            }

            if (enable)
            {
                // The Contains check keeps each name in the list at most once. Add appends to the
                // end, so the item order follows the order of enable calls.
                if (!tsBrowser.Items.Contains(typeStr))
                {
                    tsBrowser.Items.Add(typeStr);
                }
            }
            else
            {
                if (tsBrowser.Items.Contains(typeStr))
                {
                    bool selectSelf = false;
                    // The selected position is read before Remove because the index no longer
                    // points to that item afterwards. If the removed item was selected, the
                    // selection moves to the first remaining item.
                    if (tsBrowser.Items.IndexOf(typeStr) == tsBrowser.SelectedIndex)
                    {
                        selectSelf = true;
                    }

                    tsBrowser.Items.Remove(typeStr);

                    if (selectSelf)
                    {
                        tsBrowser.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Selects a browser from the list (if the browser is in the list)
        /// </summary>
        public void SelectBrowser(BrowserType type)
        {            
            int index;

            switch (type)
            {
                case BrowserType.SilverlightOutOfBrowser:
                    // IndexOf gives -1 when the name is not in the list, and that -1 is assigned
                    // to SelectedIndex unchanged.
                    index = tsBrowser.Items.IndexOf(OutOfBrowser);
                    break;
                case BrowserType.InternetExplorer:
                    index = tsBrowser.Items.IndexOf(InternetExplorerBrowser);
                    break;
                case BrowserType.FireFox:
                    index = tsBrowser.Items.IndexOf(FireFoxBrowser);
                    break;
                case BrowserType.Safari:
                    index = tsBrowser.Items.IndexOf(SafariBrowser);
                    break;
                case BrowserType.Chrome:
                    index = tsBrowser.Items.IndexOf(ChromeBrowser);
                    break;
                default:
                    return;
            }

            // select it
            tsBrowser.SelectedIndex = index;
        }
        #endregion


        public QuickExecutionInfo GetQuickExecutionInfo()
        {
            QuickExecutionInfo info = new QuickExecutionInfo();

            // The active test comes from the Orchestrator, not from the explorer view, and the
            // cast requires it to be a Test.
            Test activeTest = (Test)Orchestrator.Current.ActiveTest;
            if (activeTest.IsSilverlightApp)
            {
                // The web address set here is replaced by the local directory when Out-Of-Browser
                // is chosen below.
                info.SilverlightApplicationPath =
                activeTest.SilverlightAppWebUrl;
            }

            // The match is on the displayed text. Any text not listed, including empty text, falls
            // through to Internet Explorer.
            if (tsBrowser.Text.Equals(FireFoxBrowser))
            {
                info.Browser = BrowserType.FireFox;
            }
            else if (tsBrowser.Text.Equals(SafariBrowser))
            {
                info.Browser = BrowserType.Safari;
            }
            else if (tsBrowser.Text.Equals(ChromeBrowser))
            {
                info.Browser = BrowserType.Chrome;
            }
            else if (tsBrowser.Text.Equals(OutOfBrowser))
            {
                info.Browser = BrowserType.SilverlightOutOfBrowser;
                // the local dir of the app
                info.SilverlightApplicationPath =
                    activeTest.SilverlightAppLocalDirectory;
            }
            else
            {
                info.Browser = BrowserType.InternetExplorer;
            }

            int delay = 0;

            // IsChecked is nullable, so an indeterminate toggle counts as unchecked.
            if (tsAnnotate.IsChecked == true)
            {
                info.UseAnnotation = true;
                // The delay is read only when annotating. For example, "500" gives 500 and "abc"
                // gives 0. Without annotation, ExecutionDelay is not set here.
                if (int.TryParse(ExecutionDelayTimeout.Text, out delay))
                {
                    info.ExecutionDelay = delay;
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
    }
}
