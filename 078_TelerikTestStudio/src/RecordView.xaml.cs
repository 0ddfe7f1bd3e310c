using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.Windows.Controls;
using WinForms = System.Windows.Forms;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for RecordView.xaml
    /// </summary>
    public partial class RecordView : UserControl, IStandaloneView, ArtOfTest.WebAii.Design.UI.IRecordView
    {
        private WinForms.PropertyGrid _propertyGrid;
        private StandaloneHost _host;

        private Test _selectedTest;

        public RecordView()
        {
            InitializeComponent();
            this._propertyGrid = new WinForms.PropertyGrid();
            this.PropertiesUI.Child = this._propertyGrid;
        }

        public void Initialize(ArtOfTest.WebAii.Design.ProjectModel.StandaloneHost host)
        {
            this._host = host;
            this.ElementsContainer.Content = this._host.Orchestrator.ElementsExplorer;
            this._host.TestSelected += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TestEventArg>(host_TestSelected);
            this._host.TestClosed += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TestEventArg>(_host_TestClosed);
            this._host.TestDeleted += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.DeleteTestEventArg>(_host_TestDeleted);
            this._host.ProjectClosed += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg>(_host_ProjectClosed);
            this._host.Orchestrator.ShowObjectProperties += new EventHandler<ArtOfTest.Common.GenericEventArgs<object>>(Orchestrator_ShowObjectProperties);
            this._propertyGrid.PropertyValueChanged += new WinForms.PropertyValueChangedEventHandler(_propertyGrid_PropertyValueChanged);
        }

        private void _propertyGrid_PropertyValueChanged(object s, WinForms.PropertyValueChangedEventArgs e)
        {
            var target = (s as WinForms.PropertyGrid).SelectedObject;

            if (target is FindExpressionElement)
            {
                if (e.ChangedItem.Label == "FriendlyName")
                {
                    //Spaces are good to have constrols names but bad for elements since the element variable needs to compile.
                    //Is was deteted that the element have a space so that a special description is required to keep he user informed.
                    var newValue = e.ChangedItem.Value.ToString();
                    var validValue = CodeGenerator.GetValidVariableName(newValue);

                    // The warning is advisory; the entered name is kept unchanged.
                    if (!String.Equals(validValue, newValue))
                    {
                        var message = "We detected a space or a special character in the element friendly name. The name is used in steps converted to code. To avoid conflicts with other element friendly names it is safer to use ‘_’ instead of spaces or special characters.";
                        MessageBoxes.ShowWarningDialog(message);
                    }
                }
            }            
        }

        #region ICommandHandler
        /// <summary>
        /// The current command handler contract (ICommandHandler): routed to the older form below, with the
        /// command's source as its argument.
        /// </summary>
        public void HandleCommand(System.Windows.Input.RoutedCommand command, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            HandleCommand((System.Windows.Input.ICommand)command, e == null ? null : e.OriginalSource);
        }

        public bool CanExecute(System.Windows.Input.RoutedCommand command, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            return CanExecute((System.Windows.Input.ICommand)command);
        }

        public void HandleCommand(System.Windows.Input.ICommand command, object commandArgs)
        {
        }

        /// <summary>
        /// Returns false for every command, so this view handles none, and HandleCommand does
        /// nothing.
        /// </summary>
        public bool CanExecute(System.Windows.Input.ICommand command)
        {
            return false;
        }        
        #endregion

        #region Events

        void _host_TestDeleted(object sender, ArtOfTest.WebAii.Design.EventArguments.DeleteTestEventArg e)
        {
            var pkg = _host.Orchestrator.Packages[e.Test.TestType];
            pkg.TestDeleted(e);
            //if deleting the current test
            if (e.Test.Equals(_selectedTest))
            {
                this.UnloadPackageChrome(pkg);
            }
        }

        void _host_TestClosed(object sender, ArtOfTest.WebAii.Design.EventArguments.TestEventArg e)
        {
            var pkg = _host.Orchestrator.Packages[e.Test.TestType];
            pkg.TestClosed(e);
            // Unloading touches only items tagged with this test type, so closing a test of
            // another type leaves the ribbon unchanged.
            this.UnloadPackageChrome(pkg);
        }

        void _host_ProjectClosed(object sender, ArtOfTest.WebAii.Design.EventArguments.ProjectClosedEventArg e)
        {
            // Without a selected test, no package is notified and the ribbon is left unchanged.
            if (_selectedTest != null)
            {
                var pkg = _host.Orchestrator.Packages[this._selectedTest.TestType];
                pkg.ProjectClosed(e);
                this.UnloadPackageChrome(pkg);
            }
        }

        private void host_TestSelected(object sender, ArtOfTest.WebAii.Design.EventArguments.TestEventArg e)
        {
            var pkg = _host.Orchestrator.Packages[e.Test.TestType];
            //we need to tell the code service what editor to use.
            _host.CodeService.CodeEditor = pkg.CodeEditor;
            this.LoadPackageChrome(pkg);
            pkg.TestSelected(e);

            
        }

        private void Orchestrator_ShowObjectProperties(object sender, ArtOfTest.Common.GenericEventArgs<object> e)
        {
            // A null value leaves the grid empty.
            this._propertyGrid.SelectedObject = e.Value;
        }

        private void TestGripper_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //We are manipulating the width and not using visibility propery so the splitter works as expected.
            //The splitter has workign only with columns more than parts.
            if (this.MainGrid.ColumnDefinitions[2].Width.Value == 0)
            {
                this.MainGrid.ColumnDefinitions[2].Width = new System.Windows.GridLength(350);
            }
            else
            {
                this.MainGrid.ColumnDefinitions[2].Width = new System.Windows.GridLength(0);
            }
        }

        private void LoadPackageChrome(ITestStudioPkg pkg)
        {
            var mainRibbonBar = ((Telerik.TestStudio.MainWindow)this._host.UIInteraction).mainRibbonBar;
            // Assumes the record tab sits at index 1 and the help tab is the last ribbon item.
            var recordTab = mainRibbonBar.Items[1] as RadRibbonTab;
            var helpTab = mainRibbonBar.Items[mainRibbonBar.Items.Count - 1] as RadRibbonTab;
            //If the tag is null then this is the original record tab and it is removed always, 
            //if not its removed only if the language is different.
            if (String.Equals(recordTab.Tag as String, pkg.TestType.ToString()) == false)
            {
                mainRibbonBar.Items.RemoveAt(1);
                mainRibbonBar.Items.Insert(1, pkg.RecordRibbonBar);
            }

            var helpButton = pkg.HelpButton;
            if (helpButton != null)
            {
                // The package help button, when present, is kept as the last item of the third
                // group on the help tab.
                var group = helpTab.Items[2] as RadRibbonGroup;
                var groupCount = group.Items.Count;
                var button = group.Items[groupCount - 1] as RadRibbonButton;

                // A button without a Tag is a built-in support button, so the package button is
                // added after it. A button tagged with another type is swapped out, and one of the
                // same type is left in place.
                if (button.Tag == null)
                {
                    //Support is empty
                    group.Items.Add(helpButton);
                }
                else if((button.Tag as String).Equals(pkg.TestType.ToString()) == false)
                {
                    //support has buttons
                    group.Items.RemoveAt(groupCount - 1);
                    group.Items.Add(helpButton);
                }
            }
        }

        private void UnloadPackageChrome(ITestStudioPkg pkg)
        {
            var parent = (Telerik.TestStudio.MainWindow)this._host.UIInteraction;
            var mainRibbonBar = parent.mainRibbonBar;
            var recordTab = mainRibbonBar.Items[1] as RadRibbonTab;
            var helpTab = mainRibbonBar.Items[mainRibbonBar.Items.Count - 1] as RadRibbonTab;
            // Only a tab tagged with this package's test type is removed and replaced by
            // BlankRecordTab at index 1; another package's tab stays.
            if (String.Equals(recordTab.Tag as String, pkg.TestType.ToString()) == true)
            {
                mainRibbonBar.Items.Remove(recordTab);
                mainRibbonBar.Items.Insert(1, parent.BlankRecordTab);
            }

            var helpButton = pkg.HelpButton;
            if (helpButton != null)
            {
                var group = helpTab.Items[2] as RadRibbonGroup;
                // Here groupCount is the last index, not the count as in LoadPackageChrome.
                var groupCount = group.Items.Count - 1;
                var button = group.Items[groupCount] as RadRibbonButton;

                // An untagged button is built in and is never removed here.
                if (button.Tag != null && (button.Tag as String).Equals(pkg.TestType.ToString()) == true)
                {
                    group.Items.RemoveAt(groupCount);
                }
            }
        }
        #endregion

        #region Properties

        public RadTileViewItem Container
        {
            get { return TestContainer; }
        }

        public ArtOfTest.WebAii.Design.ProjectModel.IUIProject Host
        {
            get { return this._host; }
        }

        public ArtOfTest.WebAii.Design.ProjectModel.Test SelectedTest
        {
            get { return this._selectedTest; }
            set { this._selectedTest = value; }
        }

        public WinForms.PropertyGrid PropertyGrid
        {
            get { return this._propertyGrid; }
        }

        ArtOfTest.Common.Design.ProjectModel.TestBase ArtOfTest.WebAii.Design.UI.IRecordView.SelectedTest
        {
            get { return this._selectedTest; }
            set { this._selectedTest = value as Test; }
        }

        /// <summary>
        /// When true, SwitchPackage leaves the ribbon's package tab as it is.
        /// </summary>
        public bool SuppressTestPackageCommands { get; set; }

        /// <summary>
        /// Puts the package's record tab (and help button) of this test type on the ribbon.
        /// </summary>
        public void SwitchPackage(ArtOfTest.Common.Design.Extensibility.TestType testType)
        {
            if (!SuppressTestPackageCommands)
            {
                this.LoadPackageChrome(_host.Orchestrator.Packages[testType]);
            }
        }

        /// <summary>
        /// Shows the content (the package's steps, storyboard or data panel) in the test container.
        /// </summary>
        public void UpdateContent(object content)
        {
            this.TestContainer.Content = content;
        }

        /// <summary>
        /// The elements are kept in the selected test: they have unsaved changes while the test has.
        /// </summary>
        public bool HasDirtyElements()
        {
            return this._selectedTest != null && this._selectedTest.IsDirty;
        }

        #endregion
    }
}
