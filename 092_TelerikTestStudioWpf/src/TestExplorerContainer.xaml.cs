/*
 * Hosts the WPF test explorer view and forwards its commands to the explorer's controller, with
 * which the container registers itself on construction. Routed command bindings pass each
 * can-execute query straight to the controller. On execution they close any drop-down button that
 * issued the command, and they turn a descriptor name string into a new step descriptor before
 * handing the command on. GetQuickExecutionInfo builds quick-run settings for a native application
 * from the annotation check box and the delay text.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Wpf.Descriptors;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// Interaction logic for TestExplorerContainer.xaml
    /// </summary>
    public partial class TestExplorerContainer : UserControl, ITestExplorerContainer
    {
        #region Constructor

        public TestExplorerContainer()
        {
            InitializeComponent();
            // Must come after InitializeComponent, because _explorer is assigned from the XAML
            // there and is null before it.
            _explorer.Controller.RegisterContainer(this);
        }
        #endregion

        #region ITestExplorerContainer Members

        public void ProjectClosed(ProjectClosedEventArg e)
        {
        }

        public void TestSelected(TestEventArg e)
        {
        }

        public ITestExplorerView TestExplorerView
        {
            get { return _explorer; }
        }

        public void ConfigureContainerForTest(Test test)
        {
        }

        public QuickExecutionInfo GetQuickExecutionInfo()
        {
            // Quick runs always target a native application, not a browser.
            QuickExecutionInfo info = new QuickExecutionInfo { Browser = BrowserType.NativeApp };

            int delaySeconds = 0;

            // True only when the annotate box is checked; a null or unchecked state turns
            // annotation off and leaves ExecutionDelay untouched.
            if (tsAnnotate.IsChecked.GetValueOrDefault() && tsAnnotate.IsChecked.HasValue)
            {
                info.UseAnnotation = true;

                // The delay text is parsed as an integer: "5" gives 5 and "-3" gives -3, while
                // "2.5" or empty text fails to parse and gives 0.
                if (int.TryParse(ExecutionDelayTimeout.Text, out delaySeconds))
                {
                    info.ExecutionDelay = delaySeconds;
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
        /// Called by the framework whenever a command is about to be executed. Use this to allow/disallow execution
        /// of a command. The decision is made by the test explorer controller.
        /// </summary>
        private void CommandBinding_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // If the explorer or its controller is missing, CanExecute keeps its default of false,
            // so the command stays disabled.
            if (_explorer != null && _explorer.Controller != null)
            {
                e.CanExecute = _explorer.Controller.CanExecute(e.Command, e.Parameter);
            }
        }

        /// <summary>
        /// Called by the framework whenever a command has been executed. Perform any additional logic here to get exact 
        /// behavior you want when executing commands. 
        /// </summary>
        private void CommandBinding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            object param = e.Parameter;
            // A command issued from a drop-down button closes that drop-down first, whether or not
            // the command is later passed on.
            var ddb = e.Source as Telerik.Windows.Controls.RadDropDownButton;
            if (ddb != null)
            {
                ddb.IsOpen = false;
            }

            // For AddGenericDescriptor the parameter arrives as a name string, and each known name
            // is replaced with a newly built descriptor. The two snapshot names build the same
            // descriptor type and differ only in capture target. Any other value is passed on
            // unchanged.
            if (e.Command == TestExplorerCommands.AddGenericDescriptor)
            {
                switch (e.Parameter as string)
                {
                    case "CaptureWpfDesktopSnapshotDescriptor":
                        param = new CaptureWpfWindowSnapshotDescriptor(CaptureWpfWindowType.Desktop);
                        break;
                    case "CaptureWpfWindowSnapshotDescriptor":
                        param = new CaptureWpfWindowSnapshotDescriptor(CaptureWpfWindowType.Window);
                        break;
                    case "CustomAnnotationActionDescriptor":
                        param = new CustomAnnotationActionDescriptor();
                        break;
                    case "SleepActionDescriptor":
                        param = new SleepActionDescriptor();
                        break;
                    case "InspectionPointActionDescriptor":
                        param = new InspectionPointActionDescriptor();
                        break;
                    case "ChangeWindowStateActionDescriptor":
                        param = new ChangeWindowStateActionDescriptor(ArtOfTest.WebAii.Controls.Xaml.Wpf.WindowState.Normal, string.Empty);
                        break;
                    default:
                        break;
                }
            }

            // The controller receives param, so for a known descriptor name it gets the built
            // descriptor object instead of the original string.
            if (_explorer != null && _explorer.Controller != null)
            {
                _explorer.Controller.ExecuteCommand(e.Command, param);
            }
        }
        #endregion
    }
}
