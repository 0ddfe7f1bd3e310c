/*
 * Builds a ribbon tab for recording and running web tests from XAML control templates, exposes its
 * named controls, and keeps them in step with the active test and the browsers installed on the
 * machine. The constructor loads the templates and looks up each control by name, so every other
 * member depends on those lookups. ProjectClosed, TestSelected and ConfigureContainerForTest
 * enable, disable and select the browser radio buttons, and GetQuickExecutionInfo later reads
 * their checked state back into an execution request. The split button rebuilds its drop-down on
 * every opening from the recorder's list of running browser instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using System.Windows.Controls.Primitives;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// Acts as the test explorer container for the web ribbon. The host drives it through the
    /// interface methods at the end of the class, and it never supplies a test explorer view.
    /// </summary>
    internal class RibbonTabWrapper : ArtOfTest.WebAii.Design.UI.ITestExplorerContainer
    {
        #region Fields

        /// <summary>
        /// Comes from its own "HelpButton" template rather than from inside the tab, so it is not
        /// part of the tab's visual tree.
        /// </summary>
        private RadRibbonButton _helpDebugRecord;
        private RadRibbonTab _ribbonTab;
        private RadRibbonToggleButton _viewSteps;
        private RadRibbonToggleButton _viewData;
        private RadRibbonToggleButton _viewStoryboard;

        /// <summary>
        /// Looked up under the name "ieInstances". It is the only control whose events this class
        /// subscribes to.
        /// </summary>
        private RadRibbonSplitButton _splitButton;
        private RadRadioButton _ffButton;
        private RadRadioButton _ieButton;
        private RadRadioButton _silverlightOutOfBrowserButton;
        private RadRadioButton _safariButton;
        private RadRadioButton _chromeButton;
        private RadRibbonToggleButton _annotationButton;
        private RadRibbonComboBox _executionDelayTimeout;
        /// <summary>
        /// These three tooltips are only ever made visible, by ToggleStaticButtons, when the
        /// matching browser is missing.
        /// </summary>
        private System.Windows.Controls.ToolTip _firefoxToolTip;
        private System.Windows.Controls.ToolTip _safariToolTip;
        private System.Windows.Controls.ToolTip _chromeToolTip;

        #endregion

        #region Properties

        /// <summary>
        /// Each property returns a field that is assigned once in the constructor. A property is
        /// null if its name lookup or its `as` cast failed there.
        /// </summary>
        public RadRibbonTab RibbonTab
        {
            get
            {
                return _ribbonTab;
            }
        }

        public RadRibbonButton HelpButton
        {
            get
            {
                return _helpDebugRecord;
            }
        }

        public RadRibbonToggleButton ViewSteps
        {
            get
            {
                return _viewSteps;
            }
        }

        public RadRibbonToggleButton ViewData
        {
            get
            {
                return _viewData;
            }
        }

        public RadRibbonToggleButton ViewStoryboard
        {
            get
            {
                return _viewStoryboard;
            }
        }

        public RadRibbonSplitButton SplitButton
        {
            get
            {
                return _splitButton;
            }
        }

        public RadRadioButton FFButton
        {
            get
            {
                return _ffButton;
            }
        }

        public RadRadioButton IEButton
        {
            get
            {
                return _ieButton;
            }
        }

        public RadRadioButton SilverlightOutOfBrowserButton
        {
            get
            {
                return _silverlightOutOfBrowserButton;
            }
        }

        public RadRadioButton SafariButton
        {
            get
            {
                return _safariButton;
            }
        }

        public RadRadioButton ChromeButton
        {
            get
            {
                return _chromeButton;
            }
        }

        public RadRibbonToggleButton AnnotationButton
        {
            get
            {
                return _annotationButton;
            }
        }

        public RadRibbonComboBox ExecutionDelayTimeout
        {
            get
            {
                return _executionDelayTimeout;
            }
        }

        public System.Windows.Controls.ToolTip FirefoxToolTip
        {
            get
            {
                return _firefoxToolTip;
            }
        }

        public System.Windows.Controls.ToolTip SafariToolTip
        {
            get
            {
                return _safariToolTip;
            }
        }

        public System.Windows.Controls.ToolTip ChromeToolTip
        {
            get
            {
                return _chromeToolTip;
            }
        }

        #endregion

        /// <summary>
        /// Runs in a fixed order: the dictionary is loaded first, then the tab template is
        /// instantiated, and only then can FindName resolve the controls. Every string passed to
        /// FindName must match a name declared inside the RibbonTab template.
        /// </summary>
        public RibbonTabWrapper()
        {
            System.Windows.ResourceDictionary resourceDictionary = new System.Windows.ResourceDictionary();
            // Setting Source on the pack URI loads XamlControlTemplates.xaml from the
            // Telerik.TestStudio.Web assembly before the keys below are read.
            resourceDictionary.Source = new Uri("pack://application:,,,/Telerik.TestStudio.Web;component/QA/XamlControlTemplates.xaml");

            // LoadContent creates a new instance of the template content, so each wrapper owns its
            // own tab and controls.
            _ribbonTab = (resourceDictionary["RibbonTab"] as System.Windows.Controls.ControlTemplate).LoadContent() as RadRibbonTab;
            _helpDebugRecord = (resourceDictionary["HelpButton"] as System.Windows.Controls.ControlTemplate).LoadContent() as RadRibbonButton;
            _viewSteps = _ribbonTab.FindName("ViewSteps") as RadRibbonToggleButton;
            _viewData = _ribbonTab.FindName("ViewData") as RadRibbonToggleButton;
            _viewStoryboard = _ribbonTab.FindName("ViewStoryboard") as RadRibbonToggleButton;

            _safariButton = _ribbonTab.FindName("SafariButton") as RadRadioButton;
            _chromeButton = _ribbonTab.FindName("ChromeButton") as RadRadioButton;
            _ffButton = _ribbonTab.FindName("FFButton") as RadRadioButton;
            _ieButton = _ribbonTab.FindName("IEButton") as RadRadioButton;
            _silverlightOutOfBrowserButton = _ribbonTab.FindName("SilverlightOutOfBrowserButton") as RadRadioButton;
            _annotationButton = _ribbonTab.FindName("AnnotationButton") as RadRibbonToggleButton;
            _executionDelayTimeout = _ribbonTab.FindName("ExecutionDelayTimeout") as RadRibbonComboBox;

            _firefoxToolTip = _ribbonTab.FindName("firefoxToolTip") as System.Windows.Controls.ToolTip;
            _safariToolTip = _ribbonTab.FindName("safariToolTip") as System.Windows.Controls.ToolTip;
            _chromeToolTip = _ribbonTab.FindName("chromeToolTip") as System.Windows.Controls.ToolTip;

            _splitButton = _ribbonTab.FindName("ieInstances") as RadRibbonSplitButton;
            // Subscribing here means the drop-down list is rebuilt each time it opens, so it never
            // shows a stale set of browser windows.
            _splitButton.DropDownOpening += new System.Windows.RoutedEventHandler(RadRibbonSplitButton_DropDownOpening);
        }

        #region Enable/Disable RibbonTab SplitButton and RadioButton 
        /// <summary>
        /// Enables or disables one browser's radio button and then makes sure some visible button
        /// stays checked. For IE, Firefox, Safari and Chrome, the caller's enable value is forced
        /// to false when that browser is not installed. Silverlight out-of-browser has no install
        /// check.
        /// </summary>
        private void EnableBrowserSelection(BrowserType type, bool enable)
        {
            // The order of this list sets the fallback priority used below: IE first, Silverlight
            // out-of-browser last.
            List<RadRadioButton> buttons = new List<RadRadioButton>(){this.IEButton, this.FFButton,
                                                                      this.SafariButton,this.ChromeButton,
                                                                      this.SilverlightOutOfBrowserButton};
            RadRadioButton button;

            switch (type)
            {
                case BrowserType.InternetExplorer:
                    // Disable button and enable button if required.
                    button = this.IEButton;
                    if (!InstalledBrowsers.IsIEInstalled)
                    {
                        enable = false;
                    }
                    break;
                case BrowserType.FireFox:
                    button = this.FFButton;
                    if (!InstalledBrowsers.IsFireFoxInstalled)
                    {
                        enable = false;
                    }
                    break;
                case BrowserType.Safari:
                    button = this.SafariButton;
                    if (!InstalledBrowsers.IsSafariInstalled)
                    {
                        enable = false;
                    }
                    break;
                case BrowserType.Chrome:
                    if (!InstalledBrowsers.IsChromeInstalled)
                    {
                        enable = false;
                    }
                    button = this.ChromeButton;
                    break;
                case BrowserType.SilverlightOutOfBrowser:
                    button = this.SilverlightOutOfBrowserButton;
                    break;
                // Any other type returns at once, leaving every button and the current selection unchanged.
                default:
                    return;
            }

            // Disabling also unchecks the button, so a disabled button is not left as the current
            // selection.
            if (enable)
            {
                button.IsEnabled = true;
            }
            else
            {
                button.IsEnabled = false;
                button.IsChecked = false;
            }

            // Get next available button that is checked.
            RadRadioButton nextCheckedButton = buttons.FirstOrDefault(b => b.Visibility == System.Windows.Visibility.Visible && b.IsChecked == true);
            // When no visible button is checked, the first visible one in list order gets checked.
            // For example, if Firefox was checked and is now disabled and unchecked, a visible IE
            // button becomes checked. If no button is visible, nothing is checked.
            if (nextCheckedButton == null)
            {
                // Get next avail button and make it checked.
                nextCheckedButton = buttons.FirstOrDefault(b => b.Visibility == System.Windows.Visibility.Visible);
                if (nextCheckedButton != null)
                {
                    nextCheckedButton.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Checks the button for the given type and nothing else. Any type without a case leaves
        /// every button unchanged.
        /// </summary>
        private void SelectBrowser(BrowserType type)
        {
            switch (type)
            {
                case BrowserType.InternetExplorer:
                    {
                        this.IEButton.IsChecked = true;
                    }
                    break;
                case BrowserType.FireFox:
                    {
                        this.FFButton.IsChecked = true;
                    }
                    break;
                case BrowserType.Safari:
                    {
                        this.SafariButton.IsChecked = true;
                    }
                    break;
                case BrowserType.Chrome:
                    {
                        this.ChromeButton.IsChecked = true;
                    }
                    break;
                case BrowserType.SilverlightOutOfBrowser:
                    {
                        this.SilverlightOutOfBrowserButton.IsChecked = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// IE, Silverlight out-of-browser, annotation and the delay box follow the enable value
        /// alone. Firefox, Safari and Chrome are enabled only when the value is true and the
        /// browser is installed. Tooltips for missing browsers are shown even when disabling, and
        /// nothing here hides them again.
        /// </summary>
        private void ToggleStaticButtons(bool enable)
        {
            IEButton.IsEnabled = enable;

            FFButton.IsEnabled = enable && InstalledBrowsers.IsFireFoxInstalled;
            if (!InstalledBrowsers.IsFireFoxInstalled)
            {
                this.FirefoxToolTip.Visibility = System.Windows.Visibility.Visible;
            }

            SafariButton.IsEnabled = enable && InstalledBrowsers.IsSafariInstalled;
            if (!InstalledBrowsers.IsSafariInstalled)
            {
                this.SafariToolTip.Visibility = System.Windows.Visibility.Visible;
            }

            ChromeButton.IsEnabled = enable && InstalledBrowsers.IsChromeInstalled;
            if (!InstalledBrowsers.IsChromeInstalled)
            {
                this.ChromeToolTip.Visibility = System.Windows.Visibility.Visible;
            }

            SilverlightOutOfBrowserButton.IsEnabled = enable;
            AnnotationButton.IsEnabled = enable;
            ExecutionDelayTimeout.IsEnabled = enable;
        }
  
        #endregion

        #region RibbonTab Splitbutton Event

        /// <summary>
        /// Replaces the split button's drop-down content each time it is about to open.
        /// </summary>
        private void RadRibbonSplitButton_DropDownOpening(object sender, System.Windows.RoutedEventArgs e)
        {
            RadRibbonSplitButton ribbonSplitButton = sender as RadRibbonSplitButton;

            // For a Silverlight test, the menu holds one informational item with no command, and
            // the method returns before the recorder is asked for browser instances.
            if (((ArtOfTest.WebAii.Design.ProjectModel.Test)Orchestrator.Current.ActiveTest).IsSilverlightApp)
            {
                ribbonSplitButton.DropDownContent = new RadContextMenu()
                {
                    ItemsSource = new List<RadMenuItem>()
                    {
                        new RadMenuItem() { Header = "Cannot connect to existing browsers with Silverlight Out-Of-Browser tests." }
                    }
                };
                
                return;
            }

            // Maps one running instance to a menu item. The key is the browser window, and the
            // value tells whether it is a recording browser. Every item invokes the
            // connect-recorder command, with the window handle as its parameter.
            ImageConverter imageConverter = new ImageConverter();
            Func<KeyValuePair<object, bool>, RadMenuItem> convert =
                kvp =>
                {
                    RibbonUICommand command = Commands.EnsureCommand(Commands.CommandId.RecordingConnectRecorder);
                    string tip = command.Description;
                    string imageName = string.Empty;
                    System.Windows.FontWeight weight = System.Windows.FontWeights.Normal;
                    // The key must be a Win32 Window, because window.Handle and window.Caption are
                    // read below without a null check.
                    ArtOfTest.Common.Win32.Window window = kvp.Key as ArtOfTest.Common.Win32.Window;

                    // Only recording-browser entries get an icon and a specific tip. Of these, the
                    // one whose handle equals the active recorder browser's handle is shown in
                    // bold as the current one. Other entries keep an empty image name and the
                    // command's own description as their tip.
                    if (kvp.Value)
                    {
                        imageName = @"/Resources/Record/16/RecordingLaunchRecorder.png";
                        if (Orchestrator.Current.Recorder.IsActive &&
                            Orchestrator.Current.Recorder.Manager.ActiveBrowser.Window.Handle == window.Handle)
                        {
                            tip = "Currently active Recording Browser instance.";
                            weight = System.Windows.FontWeights.Bold;
                        }
                        else
                        {
                            tip = "Activate this Recording Browser instance.";
                        }
                    }

					return new RadMenuItem()
					{
						FontWeight = weight,
						Command = command,
						ToolTip = tip,
						CommandParameter = window.Handle,
						Header = window.Caption,
						Icon = imageConverter.Convert(imageName, typeof(System.Windows.Media.Imaging.BitmapImage), null, null)
					};
                };

            // Casts the recorder's instance list to a dictionary of window and flag pairs, then
            // converts each pair with the lambda above. The items keep the dictionary's
            // enumeration order.
            var menuItems =
                    ((Dictionary<object, bool>)Orchestrator.Current.Recorders[ArtOfTest.Common.Design.Extensibility.TestType.Web].GetRunningApplicationInstances(null))
                    .Select(convert).ToList();

            RibbonUICommand launchCommand = Commands.EnsureCommand(Commands.CommandId.RecordingLaunchNewRecorder);
            
            // The launch item is appended after the instances, so it is always last and is present
            // even when no instances are running.
            menuItems.Add(new RadMenuItem()
            {
                Command = launchCommand,
                ToolTip = launchCommand.Description,
                Header = "Launch new Recording Browser"
            });
            
            // A new context menu is built on every opening instead of the old item list being
            // updated.
            ribbonSplitButton.DropDownContent = new RadContextMenu()
            {
                ItemsSource = menuItems
            };
        }

        #endregion

        #region RibbonTab Related Interface Implementation

        /// <summary>
        /// Closing a project disables the browser buttons, the annotation toggle and the delay box,
        /// without changing which button is checked.
        /// </summary>
        public void ProjectClosed(ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg e)
        {
            ToggleStaticButtons(false);
        }

        /// <summary>
        /// Selecting a test re-enables these controls, subject to the install checks in
        /// ToggleStaticButtons.
        /// </summary>
        public void TestSelected(ArtOfTest.WebAii.Design.EventArguments.TestEventArg e)
        {
            ToggleStaticButtons(true);
        }


        /// <summary>
        /// Silverlight out-of-browser is configured first so that its selection already exists when
        /// the web browsers are disabled and the fallback runs. For example, a Silverlight test
        /// with a local directory, record-local set and no web URL enables and checks the
        /// out-of-browser button. It then disables and unchecks IE, Firefox, Safari and Chrome, and
        /// the fallback finds the out-of-browser button already checked.
        /// </summary>
        public void ConfigureContainerForTest(ArtOfTest.WebAii.Design.ProjectModel.Test test)
        {
            bool isSilverlightOutOfBrowserTest = test.IsSilverlightApp && !string.IsNullOrEmpty(test.SilverlightAppLocalDirectory);
            EnableBrowserSelection(BrowserType.SilverlightOutOfBrowser, isSilverlightOutOfBrowserTest);
            if (isSilverlightOutOfBrowserTest && test.SilverlightAppRecordLocal)
            {
                // Make Silverlight the default selection.
                SelectBrowser(BrowserType.SilverlightOutOfBrowser);
            }

            // The web browsers are enabled for any non-Silverlight test, or for a Silverlight test
            // that has a web URL.
            bool isWebTest = !test.IsSilverlightApp || (test.IsSilverlightApp && !string.IsNullOrEmpty(test.SilverlightAppWebUrl));
            // Configure Browser Radio Buttons. 
            EnableBrowserSelection(BrowserType.InternetExplorer, isWebTest);
            EnableBrowserSelection(BrowserType.FireFox, isWebTest);
            EnableBrowserSelection(BrowserType.Safari, isWebTest);
            EnableBrowserSelection(BrowserType.Chrome, isWebTest);
        }

        /// <summary>
        /// Turns the ribbon's current state into an execution request for the active test.
        /// </summary>
        public ArtOfTest.WebAii.Design.UI.QuickExecutionInfo GetQuickExecutionInfo()
        {
            // Build dummy execution info.
            ArtOfTest.WebAii.Design.UI.QuickExecutionInfo info = new ArtOfTest.WebAii.Design.UI.QuickExecutionInfo();

            // Applications
            if (((ArtOfTest.WebAii.Design.ProjectModel.Test)Orchestrator.Current.ActiveTest).IsSilverlightApp)
            {
                // For a Silverlight test, the web URL is set first. It is replaced by the local
                // directory below if the out-of-browser button is checked.
                info.SilverlightApplicationPath = ((ArtOfTest.WebAii.Design.ProjectModel.Test)Orchestrator.Current.ActiveTest).SilverlightAppWebUrl;
            }

            // Buttons are tested in the order Firefox, Safari, Chrome, then Silverlight
            // out-of-browser, and the first one checked wins. A null IsChecked counts as
            // unchecked. If none is checked, IE is chosen even when IE is unchecked or disabled.
            if (this.FFButton.IsChecked != null && this.FFButton.IsChecked.Value)
            {
                info.Browser = BrowserType.FireFox;
            }
            else if (this.SafariButton.IsChecked != null && this.SafariButton.IsChecked.Value)
            {
                info.Browser = BrowserType.Safari;
            }
            else if (this.ChromeButton.IsChecked != null && this.ChromeButton.IsChecked.Value)
            {
                info.Browser = BrowserType.Chrome;
            }
            else if (this.SilverlightOutOfBrowserButton.IsChecked != null && this.SilverlightOutOfBrowserButton.IsChecked.Value)
            {
                info.Browser = BrowserType.SilverlightOutOfBrowser;
                info.SilverlightApplicationPath = ((ArtOfTest.WebAii.Design.ProjectModel.Test)Orchestrator.Current.ActiveTest).SilverlightAppLocalDirectory;
            }
            else
            {
                info.Browser = BrowserType.InternetExplorer;
            }

            // Annotation
            int annotationDelay = 0;
            // The delay is used only while annotation is toggled on. In that case, delay text that
            // does not parse as an integer, such as an empty box, gives a delay of 0. When
            // annotation is off, ExecutionDelay is not assigned.
            if (this.AnnotationButton.IsChecked != null && this.AnnotationButton.IsChecked.Value)
            {
                info.UseAnnotation = true;
                if (int.TryParse(this.ExecutionDelayTimeout.Text, out annotationDelay))
                {
                    info.ExecutionDelay = annotationDelay;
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

        /// <summary>
        /// Every read throws NotSupportedException, so callers must not ask this container for a
        /// view.
        /// </summary>
        public ArtOfTest.WebAii.Design.UI.ITestExplorerView TestExplorerView
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Called at the very beginning of main windows command handling.
        /// </summary>
        public void PreviewCommand(System.Windows.Input.RoutedUICommand command)
        {
            // Keeps the three view toggles mutually exclusive: the toggle matching the command is
            // checked and the other two are cleared. Any other command leaves all three as they
            // are.
            if (command == Commands.ViewSteps)
            {
                _viewSteps.IsChecked = true;
                _viewData.IsChecked = _viewStoryboard.IsChecked = false;
            }
            else if (command == Commands.ViewStoryboard)
            {
                _viewStoryboard.IsChecked = true;
                _viewData.IsChecked = _viewSteps.IsChecked = false;
            }
            else if (command == Commands.ViewData)
            {
                _viewData.IsChecked = true;
                _viewStoryboard.IsChecked = _viewSteps.IsChecked = false;
            }
        }

        #endregion // ITestExplorerContainer
    }
}
