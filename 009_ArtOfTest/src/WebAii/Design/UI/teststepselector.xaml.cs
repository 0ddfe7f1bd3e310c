/*
 * Dialog content that lets the user pick test steps from a tree, filled either from element
 * descriptors or from test-as-step references. Init chooses the mode: check-box mode, where
 * picking is done only by checking items, or single-selection mode, where a selected step drives
 * the choice. Check changes and tree selections switch the OK button, and OnPrePrompt runs when a
 * button is pressed. After SetViewMode, OnPrePrompt skips validation and instead pushes the chosen
 * test and step into the orchestrator's UI context. Callers construct the dialog, call an Init
 * overload, and may call SetViewMode, which is the only place the button set is assigned.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.UI.FindExpressionBuilder;
using ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for TestStepSelector.xaml
    /// </summary>
    public partial class TestStepSelector : ModalDialogContentBase
    {
        /// <summary>
        /// Stays null unless SetViewMode assigns OK and Cancel, and GetButtons returns it
        /// unchanged.
        /// </summary>
        DialogResult[] buttons = null;
        /// <summary>
        /// When true, OnPrePrompt replaces selection validation with setting the test and step
        /// context.
        /// </summary>
        bool blockPrePromt = false;
        /// <summary>
        /// In find-expression context, a step whose descriptor has no OwnerStep is refused by
        /// OnPrePrompt and keeps OK disabled in testStepListTree_Selected.
        /// </summary>
        bool isFindExpContext = false;
        public ElementDescriptor SelectedDescriptor
        {
            get
            {
                return this.Model.SelectedDescriptor;
            }
        }
        /// <summary>
        /// Its Count decides whether OK is enabled in check-box mode.
        /// </summary>
        public List<ElementDescriptor> SelectedDescriptors
        {
            get
            {
                return this.Model.SelectedDescriptors;
            }
        }

        public TestStepSelector()
        {
            StylesLoader.LoadStylesForNonStandalone(this, new string[]
            {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml"
            });
            InitializeComponent();

            // Professional SKU uses Extended tree selection, so more than one item can be
            // selected.
            if (Orchestrator.Current.SKU == ArtOfTest.Common.Design.DesignSKU.Professional)
            {
                testStepListTree.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
            }
        }

        /// <summary>
        /// Chains to the default constructor, so styles and the tree's selection mode are set
        /// before the flag.
        /// </summary>
        public TestStepSelector(bool isFindExpressionContext)
            : this()
        {
            isFindExpContext = isFindExpressionContext;
        }

        /// <summary>
        /// Check-box mode is set up first so the model already holds the descriptors when the
        /// preselected one is forced checked.
        /// </summary>
        public void InitWithPreCheckedItem(List<ElementDescriptor> descriptors, ElementDescriptor preselectedDescriptor)
        {
            this.Init(descriptors, true);
            this.Model.SetForcedCheckSelection(preselectedDescriptor);
        }

        public void Init(List<ElementDescriptor> descriptors, bool useCheckBoxes)
        {
            this.Model.LoadForDescriptors(descriptors);
            this.Model.AllowCheckBoxSelection = useCheckBoxes;

            // In check-box mode every tree selection change is swallowed, so checking is the only
            // way to choose; the other branch enables real row selection through a container
            // style.
            if (useCheckBoxes)
            {
                testStepListTree.PreviewSelectionChanged += new SelectionChangedEventHandler(testStepListTree_PreviewSelectionChanged);
            }
            else
            {
                testStepListTree.Selected += new EventHandler<RadRoutedEventArgs>(testStepListTree_Selected);
                testStepListTree.Focusable = true;
                testStepListTree.ItemContainerStyle = (Style)this.Resources["ItemContainerStyleEnableSelection"];
            }
        }

        /// <summary>
        /// Test-as-step references always use single-selection mode.
        /// </summary>
        internal void Init(List<LightTestAsStepReference> testAsStepRefs)
        {
            this.Model.LoadForTestAsStepReferences(testAsStepRefs);
            this.Model.AllowCheckBoxSelection = false;

            testStepListTree.Selected += new EventHandler<RadRoutedEventArgs>(testStepListTree_Selected);
            testStepListTree.Focusable = true;
            testStepListTree.ItemContainerStyle = (Style)this.Resources["ItemContainerStyleEnableSelection"];
        }

        public void ApplyDataSourceFilter(string dataSourceName)
        {
            this.Model.ApplyDataSourceFilter(dataSourceName);
        }

        public void SetViewMode()
        {
            this.buttons = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
            blockPrePromt = true;
        }

        /// <summary>
        /// Returns true only after showing an error message; every other path returns false.
        /// </summary>
        public override bool OnPrePrompt(DialogResult prompt)
        {
            if (prompt == DialogResult.OK)
            {
                // Check-box mode does no validation here, because OK can only be enabled by
                // CheckBox_CheckedChanged.
                if (Model.AllowCheckBoxSelection)
                {
                    return false;
                }

                if (!this.blockPrePromt)
                {
                    if (SelectedDescriptor == null)
                    {
                        System.Windows.MessageBox.Show("Please select a step from the list.");
                        return true;
                    }

                    // Such a descriptor is refused, and the message names the selected step model
                    // when one is available.
                    if (isFindExpContext && SelectedDescriptor.OwnerStep == null)
                    {
                        var invalidStepModel = testStepListTree.SelectedItem as SelectorStepModel;
                        if (invalidStepModel != null)
                            MessageBoxes.ShowErrorDialog(string.Format("Cannot use {0} for Test Step!", invalidStepModel.FriendlyName));
                        else
                            MessageBoxes.ShowErrorDialog("Please select a step from the list.");
                        return true;
                    }
                }
                else
                {
                    // Each entry pairs a descriptor key, which may be null, with a value used to
                    // look up the test.
                    foreach (var item in Model.SelectedDescriptorsMap)
                    {
                        Test test = null;
                        AutomationStep step = null;
                        if (item.Key != null)
                        {
                            test = item.Key.OwnerTest;
                            step = item.Key.OwnerStep as AutomationStep;

                            // The descriptor has no owning test, so the step is resolved from the
                            // descriptor and its test is taken from that step.
                            if (test == null && Orchestrator.Current.Project.DataManager != null)
                            {
                                step = item.Key.GetTestStepFromDescriptor() as AutomationStep;
                                if (step != null)
                                {
                                    test = step.OwnerTest;
                                }
                            }
                        }
                        else
                        {
                            // With no descriptor, the step is found in the loaded test by the
                            // StepOrder of the step selected in the tree.
                            test = Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(item.Value, false) as Test;
                            var stepModel = testStepListTree.SelectedItem as SelectorStepModel;
                            if (test != null && (stepModel as SelectorStepModel) != null)
                            {
                                step = test.Steps.FindStepByOrder(stepModel.StepOrder) as AutomationStep;
                            }
                        }

                        // The step context is set only when both the test and the step were
                        // resolved.
                        if (test != null && step != null)
                            Orchestrator.Current.UIProject.UIInteraction.SetStepContext(step);

                        // If no test was found through the descriptor, it is looked up by the
                        // entry's value before the test context is set.
                        if (test == null)
                        {
                            test = Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(item.Value, false) as Test;
                        }

                        if (test != null)
                            Orchestrator.Current.UIProject.UIInteraction.SetTestContext(test);
                    }

                }
            }

            return false;
        }

        public override string Title
        {
            get
            {
                return "Test Step Selector";
            }
        }

        public override DialogResult[] GetButtons()
        {
            return this.buttons;
        }

        /// <summary>
        /// Only OK gets custom text; other buttons get an empty string.
        /// </summary>
        public override string OverrideButtonText(DialogResult button)
        {
            if (button == DialogResult.OK)
            {
                return "Select";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// OK starts disabled until a check or a valid selection enables it.
        /// </summary>
        public override void InitializeButtonStates()
        {
            base.OnButtonStateChanged(System.Windows.Forms.DialogResult.OK, false);
        }

        /// <summary>
        /// In check-box mode, Space toggles the focused item's check and is marked handled so the
        /// tree does not act on it.
        /// </summary>
        private void TreeNode_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Space && this.Model.AllowCheckBoxSelection)
            {
                e.Handled = true;
                RadTreeViewItem treeViewItem = e.OriginalSource as RadTreeViewItem;
                // The key may come from an element inside the item, so the code walks up to the
                // enclosing RadTreeViewItem.
                if (treeViewItem == null && e.OriginalSource is DependencyObject dependencyObject)
                {
                    treeViewItem = dependencyObject.ParentOfType<RadTreeViewItem>();
                }

                if (treeViewItem != null)
                {
                    if (treeViewItem.DataContext is SelectorTestModel)
                    {
                        SelectorTestModel model = treeViewItem.DataContext as SelectorTestModel;
                        if (model != null)
                        {
                            // The test model's check is nullable: null becomes true, and any other
                            // value flips. A step model's check is a plain bool and just flips.
                            if (model.IsChecked.HasValue)
                                model.IsChecked = !model.IsChecked.Value;
                            else
                                model.IsChecked = true;
                        }
                    }
                    else if (treeViewItem.DataContext is SelectorStepModel)
                    {
                        SelectorStepModel model = treeViewItem.DataContext as SelectorStepModel;
                        if (model != null)
                            model.IsChecked = !model.IsChecked;
                    }
                }
            }
        }

        private void CheckBox_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // OK is enabled while at least one descriptor is selected.
            base.OnButtonStateChanged(System.Windows.Forms.DialogResult.OK, (SelectedDescriptors.Count > 0));
        }

        private void testStepListTree_PreviewSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Marking the change handled keeps the tree from changing its selection in check-box
            // mode.
            e.Handled = true;
        }

        private void testStepListTree_Selected(object sender, RadRoutedEventArgs e)
        {
            // Clears IsSelected on every step of every test, so at most one step remains selected
            // afterwards.
            foreach (SelectorTestModel test in testStepListTree.Items)
            {
                foreach (SelectorStepModel step in test.StepModels)
                {
                    step.IsSelected = false;
                }
            }

            var selectedItem = e.OriginalSource as RadTreeViewItem;

            if (selectedItem != null)
            {
                // Test rows cannot be selected, and a step is selected only if it is enabled.
                if (selectedItem.DataContext is SelectorTestModel)
                {
                    selectedItem.IsSelected = false;
                }
                else
                {
                    var selectedStepItem = selectedItem.DataContext as SelectorStepModel;
                    if (selectedStepItem != null && selectedStepItem.IsEnabled)
                        selectedStepItem.IsSelected = true;
                    else
                        selectedItem.IsSelected = false;
                }
            }

            // OK is disabled unless the clicked item's data is a step model. In find-expression
            // context, that step's descriptor must also have an OwnerStep.
            bool disableButtons = false;
            var selectedStepModel = selectedItem != null ? selectedItem.DataContext as SelectorStepModel : null;
            if (selectedStepModel == null)
                disableButtons = true;
            else if (isFindExpContext && selectedStepModel.Descriptor.OwnerStep == null)
                disableButtons = true;

            base.OnButtonStateChanged(System.Windows.Forms.DialogResult.OK, (disableButtons == false));
        }
    }
}
