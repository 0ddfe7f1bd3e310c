/*
 * Code-behind of a WPF user control that lists a project's elements in a Telerik tree list view
 * and passes most user actions to an ElementsExplorerController. The controller is created on
 * first use of Controller and tied to this view and to the view model held in DataContext;
 * SetDataContext keeps both pointing at the same model. Routed commands, toolbar clicks, key
 * presses and double-clicks all go through Controller.CanExecute and Controller.HandleCommand. The
 * tree's first Loaded event initializes the controller once. It then installs a handler that, on
 * each later load, reapplies filter and sort descriptors and registers a guidance action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.ElementExplorer.Models;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using Telerik.Windows.Data;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ElementsExplorer.xaml
    /// </summary>
    public partial class ElementsExplorer : UserControl, IElementsExplorer
    {
        #region FIELDS

        /// <summary>
        /// Created lazily on the first read of Controller rather than in the constructor, so a
        /// DataContext set by then is picked up.
        /// </summary>
        private ElementsExplorerController _controller;
        /// <summary>
        /// Horizontal scroll position saved just before the selected cells change and restored
        /// after the selection changes, so picking a row does not scroll the tree sideways.
        /// </summary>
        private double _horizontalOffset;

        #endregion FIELDS

        #region Ctors and Event Handlers

        public ElementsExplorer()
        {
            // The style dictionaries are loaded ahead of InitializeComponent, so they are in place
            // before the markup is built.
            StylesLoader.LoadStylesForNonStandalone(this,
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/MenuStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml"
               );

            this.InitializeComponent();
            // Only the first Loaded reaches ElementsTree_Loaded, which removes itself and adds a
            // separate handler for later loads.
            _elementsTree.Loaded += ElementsTree_Loaded;
            // Must follow InitializeComponent, because the steps refer to paneGuidance and to
            // named parts of the markup that exist only after it runs.
            RegisterPaneGuidanceSteps();
        }

        #endregion Ctors and Event Handlers

        #region IElementsExplorer Members

        /// <summary>
        /// Raised through OnOpenPropertiesPanel; when no handler is attached, raising it does
        /// nothing.
        /// </summary>
        public event Action OpenPropertiesPanel;

        /// <summary>
        /// Controller associated with the ArtOfTest.WebAii.Design.UI.ElementsExplorer.
        /// </summary>
        public ElementsExplorerController Controller
        {
            get
            {
                // If DataContext is still null here, the controller's model stays null until
                // SetDataContext supplies one.
                if (_controller == null)
                {
                    _controller = new ElementsExplorerController();
                    _controller.ControlView = this;
                    _controller.ElementsExplorerModel =
                        DataContext as ArtOfTest.WebAii.Design.UI.ElementExplorer.Models.ElementsExplorerViewModel;
                }

                return _controller;
            }
        }

        /// <summary>
        /// Sets the view model on the control and on its controller together; assigning DataContext
        /// alone would leave an already created controller holding the old or null model.
        /// </summary>
        internal void SetDataContext(ElementsExplorerViewModel dataContext)
        {
            DataContext = dataContext;
            Controller.ElementsExplorerModel = dataContext;
        }

        public void OnOpenPropertiesPanel()
        {
            if (this.OpenPropertiesPanel != null)
            {
                this.OpenPropertiesPanel();
            }
        }

        #endregion IElementsExplorer Members

        #region Event delegates

        private void OnCommandsExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Every routed command reaching the control is handed to the controller along with the
            // element that raised it.
            Controller.HandleCommand(e.Command, e.OriginalSource);
        }

        private void OnCanExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            // With no DataContext, CanExecute keeps its default of false, so commands stay
            // disabled until a model is set.
            if (DataContext != null)
            {
                e.CanExecute = Controller.CanExecute(e.Command);
            }
        }

        private void Row_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Selects the row under a right click before its context menu opens, so menu commands
            // act on that row and not on the earlier selection.
            TreeListViewRow row = sender as TreeListViewRow;
            row.IsSelected = true;
        }

        /// <summary>
        /// Used to catch the 'Enter' key during edit of the control name.
        /// </summary>
        private void ElementsTree_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Don't allow switching to another field.
            if (e.Key == Key.Tab
                && RadTreeListView.RowInEditMode != null)
            {
                // Tab is swallowed while a name is being edited, which keeps focus in the edited
                // cell.
                e.Handled = true;
                return;
            }

            // Handle Enter key when editing name grid cell.
            if (e.Key == Key.Return)
            {
                // Enter is handled only while a row is in edit mode; otherwise it passes on
                // untouched.
                if (RadTreeListView.RowInEditMode != null)
                {
                    // Commit the edit on the row (this will get the new name).
                    RadTreeListView.RowInEditMode.CommitEdit();
                    e.Handled = true;
                }
            }

            // While a name is being edited, Delete is left to the text box so it removes
            // characters. Otherwise it deletes the selected node through the Delete command. If
            // the controller refuses, an error dialog says the node is still used by automation
            // steps, and focus then returns to the tree.
            if (e.Key == Key.Delete)
            {
                if (RadTreeListView.RowInEditMode != null)
                {
                    return;
                }
                else
                {
                    e.Handled = true;
                    if (Controller.CanExecute(ElementsExplorerCommands.Delete))
                    {
                        this.Controller.HandleCommand(ElementsExplorerCommands.Delete, null);
                    }
                    else
                    {
                        MessageBoxes.ShowErrorDialog("Can't delete node. It is currently being used by one or more automation steps.", System.Windows.Forms.MessageBoxButtons.OK);
                        _elementsTree.Focus();

                    }
                }
            }
        }

        #endregion Event delegates

        #region Implementation

        /// <summary>
        /// Runs once: it unsubscribes itself, initializes the controller, and adds a lambda that
        /// runs on every later Loaded.
        /// </summary>
        private void ElementsTree_Loaded(object sender, RoutedEventArgs e)
        {
            _elementsTree.Loaded -= ElementsTree_Loaded;

            Controller.Initialize();

            _elementsTree.Loaded += (a, b) =>
             {
                 // When the grid holds fewer filter descriptors than the model, for example 0
                 // against 2, the model's list is first copied with ToList. It is then cleared and
                 // refilled with the same items, so its change notifications are raised again.
                 // Sort descriptors below get the same treatment.
                 if (RadTreeListView.FilterDescriptors.Count
             < Controller.ElementsExplorerModel.FilterDescriptors.Count)
                 {
                     var filterDescriptors = Controller.ElementsExplorerModel.FilterDescriptors.ToList();
                     Controller.ElementsExplorerModel.FilterDescriptors.Clear();
                     Controller.ElementsExplorerModel.FilterDescriptors.AddRange(filterDescriptors);
                 }

                 if (RadTreeListView.SortDescriptors.Count
                     < Controller.ElementsExplorerModel.SortDescriptors.Count)
                 {
                     var sortDescriptors = Controller.ElementsExplorerModel.SortDescriptors.ToList();
                     Controller.ElementsExplorerModel.SortDescriptors.Clear();
                     Controller.ElementsExplorerModel.SortDescriptors.AddRange(sortDescriptors);
                 }

                 // Maps the guidance key OpenElementForEdit to this view's method; this is
                 // repeated on each load.
                 var actions = new List<System.Tuple<string, Action>>();
                 actions.Add(new System.Tuple<string, Action>(GuidanceConstants.OpenElementForEdit, OpenElementForEdit));
                 GuidanceHelper.Current.UpdateAllFlowsSteps(actions);
             };
        }

        public RadTreeListView RadTreeListView { get { return _elementsTree; } }

        public void SetCurrentNode(ElementViewModel node)
        {
        }

        public void SetCurrentPageNode(ElementViewModel node)
        {
        }

        public void RemoveNode(ElementNode elementNode)
        {
        }

        public void SelectElement(ElementNode elementNode)
        {
            Controller.SelectNode(elementNode);
        }

        public void FixElementRelationToActiveTest(ElementNode element, bool isNewElement)
        {
            // Has an effect only while the explorer is filtered to the active test. The element's
            // relation to that test is set, and the test filters are then recomputed so the
            // element is shown or hidden to match.
            if (this.Controller.ElementsExplorerModel.IsFilterByTest)
            {
                ElementsExplorerController.FixElementRelationToActiveTest(element, this.Controller.ElementsExplorerModel, isNewElement);
                this.Controller.ElementsExplorerModel.UpdateActiveTestFilters();
            }
        }

        /// <summary>
        /// Shows the project's elements again: with reload they are read from the project's tests first (the
        /// explorer's Refresh), else the rows shown are matched to the active test again.
        /// </summary>
        public void RefreshElements(bool reload = true)
        {
            if (reload)
            {
                Controller.Refresh();
            }
            else
            {
                Controller.UpdateActiveNodes();
            }
        }

        /// <summary>
        /// Takes off every row's mark of its last validation (the elements that were not found).
        /// </summary>
        public void ResetErrorStyles()
        {
            foreach (var row in Controller.ElementsExplorerModel.LightNodesModels)
            {
                ResetErrorStyles(row);
            }
        }

        /// <summary>
        /// Recurses depth first, clearing the validation flag on the row and on every descendant.
        /// </summary>
        private static void ResetErrorStyles(ElementNodeViewModel row)
        {
            row.ShowElementsValidation = false;
            foreach (var child in row.Children)
            {
                ResetErrorStyles(child);
            }
        }

        private void SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            this._elementsTree.ChildrenOfType<GridViewScrollViewer>().First().ScrollToHorizontalOffset(_horizontalOffset);
        }

        private void SelectedCellsChanging(object sender, GridViewSelectedCellsChangingEventArgs e)
        {
            // Reads the offset from the first GridViewScrollViewer inside the tree;
            // SelectionChanged scrolls that same viewer back to it.
            var scrollViewer = this._elementsTree.ChildrenOfType<GridViewScrollViewer>().First();
            _horizontalOffset = scrollViewer.HorizontalOffset;
        }

        /// <summary>
        /// Unless the selected item is named "ShowButtonTag", guidance just moves to its next step;
        /// a missing controller, model or selection yields null, which also fails the match. On a
        /// match, the row is scrolled into view and a highlight is drawn over it. If scrolling into
        /// view fails, the second callback moves guidance on instead.
        /// </summary>
        private void OpenElementForEdit()
        {
            if ((Controller?.ElementsExplorerModel?.SelectedItem?.Name != "ShowButtonTag"))
            {
                GuidanceHelper.Current.NextStep();
                return;
            }

            this._elementsTree.ScrollIntoViewAsync(Controller.ElementsExplorerModel.SelectedItem,
                (element) =>
                {
                    // The row's point (0,0), mapped into main window coordinates, is its top-left
                    // corner there. A row at 120,340 gives Rect(120, 340, tree width, row height).
                    // The selection is cleared after drawing.
                    var elementPoint = element.TransformToAncestor(Application.Current.MainWindow)
                                   .Transform(new Point(0, 0));
                    (Application.Current.MainWindow as IGuidanceDraw).Draw(new Rect(elementPoint.X, elementPoint.Y, this._elementsTree.ActualWidth, element.ActualHeight));
                    this.Controller.ElementsExplorerModel.SelectedItem = null;
                },
                () =>
                {
                    GuidanceHelper.Current.NextStep();
                });

        }

        #endregion Implementation

        #region ToolbarButtonsEvents
        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            Controller.HandleCommand(ElementsExplorerCommands.Refresh, null);
        }

        private void SortClick(object sender, RoutedEventArgs e)
        {
            Controller.HandleCommand(ElementsExplorerCommands.Sort, null);
        }
        #endregion

        private void ElementsTreeMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only when the tree lacks focus: the selected element's node data is sent to be shown
            // as properties, and the tree is focused, so later clicks skip this until focus
            // leaves.
            if (!_elementsTree.IsFocused)
            {
                if (Controller.ElementsExplorerModel.SelectedItem != null)
                { Orchestrator.Current.OnShowObjectProperties(Controller.ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData); }
                _elementsTree.Focus();
            }
        }

        private void ElementsTree_BeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // Editing is cancelled for rows that are not an ElementNodeViewModel or cannot be
            // renamed, and also when the controller's rename warning check returns false.
            var item = e.Row.DataContext as ElementNodeViewModel;
            if (item == null || !item.CanRename)
            {
                e.Cancel = true;
                return;
            }
            if (!Controller.CanRenameIndependentElementWarning())
                e.Cancel = true;
        }

        private void ElementsTree_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            // Marking the event handled keeps the context menu closed when nothing is selected.
            if (Controller.ElementsExplorerModel.SelectedItem == null)
            {
                e.Handled = true;
            }
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape writes the row's stored Name back into the text box, discarding the typed
            // text.
            if (e.Key == Key.Escape)
                (sender as TextBox).Text = ((sender as TextBox).ParentOfType<GridViewRow>().DataContext as ElementNodeViewModel).Name;

        }

        #region addElementbuttondata

        private void AddElementClick(object sender, RoutedEventArgs e)
        {
            var activeTest = Orchestrator.Current.ActiveTest as Test;
            // Only Web and WPF tests can take a new dummy element; with no active test, the error
            // is shown as well.
            if (activeTest == null || (activeTest.TestType != TestType.Web && activeTest.TestType!=TestType.Wpf))
            {
                MessageBoxes.ShowErrorDialog("Unable to add dummy element! Please open a Web or WPF test to persist element into.", System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            // HTML technology and HtmlControl are the defaults; a WPF test switches both to their
            // WPF counterparts.
            TechnologyType technology = TechnologyType.Html;
            Type controlType = typeof(HtmlControl);
            if (activeTest.TestType == TestType.Wpf)
            {
                technology = TechnologyType.Wpf;
                controlType = typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.WpfTestElement);
            }

            FindExpressionElement element = new FindExpressionElement
            {
                TechnologyType = technology,
                FriendlyName = "Element",
                Kind = (int)NodeKindSpecial.DummyElements,
                ControlType = controlType
            };
            // The find expression is "Name=" plus a new GUID, so each dummy element added differs
            // from every other.
            element.FindExpressions.Add(new KeyValuePair<TechnologyType, IFindExpression>(technology,
                new WebAii.Core.DummyFindExpression(new string[] { "Name=" + Guid.NewGuid().ToString() })
                ));
            // The element is wrapped in an independent descriptor, added to the project with an
            // empty rectangle, and its branch's node data is then queued for mapping.
            var independentElement = new ElementDescriptor("$$Independent$$", null, null, null, element, null, true, String.Empty);
            independentElement.HtmlControlType = controlType;
            Orchestrator.Current.AddIndependentElement(independentElement, System.Drawing.Rectangle.Empty);
            Orchestrator.Current.AddElementsForMapping(new List<INodeData>() { independentElement.GetBranch().NodeData });
        }

        private void StartMappingClick(object sender, RoutedEventArgs e)
        {
            // Mapping starts only when the project already holds dummy elements; otherwise an
            // error dialog explains why nothing happened.
            if (Orchestrator.Current.Project.Elements.HasDummyElements)
            {
                Orchestrator.Current.StartMapping();
            }
            else
            {
                MessageBoxes.ShowErrorDialog("Please add dummy elements to start mapping!", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        #endregion

        private void StackPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var stackPanel = sender as StackPanel;
            if (stackPanel != null)
            {
                TreeListViewRow r = stackPanel.ParentOfType<TreeListViewRow>();
                // The press is marked handled only when its row is already selected, so a click on
                // a selected row goes no further. On an unselected row, it passes through and
                // selects the row.
                e.Handled = r.IsSelected;
            }
        }

        private void ElementsTreeMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A left double-click on an element, target element or subelement edits it when
            // EditElement is allowed. On any other node kind, it toggles expansion. The event is
            // marked handled for every button.
            if (e.ChangedButton == MouseButton.Left)
            {
                if (Controller.ElementsExplorerModel.SelectedItem == null) return;
                var nodeKind = (NodeKind)(Controller.ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind);
                switch (nodeKind)
                {
                    case NodeKind.Element:
                    case NodeKind.TargetElement:
                    case NodeKind.SubElement:
                        if (Controller.CanExecute(ElementsExplorerCommands.EditElement))
                        {
                            Controller.HandleCommand(ElementsExplorerCommands.EditElement, null);
                        }
                        break;
                    default:
                        Controller.ElementsExplorerModel.SelectedItem.IsExpanded = !Controller.ElementsExplorerModel.SelectedItem.IsExpanded;
                        break;
                }
            }
            e.Handled = true;
        }

        private void RegisterPaneGuidanceSteps()
        {
            // Steps are registered in the order they are presented. Each one points at a named
            // part of the markup, and ParentElement is set first so the steps have this control as
            // their parent.
            paneGuidance.ViewModel.ParentElement = this;

            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Add a Predefined element", this.addElement,
                "https://docs.telerik.com/teststudio/features/elements-explorer/predefined-elements"));
            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Map a Predefined element.", this.startMapping,
                "https://docs.telerik.com/teststudio/features/elements-explorer/element-mapping"));
            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Search elements by Name.", this.findByTextGrid));
            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Sort elements in an ascending or descending order, or clear the sorting.", this.sortTree));
            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Refresh all elements. Usually Test Studio refresh the element automatically. Use this button to refresh manually.", this.refreshElements));
            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Show or hide all elements under their respective page nodes.", this.expandElements));
            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Toggle button that shows elements for the currently loaded test or all elements in the project.", this.isFilterByTest));
            paneGuidance.ViewModel.RegisterStep(new PaneGuidanceItem("Manage elements for the current project. Right click an item for more options.", this._elementsTree));
        }
    }
}
