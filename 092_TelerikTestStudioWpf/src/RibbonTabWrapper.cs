/*
 * Builds a ribbon tab and a help button from control templates in a packed XAML resource
 * dictionary and exposes named controls inside the tab as properties. The split button's drop-down
 * is rebuilt on each open: one menu item per running instance of the active test's WPF
 * application, then an item to launch a new one. Project and test events turn the annotation and
 * delay controls off and on. GetQuickExecutionInfo reads those two controls, and PreviewCommand
 * keeps the three view toggles mutually exclusive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Silverlight;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.RibbonView;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Wpf;
using System.Windows.Media.Imaging;
using ArtOfTest.WebAii.Design.EventArguments;

namespace Telerik.TestStudio.Wpf
{
    internal class RibbonTabWrapper : ITestExplorerContainer
    {
        /// <summary>
        /// Every field is set once, in the constructor.
        /// </summary>
        private Telerik.Windows.Controls.RadRibbonButton _helpDebugRecord;
        private RadRibbonTab _ribbonTab;
        private RadRibbonToggleButton _viewSteps, _viewData, _viewStoryboard;
        private RadRibbonSplitButton _splitButton;
        private RadRibbonToggleButton _annotationButton;
        private RadRibbonComboBox _executionDelayTimeout;

        public RadRibbonTab RibbonTab { get { return _ribbonTab; } }
        public RadRibbonButton HelpButton { get { return _helpDebugRecord; } }
        public RadRibbonToggleButton ViewSteps { get { return _viewSteps; } }
        public RadRibbonToggleButton ViewData { get { return _viewData; } }
        public RadRibbonToggleButton ViewStoryboard { get { return _viewStoryboard; } }
        public RadRibbonSplitButton SplitButton { get { return _splitButton; } }
        public RadRibbonToggleButton AnnotationButton { get { return _annotationButton; } }
        public RadRibbonComboBox ExecutionDelayTimeout { get { return _executionDelayTimeout; } }

        public RibbonTabWrapper()
        {
            ResourceDictionary resources = new ResourceDictionary();
            resources.Source = new Uri("pack://application:,,,/Telerik.TestStudio.Wpf;component/QA/XamlControlTemplates.xaml");

            // The tab must be loaded before the lines below, since the toggles, combo box and
            // split button are looked up by name inside it.
            _ribbonTab = (resources["RibbonTab"] as System.Windows.Controls.ControlTemplate).LoadContent() as RadRibbonTab;
            _helpDebugRecord = (resources["HelpButton"] as System.Windows.Controls.ControlTemplate).LoadContent() as Telerik.Windows.Controls.RadRibbonButton;
            _viewSteps = _ribbonTab.FindName("ViewSteps") as RadRibbonToggleButton;
            _viewData = _ribbonTab.FindName("ViewData") as RadRibbonToggleButton;
            _viewStoryboard = _ribbonTab.FindName("ViewStoryboard") as RadRibbonToggleButton;
            _annotationButton = _ribbonTab.FindName("AnnotationButton") as RadRibbonToggleButton;
            _executionDelayTimeout = _ribbonTab.FindName("ExecutionDelayTimeout") as RadRibbonComboBox;
            // The split button is found under the name "ieInstances", not by its property name.
            _splitButton = _ribbonTab.FindName("ieInstances") as RadRibbonSplitButton;
            // Attached once here, so the drop-down menu is built again on every opening rather
            // than once.
            _splitButton.DropDownOpening += RadRibbonSplitButton_DropDownOpening;
        }

        /// <summary>
        /// Only the annotation toggle and delay combo are switched; the view toggles and split
        /// button are left as they are.
        /// </summary>
        private void ToggleStaticButtons(bool enable)
        {
            AnnotationButton.IsEnabled = enable;
            ExecutionDelayTimeout.IsEnabled = enable;
        }
        /// <summary>
        /// When the active test has no WPF application path, the drop-down is closed and the
        /// configuration dialog is shown instead of a menu. Otherwise the WPF recorder is asked for
        /// instances of the expanded path, each a pair of process view model and flag.
        /// </summary>
        private void RadRibbonSplitButton_DropDownOpening(object sender, RoutedEventArgs e)
        {
            RadRibbonSplitButton button = sender as RadRibbonSplitButton;
            if (string.IsNullOrEmpty(((ArtOfTest.WebAii.Design.ProjectModel.Test)Orchestrator.Current.ActiveTest).WpfAppPath))
            {
                button.IsOpen = false;
                ConfigureApplication config = new ConfigureApplication((ArtOfTest.WebAii.Design.ProjectModel.Test)Orchestrator.Current.ActiveTest);
                ModalWindow.Show(config, null);
                return;
            }

            ImageConverter converter = new ImageConverter();

            List<RadMenuItem> children = Orchestrator.Current.Recorders[TestType.Wpf]
                .GetRunningApplicationInstances(((ArtOfTest.WebAii.Design.ProjectModel.Test)Orchestrator.Current.ActiveTest).ExpandedWpfAppPath)
                .Select<KeyValuePair<object, bool>, RadMenuItem>((kvp) =>
                {
                    // Each item starts with the connect-recorder command, its description as
                    // tooltip, no icon and normal weight; only pairs flagged true get the record
                    // icon and an instance tooltip.
                    RibbonUICommand command = Commands.EnsureCommand(Commands.CommandId.RecordingConnectRecorder);
                    string toolTipText = command.Description;
                    string imagePath = string.Empty;
                    FontWeight weight = FontWeights.Normal;

                    ProcessViewModel item = kvp.Key as ProcessViewModel;
                    if (kvp.Value)
                    {
                        imagePath = "/Resources/Record/16/RecordingLaunchRecorder.png";
                        // Bold marks the instance whose process ID equals the recorder's active
                        // application, checked only while the recorder is active.
                        if (Orchestrator.Current.Recorders[TestType.Wpf].IsActive && Orchestrator.Current.Recorders[TestType.Wpf].Manager.ActiveApplication.Pid == item.ProcessID)
                        {
                            toolTipText = "Currently active Recording Application instance.";
                            weight = FontWeights.Bold;
                        }
                        else
                        {
                            toolTipText = "Activate this Recording Application instance.";
                        }
                    }

                    // CommandParameter carries the process ID, so the command learns which
                    // instance was picked.
                    return new RadMenuItem()
                    {
                        FontWeight = weight,
                        Command = command,
                        ToolTip = toolTipText,
                        CommandParameter = item.ProcessID,
                        Header = item.DisplayText,
                        Icon = converter.Convert(imagePath, typeof(BitmapImage), null, null)
                    };
                }).ToList();


            // Appended last and added on every opening, even when no instances are running.
            RibbonUICommand launchRecorder = Commands.EnsureCommand(Commands.CommandId.RecordingLaunchNewRecorder);
            children.Add(new RadMenuItem()
            {
                Command = launchRecorder,
                ToolTip = launchRecorder.Description,
                Header = "Launch new recording application instance"
            });

            // Replaces whatever menu the previous opening built.
            button.DropDownContent = new RadContextMenu() { ItemsSource = children };
        }

        public void ProjectClosed(ProjectClosedEventArg e)
        {
            ToggleStaticButtons(false);
        }

        public void TestSelected(TestEventArg e)
        {
            ToggleStaticButtons(true);
        }


        public void ConfigureContainerForTest(ArtOfTest.WebAii.Design.ProjectModel.Test test)
        { }


        /// <summary>
        /// With annotation off, UseAnnotation is false and ExecutionDelay keeps the default that
        /// QuickExecutionInfo gives it. With annotation on, the combo text sets the delay: "500"
        /// gives 500, while "abc" or empty gives 0. IsChecked is a nullable bool, so null counts as
        /// off.
        /// </summary>
        public QuickExecutionInfo GetQuickExecutionInfo()
        {
            QuickExecutionInfo info = new QuickExecutionInfo();

            info.Browser = ArtOfTest.WebAii.Core.BrowserType.NativeApp;
            int executionDelay = 0;
            // check annotation mode is on
            if (AnnotationButton.IsChecked == true)
            {
                info.UseAnnotation = true;
                if (int.TryParse(ExecutionDelayTimeout.Text, out executionDelay))
                {
                    info.ExecutionDelay = executionDelay;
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

        public ITestExplorerView TestExplorerView
        {
            // Throws on every read.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The matching view toggle is checked and the other two are cleared by chained assignment;
        /// any other command leaves all three unchanged.
        /// </summary>
        public void PreviewCommand(System.Windows.Input.RoutedUICommand command)
        {
            if (command == Commands.ViewSteps)
            {
                ViewSteps.IsChecked = true;
                ViewData.IsChecked = ViewStoryboard.IsChecked = false;
            }
            else if (command == Commands.ViewStoryboard)
            {
                ViewStoryboard.IsChecked = true;
                ViewData.IsChecked = ViewSteps.IsChecked = false;
            }
            else if (command == Commands.ViewData)
            {
                ViewData.IsChecked = true;
                ViewStoryboard.IsChecked = ViewSteps.IsChecked = false;
            }
        }
    }
}
