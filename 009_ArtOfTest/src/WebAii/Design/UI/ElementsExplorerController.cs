/*
 * Drives the elements explorer panel. It decides which explorer commands are enabled for the
 * selected tree item, dispatches executed commands to their handlers, and keeps the tree's
 * highlight, selection and active-test markers in step with the orchestrator. Initialize must run
 * before events flow, because it subscribes to step selection and active-test changes, which lead
 * into SetCurrentNode and UpdateActiveNodes. Long work runs on worker tasks and sends every touch
 * of the tree control back through the dispatcher; this covers loading related tests, validating
 * against a live recorder and deleting elements. The controller shares the view model and view
 * with its owner and keeps only the last highlighted node as its own state.
 */
#pragma warning disable 1591

namespace ArtOfTest.WebAii.Design.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Input;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Design.UI;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
    using ArtOfTest.WebAii.Design.UI.ElementExplorer.Models;
    using Telerik.Licensing;
    using Telerik.TestStudio.BaseUI.UI;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    using Application = System.Windows.Application;
    using MessageBoxes = ArtOfTest.Common.Design.UI.MessageBoxes;
    using ModalWindow = ArtOfTest.Common.Design.UI.ModalWindow;

    /// <summary>
    /// ElementsExplorerModel and ControlView must both be set before any command, query or event
    /// handler runs, since nearly every member dereferences them without a null check.
    /// </summary>
    public class ElementsExplorerController
    {
        /// <summary>
        /// Stores the current highlighted element
        /// </summary>
        private ElementNodeViewModel _highlightedNode;

        /// <summary>
        /// Reference to the element explorer view model
        /// </summary>
        private ElementsExplorerViewModel _viewModel;

        /// <summary>
        /// Invokes when element selected
        /// </summary>
        public event Action ElementSelected;

        /// <summary>
        /// Gets or sets the element explorer model
        /// </summary>
        public ElementsExplorerViewModel ElementsExplorerModel
        {
            get => _viewModel;
            set => _viewModel = value;
        }

        /// <summary>
        /// Gets the control view.
        /// </summary>
        /// <value>The control view.</value>
        public ElementsExplorer ControlView { get; set; }

        /// <summary>
        /// Resolves the active node of the recorder window for the selected technology. It returns
        /// null while a recorder is still connecting, or when no recorder of the matching test type
        /// is registered. Web and Html both map to the Web recorder. CanLocateInDom,
        /// CanLocateInVisualTree and CanValidate compare host nodes against this value.
        /// </summary>
        private INodeData ActiveRecorderNode
        {
            get
            {
                if (Orchestrator.Current != null && Orchestrator.Current.IsConnectingRecorder)
                {
                    return null;
                }

                // For technologies other than Web, Html and Wpf no recorder key is checked, and
                // the lookup falls straight through to the window manager for that technology.
                if (ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Web || ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Html)
                {
                    if (!Orchestrator.Current.Recorders.Keys.Contains(TestType.Web))
                    {
                        return null;
                    }
                }
                else if (ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Wpf)
                {
                    if (!Orchestrator.Current.Recorders.Keys.Contains(TestType.Wpf))
                    {
                        return null;
                    }
                }

                var recorderWindowManager = Orchestrator.Current.GetRecorderWindowManagerFromTechnology(ElementsExplorerModel.SelectedNodeTechType);
                if (recorderWindowManager != null)
                {
                    return recorderWindowManager.ActiveNode;
                }

                return null;
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so calling Initialize more than once still
        /// leaves exactly one subscription per event and each event reaches this controller once.
        /// </summary>
        public void Initialize()
        {
            Orchestrator.Current.AutomationStepSelected -= AutomationStepSelected;
            Orchestrator.Current.AutomationStepSelected += AutomationStepSelected;
            Orchestrator.Current.ActiveTestChanged -= Current_ActiveTestChanged;
            Orchestrator.Current.ActiveTestChanged += Current_ActiveTestChanged;
        }

        /// <summary>
        /// Acts only when the new test is a Test and filter-by-test is on; it then recomputes which
        /// tree nodes belong to that test. A null or other kind of test leaves the tree as it is.
        /// </summary>
        private void Current_ActiveTestChanged(object sender, TestChangedEventArgs e)
        {
            if (!(e.NewTest is Test test))
            {
                return;
            }

            if (ElementsExplorerModel.IsFilterByTest)
            {
                UpdateActiveNodes(test);
            }
        }

        /// <summary>
        /// Determine if a command can be executed.
        /// </summary>
        /// <param name="command">Command to executed.</param>
        /// <returns>True if can be executed.</returns>
        public bool CanExecute(ICommand command)
        {
            // Every listed command first requires a selected item, so with nothing selected all of
            // them are disabled. Any command not listed falls through to true.
            if (command == ElementsExplorerCommands.EditElement)
            {
                // IsNodeAnElement also counts folders, so together with the folder check this
                // enables editing only for Independent, Dependent and Parameterized nodes.
                return ElementsExplorerModel.SelectedItem != null && ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind != NodeDataKind.Folder &&
                   IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData);
            }
            else if (command == ElementsExplorerCommands.EditInLive)
            {
                // EditInLive also needs a registered recorder for the selected technology with at
                // least one browser or application open, as checked by CanEditElement.
                return ElementsExplorerModel.SelectedItem != null && CanEditElement() && ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind != NodeDataKind.Folder &&
                   IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData);
            }
            else if (command == ElementsExplorerCommands.UsedBy)
            {
                return ElementsExplorerModel.SelectedItem != null &&
                    IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData);
            }
            else if (command == ElementsExplorerCommands.Delete)
            {
                // && binds tighter than ||, so a selected folder is always deletable. An element
                // is deletable only when CanDeleteNode also passes: all its shadow descriptors are
                // independent and it has a parent in the tree.
                return ElementsExplorerModel.SelectedItem != null &&
                    (ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind == NodeDataKind.Folder ||
                      IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData) && CanDeleteNode(ElementsExplorerModel.SelectedItem));
            }
            else if (command == ElementsExplorerCommands.Validate)
            {
                // Validation also needs the selected node's host to match the node of the active
                // recorder; see CanValidate.
                return ElementsExplorerModel.SelectedItem != null && ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind != NodeDataKind.Folder &&
                    CanValidate();
            }
            else if (command == ElementsExplorerCommands.ViewError)
            {
                // Enabled only for a real element whose last validation left InError set, so there
                // are details to show.
                return ElementsExplorerModel.SelectedItem != null && ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind != NodeDataKind.Folder && IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData) && ElementsExplorerModel.SelectedItem.ElementNode.Node.InError;
            }
            else if (command == ElementsExplorerCommands.LocateInDom)
            {
                // Locating needs a web or HTML selection whose page matches the active recorder's
                // node; CanLocateInDom makes that check.
                return ElementsExplorerModel.SelectedItem != null && ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind != NodeDataKind.Folder &&
                    CanLocateInDom();
            }
            else if (command == ElementsExplorerCommands.LocateInVisualTree)
            {
                return ElementsExplorerModel.SelectedItem != null && ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind != NodeDataKind.Folder &&
                    CanLocateInVisualTree();
            }
            else if (command == ElementsExplorerCommands.Rename)
            {
                var element = ElementsExplorerModel.SelectedItem;
                // Rename defers to the view model's own CanRename and does not check the node kind
                // here.
                return element != null && element.CanRename;
            }
            else if (command == ElementsExplorerCommands.LoadPage)
            {
                // Loading a page is blocked while a recorder is still connecting.
                return ElementsExplorerModel.SelectedItem != null && ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData.Kind != NodeDataKind.Folder &&
                    !Orchestrator.Current.IsConnectingRecorder;
            }

            // Commands not listed above are always enabled; this covers Sort, ExpandCollapse,
            // Properties, Refresh, LoadApplication and FilterByActiveTest.
            return true;
        }

        /// <summary>
        /// Executes a command.
        /// </summary>
        /// <param name="command">The command to execute.</param>
        /// <param name="commandArgs">The command's arguments.</param>
        public void HandleCommand(ICommand command, object commandArgs)
        {
            // Any exception thrown synchronously by a handler is caught below, shown to the user,
            // traced and sent through LicenseManager, so it does not reach the command binding.
            // Work that handlers start on separate tasks (Validate, EditElement, DeleteNode,
            // Refresh's reload callback) runs outside this catch.
            try
            {
                if (command == ElementsExplorerCommands.Sort)
                {
                    ElementsExplorerModel.UpdateSortOrder();
                }
                else if (command == ElementsExplorerCommands.ExpandCollapse)
                {
                    ExpandCollapseTree();
                }
                else if (command == ElementsExplorerCommands.Properties)
                {
                    if (ElementsExplorerModel.SelectedItem != null)
                    {
                        // The selected node's data goes to the orchestrator's properties display,
                        // and then the view opens its properties panel.
                        Orchestrator.Current.OnShowObjectProperties(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData);
                        ControlView.OnOpenPropertiesPanel();
                    }
                }
                else if (command == ElementsExplorerCommands.Rename)
                {
                    Rename();
                }
                else if (command == ElementsExplorerCommands.Delete)
                {
                    Delete();
                }
                else if (command == ElementsExplorerCommands.LoadPage)
                {
                    LoadPage();
                }
                else if (command == ElementsExplorerCommands.LoadApplication)
                {
                    LoadApplication();
                }
                else if (command == ElementsExplorerCommands.EditElement)
                {
                    EditElement(false);
                }
                else if (command == ElementsExplorerCommands.EditInLive)
                {
                    EditElement(true);
                }
                else if (command == ElementsExplorerCommands.LocateInDom || command == ElementsExplorerCommands.LocateInVisualTree)
                {
                    // Both locate commands share one handler, and the visual-tree case is not
                    // separated from the DOM case.
                    LocateElement();
                }
                else if (command == ElementsExplorerCommands.Validate)
                {
                    Validate();
                }
                else if (command == ElementsExplorerCommands.ViewError)
                {
                    ViewErrors();
                }
                else if (command == ElementsExplorerCommands.Refresh)
                {
                    Refresh();
                }
                else if (command == ElementsExplorerCommands.UsedBy)
                {
                    UsedBy();
                }
                else if (command == ElementsExplorerCommands.FilterByActiveTest)
                {
                    UpdateActiveNodes();
                }
            }
            catch (Exception ex)
            {
                // Under the Standalone SKU the message adds a note that the error will be
                // reported; other SKUs show just the message.
                MessageBoxes.ShowErrorDialog($"Unexpected error occurred{(Orchestrator.Current.SKU == DesignSKU.Standalone ? " and will be reported to Telerik" : string.Empty)}: " + ex.Message);
                TraceInfo.TestStudio.ReportException(ex);
                LicenseManager.SendUnhandledException(ex);
            }
        }

        /// <summary>
        /// Shows, in a view-only step selector, the tests that hold shadow descriptors of the
        /// selected element. Only an OK result reapplies the active-test filters.
        /// </summary>
        private void UsedBy()
        {
            var elementNode = ElementsExplorerModel.SelectedItem.ElementNode.Node;

            if (elementNode != null)
            {
                TestStepSelector controlTestStepSelector = new TestStepSelector();
                controlTestStepSelector.Init(elementNode.Shadows.Keys.ToList(), false);
                controlTestStepSelector.SetViewMode();
                // The selector opens as a 562 by 440 modal owned by the explorer's parent window.
                var result = ModalWindow.Show(controlTestStepSelector, ControlView.ParentOfType<Window>(), 562, 440);
                if (result == DialogResult.OK)
                {
                    _viewModel.UpdateActiveTestFilters();
                }
            }
        }

        /// <summary>
        /// Reloads the elements with the test filter switched off, then restores the previous
        /// filter state and recomputes active nodes once ElementsLoaded fires. For example, if
        /// filtering was on, it is off for the reload and turned back on in the callback.
        /// </summary>
        public void Refresh()
        {
            var filterd = _viewModel.IsFilterByTest;
            _viewModel.IsFilterByTest = false;
            // The delegate is declared as null first, so the lambda assigned next can refer to
            // itself and unsubscribe. That makes the callback run for a single load only.
            Action noFilter = null;
            noFilter = () =>
            {
                Orchestrator.Current.UIProject.SelectedProject.DataManager.Elements.ElementsLoaded -= noFilter;
                _viewModel.IsFilterByTest = filterd;
                UpdateActiveNodes();
            };
            Orchestrator.Current.UIProject.SelectedProject.DataManager.Elements.ElementsLoaded += noFilter;
            Orchestrator.Current.UIProject.SelectedProject.DataManager.Elements.RefreshElements();
            Orchestrator.Current.ListStepsByElement(null, null);
        }

        /// <summary>
        /// Captures the selected node and its view model before the task starts, so a selection
        /// change during validation does not redirect the results. Host nodes (browser, parent, WPF
        /// application) validate all their element descendants and mark them. Any other node
        /// validates alone and is then highlighted on the live surface.
        /// </summary>
        private void Validate()
        {
            var node = ElementsExplorerModel.SelectedItem.ElementNode.Node;
            var nodeViewModel = ElementsExplorerModel.SelectedItem;

            Task.Run(async () =>
            {
                try
                {
                    // The recorder is chosen by the node's own descriptor technology, not by the
                    // explorer's selected technology, and validation happens only while that
                    // recorder window is active.
                    var recorderWindowManager = Orchestrator.Current.GetRecorderWindowManagerFromTechnology(node.AssociatedDescriptor.TechnologyType);
                    if (recorderWindowManager.IsActive && node != null)
                    {
                        if (IsNodeAHost(node.NodeData))
                        {
                            ValidateNodes(node.Children, recorderWindowManager.GetActiveRecorderOrNull());
                            StyleError(nodeViewModel);
                        }
                        else
                        {
                            ValidateNode(node, recorderWindowManager.GetActiveRecorderOrNull());
                            nodeViewModel.ShowElementsValidation = true;
                            Orchestrator.Current.EnableHighlighting(ElementsExplorerModel.SelectedNodeTechType, true);
                            Orchestrator.Current.HighlightElementOnSurface(nodeViewModel.ElementNode.Node.GetElementDescriptor());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the background validation are only traced; the user sees no
                    // dialog.
                    TraceInfo.Error.ReportException(ex, ComponentType.ElementExplorer + " - Background identification thread aborted.");
                }
            });
        }

        /// <summary>
        /// Walks down the view-model tree and switches on the validation display for every
        /// Independent or Parameterized node. These are the same kinds ValidateNodes resolves;
        /// nodes of any other kind only pass the call on to their children.
        /// </summary>
        private void StyleError(ElementNodeViewModel nodeViewModel)
        {
            if (nodeViewModel.ElementNode.Node.NodeData.Kind == NodeDataKind.Independent || nodeViewModel.ElementNode.Node.NodeData.Kind == NodeDataKind.Parameterized)
            {
                if (nodeViewModel != null)
                {
                    nodeViewModel.ShowElementsValidation = true;
                }
            }
            else
            {
                foreach (ElementNodeViewModel childElement in nodeViewModel.Children)
                {
                    StyleError(childElement);
                }
            }
        }

        /// <summary>
        /// Resolves Independent and Parameterized nodes directly and recurses only into the
        /// children of other nodes. Children of a resolved element are not visited. Example: host →
        /// folder → element A (Independent) → element B validates A through the folder but never
        /// reaches B.
        /// </summary>
        private void ValidateNodes(ElementNodeCollection collection, IAutomationHost host)
        {
            foreach (var childNode in collection)
            {
                if (childNode.NodeData.Kind == NodeDataKind.Independent || childNode.NodeData.Kind == NodeDataKind.Parameterized)
                {
                    ValidateNode(childNode, host);
                }
                else if (childNode.Children.Count > 0)
                {
                    ValidateNodes(childNode.Children, host);
                }
            }
        }

        /// <summary>
        /// A node is in error exactly when its descriptor cannot be resolved to a target element on
        /// the host. The details from the lookup are stored in either case, so a later success
        /// replaces the old error text.
        /// </summary>
        private void ValidateNode(ElementNode node, IAutomationHost host)
        {
            string errorDetails;
            var element = Execution.ExecutionUtils.GetITargetElementFromDescriptor(host, node.GetElementDescriptor(), out errorDetails);
            node.InError = element == null;
            node.ErrorDetails = errorDetails;
        }

        /// <summary>
        /// Shows the stored ErrorDetails of the selected node in an 800 by 600 modal text viewer. A
        /// node without InError shows nothing.
        /// </summary>
        private void ViewErrors()
        {
            var node = ElementsExplorerModel.SelectedItem.ElementNode.Node;
            if (node != null)
            {
                if (node.InError)
                {
                    var viewer = new TextViewer2(node.ErrorDetails, "Error Viewer", false);
                    if (viewer == null)
                        return;
                    ModalWindow.Show(viewer, 800, 600);
                }
            }
        }

        /// <summary>
        /// Serves both LocateInDom and LocateInVisualTree; in either case the orchestrator's
        /// LocateInDom receives the node's descriptor.
        /// </summary>
        private void LocateElement()
        {
            var node = ElementsExplorerModel.SelectedItem.ElementNode.Node;
            if (node != null)
            {
                Orchestrator.Current.LocateInDom(node.GetElementDescriptor());
            }
        }

        /// <summary>
        /// Each item's Path is split on "-&gt;" and matched by name under the first root model,
        /// which First requires to exist. With two parts the path is host then element. With three
        /// or more it is host, a second level, then the element, and parts past the third are
        /// ignored. Example: "Pages-&gt;Login-&gt;Submit" finds Submit under Login under Pages.
        /// Items that do not match are skipped.
        /// </summary>
        public async Task OpenElements(IEnumerable<OpenItem> elementsToOpen)
        {
            var node = _viewModel.LightNodesModels.First();
            foreach (var item in elementsToOpen)
            {
                var paths = item.Path.Split(new[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
                var elementIndex = 1;
                var nodeViewModel = node.Children.FirstOrDefault(x => x.Name == paths[0]);
                if (nodeViewModel != null)
                {
                    if (paths.Length > 2)
                    {
                        nodeViewModel = nodeViewModel.Children.FirstOrDefault(x => x.Name == paths[1]);
                        if (nodeViewModel == null)
                            continue;
                        elementIndex = 2;
                    }

                    var nodeViewModelToOpen = nodeViewModel.Children.FirstOrDefault(x => x.Name == paths[elementIndex]);
                    if (nodeViewModelToOpen != null)
                    {
                        // Each match's test loading is awaited before the next item is handled, so
                        // elements open one after another. The editor call itself is queued on the
                        // dispatcher because it opens a window.
                        await Task.Run(() =>
                        {
                            LoadSelectedNodeTests(nodeViewModelToOpen.ElementNode.Node, nodeViewModelToOpen.ElementNode);

                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (node != null)
                                {
                                    // The project's node is looked up by the descriptor branch and
                                    // used as the editor's scroll target.
                                    var scrollingTarget = Orchestrator.Current.Project.Elements.Find(nodeViewModelToOpen.ElementNode.Node.AssociatedDescriptor.GetBranch());
                                    Orchestrator.Current.EditElement(scrollingTarget, false, ControlView.ParentOfType<Window>());
                                }
                            }));
                        });
                    }
                }
            }
        }

        /// <summary>
        /// showInLive is passed on to the orchestrator's EditElement; the EditInLive command calls
        /// this with true and the EditElement command calls it with false.
        /// </summary>
        private void EditElement(bool showInLive)
        {
            Orchestrator.Current.UIProject.UIInteraction.OwnerWindow.Cursor = System.Windows.Input.Cursors.Wait;
            var lightNode = ElementsExplorerModel.SelectedItem.ElementNode;
            var node = lightNode.Node;

            // Related tests load on a worker thread. The editor opens and the cursor resets
            // through the dispatcher, and the wait cursor set above is cleared on every path.
            Task updateTask = new Task(() =>
            {
                try
                {
                    LoadSelectedNodeTests(node, lightNode);
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.ReportException(ex);
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Orchestrator.Current.UIProject.UIInteraction.OwnerWindow.Cursor = null;
                        MessageBoxes.ShowErrorDialog("Unexpected error occurred: " + ex.Message);
                    }));
                    return;
                }

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (node != null)
                    {
                        // The node is looked up again by its descriptor branch, so the editor
                        // receives the project's current node for that path once the related tests
                        // have loaded.
                        var scrollingTarget = Orchestrator.Current.Project.Elements.Find(node.AssociatedDescriptor.GetBranch());
                        Orchestrator.Current.EnableHighlighting(ElementsExplorerModel.SelectedNodeTechType, true);
                        Orchestrator.Current.EditElement(scrollingTarget, showInLive, ControlView.ParentOfType<Window>());

                        if (ElementsExplorerModel.SelectedItem != null)
                        {
                            // Scrolls the selected row back into view, because loading related
                            // tests collapses and re-expands the tree.
                            ControlView._elementsTree.ScrollIntoView(ElementsExplorerModel.SelectedItem);
                        }
                    }

                    Orchestrator.Current.UIProject.UIInteraction.OwnerWindow.Cursor = null;
                }));
            });
            // The task is created cold and started here, so the method returns at once while
            // loading continues in the background.
            updateTask.Start();
        }

        /// <summary>
        /// Loads every test related to the node into the project, then makes the node current in
        /// the tree. Without a light node it searches from the first root light node for the one
        /// that wraps this node. When no tests are related, nothing is loaded, no warning shows and
        /// the node is not selected. Busy state, status text and the tree collapse and expand
        /// surround the load, and the finally blocks restore them even if a test load throws.
        /// </summary>
        public void LoadSelectedNodeTests(ElementNode node, LightElementNode lightNode = null)
        {
            if (node == null)
            {
                return;
            }

            var currentLightNode = lightNode ?? GetLightElement(_viewModel.LightNodes.FirstOrDefault(), node);
            var relatedTests = currentLightNode.GetTestsPathsForLightNode();
            if (relatedTests.Any())
            {
                try
                {
                    // The tree change is queued through the dispatcher because callers run this
                    // method on worker tasks.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ControlView._elementsTree.CollapseAllHierarchyItems();
                    }));

                    // Busy flags and host status are set directly on the calling thread, before
                    // any test loads.
                    ElementsExplorerModel.ProgressReporter.IsBusy = true;
                    ElementsExplorerModel.CanSetBusy = false;
                    Orchestrator.Current.Project.ProjectHost.SetHostStatus("Loading related tests and updating the elements tree...", true);
                    try
                    {
                        // Temporarily disable project code generation so that nodeviews modification doesn't trigger an unecessary scope regeneration
                        Orchestrator.Current.Project.DisableProjectCodeGen = true;

                        // Load the tests for the independent element.
                        foreach (var id in relatedTests)
                        {
                            Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(id, true);
                        }
                    }
                    finally
                    {
                        Orchestrator.Current.Project.DisableProjectCodeGen = false;
                        // Code generation is re-enabled and element code is regenerated once,
                        // after all loads, even when a load throws.
                        Orchestrator.Current.Project.RegenerateElementsCode();
                    }
                }
                finally
                {
                    // Expanding the tree and selecting the node are queued after the collapse
                    // queued above, so they run once that collapse is done.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ControlView._elementsTree.ExpandAllHierarchyItems();
                        // Warns when the nearest container ancestor compares by BaseUrl but has no
                        // BaseUrl set.
                        if (IsControlTypeBaseUrlAndEmpty(node))
                        {
                            MessageBoxes.ShowWarningDialog("Compare mode is set to BaseUrl. To edit element insure BaseUrl is not null or change element page Compare Mode", MessageBoxButtons.OK);
                        }

                        SetCurrentNode(node.AssociatedDescriptor);
                    }));

                    ElementsExplorerModel.ProgressReporter.IsBusy = false;
                    ElementsExplorerModel.CanSetBusy = true;
                    Orchestrator.Current.Project.ProjectHost.SetHostStatus("Ready");
                }
            }
        }

        /// <summary>
        /// Depth-first search, by reference, for the light node that wraps the given element node.
        /// The current node is checked before its children, and the first match wins; null means no
        /// match in this subtree.
        /// </summary>
        private LightElementNode GetLightElement(LightElementNode parent, ElementNode node)
        {
            if (parent.Node == node)
            {
                return parent;
            }

            foreach (var child in parent.Children)
            {
                var lightElement = GetLightElement(child, node);
                if (lightElement != null)
                {
                    return lightElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Passes the browser ancestor's page to the orchestrator. The as-cast yields null whenever
        /// GetParentNode returns no PageUri.
        /// </summary>
        private void LoadPage()
        {
            ElementNode parentElement = null;
            var parent = GetParentNode(ref parentElement);
            Orchestrator.Current.LoadPage(parent as PageUri);
        }

        /// <summary>
        /// Reads ExecutablePath from the Parent-kind ancestor that GetParentNode returns for WPF
        /// selections.
        /// </summary>
        private void LoadApplication()
        {
            ElementNode parentElement = null;
            var parent = GetParentNode(ref parentElement);
            Orchestrator.Current.LoadApplication((parent as WpfAppNode).ExecutablePath);
        }

        /// <summary>
        /// Selection is cleared as soon as the delete task has started, before the deletion
        /// finishes.
        /// </summary>
        private void Delete()
        {
            var node = ElementsExplorerModel.SelectedItem.ElementNode.Node;

            if (node != null)
            {
                DeleteNode(node);
                ElementsExplorerModel.SelectedItem = null;
            }
        }

        /// <summary>
        /// Runs on a worker task. If independent shadows of the node belong to tests, the user must
        /// confirm in a related-tests dialog, and those tests are loaded first; any answer but Yes
        /// cancels. Each shadow descriptor with an owner test is then removed from the project
        /// elements and from that test's independent descriptors, the test is notified, and the
        /// mapped element is removed.
        /// </summary>
        private void DeleteNode(ElementNode node)
        {
            Task deleteNodeTask = new Task(() =>
            {
                // Only independent shadows with a resolvable light test count as related tests;
                // their paths feed the dialog and their ids drive the loading.
                var shadows = node.Shadows.Keys.Where(d => d.IsIndependent).ToList();
                var shadowsIds = new List<Guid>();
                var testModels = new List<string>();
                foreach (var descriptor in shadows)
                {
                    var test = descriptor.GetLightTestFromDescriptor();
                    if (test != null)
                    {
                        testModels.Add(test.RelativePath);
                        shadowsIds.Add(test.Id);
                    }
                }

                if (shadowsIds.Any())
                {
                    try
                    {
                        var dialogResult = DialogResult.No;

                        // Invoke blocks the worker until the dialog closes on the UI thread, so
                        // dialogResult holds the answer before it is read.
                        ControlView.Dispatcher.Invoke(new Action(() =>
                        {
                            dialogResult = ModalWindow.Show(new RelatedTestsList(node.AssociatedDescriptor.ToString(), testModels));
                        }));

                        if (dialogResult != DialogResult.Yes)
                        {
                            return;
                        }

                        ControlView.Dispatcher.Invoke(new Action(() =>
                        {
                            ControlView._elementsTree.CollapseAllHierarchyItems();
                        }));

                        ElementsExplorerModel.ProgressReporter.IsBusy = true;
                        Orchestrator.Current.Project.ProjectHost.SetHostStatus("Loading related tests and updating the elements tree...", true);

                        // Load the tests for the independent element.
                        foreach (var id in shadowsIds)
                        {
                            Orchestrator.Current.Project.DataManager.ProjectModule.GetTest(id, true);
                        }

                        // After loading, the node is fetched again by its branch so removal works
                        // on the project's current node. If it is no longer found, nothing is
                        // removed.
                        node = Orchestrator.Current.Project.Elements.Find(node.AssociatedDescriptor.GetBranch());
                    }
                    finally
                    {
                        ControlView.Dispatcher.Invoke(new Action(() =>
                        {
                            ControlView._elementsTree.ExpandAllHierarchyItems();
                        }));

                        ElementsExplorerModel.ProgressReporter.IsBusy = false;
                        Orchestrator.Current.Project.ProjectHost.SetHostStatus("Ready");
                    }
                }

                if (node != null)
                {
                    // The keys are copied first so the loop stays valid if the removals below
                    // change Shadows.
                    foreach (var sd in node.Shadows.Keys.ToArray())
                    {
                        // Shadows without an owner test are left in place.
                        if (sd.OwnerTest != null)
                        {
                            Orchestrator.Current.Project.Elements.Remove(sd);
                            sd.OwnerTest.IndependentDescriptors.Remove(sd);
                            sd.OwnerTest.OnTestChanged();
                        }
                    }

                    Orchestrator.Current.RemoveMappedElement(node.NodeData);
                }
            });

            deleteNodeTask.Start();
        }

        /// <summary>
        /// Starts in-place editing on the grid row of the selected item. ContainerFromItem returns
        /// null when no row container exists for the item, and then nothing happens.
        /// </summary>
        private void Rename()
        {
            var row = ControlView._elementsTree.ItemContainerGenerator.ContainerFromItem(ControlView._elementsTree.SelectedItem) as GridViewRow;
            if (row != null)
            {
                row.BeginEdit();
            }
        }

        /// <summary>
        /// Collects related tests in the same way as DeleteNode, but runs synchronously on the
        /// calling thread. When independent shadows belong to tests, the user sees their paths and
        /// must answer Yes for the rename to go ahead. With no such tests it returns true without
        /// asking.
        /// </summary>
        internal bool CanRenameIndependentElementWarning()
        {
            var elementNode = ElementsExplorerModel.SelectedItem.ElementNode.Node;
            var shadows = elementNode.Shadows.Keys.Where(d => d.IsIndependent).ToList();
            List<Guid> shadowsIds = new List<Guid>();
            List<string> testModels = new List<string>();
            foreach (var descriptor in shadows)
            {
                var test = descriptor.GetLightTestFromDescriptor();
                if (test != null)
                {
                    testModels.Add(test.RelativePath);
                    shadowsIds.Add(test.Id);
                }
            }

            if (shadowsIds.Any())
            {
                if (ModalWindow.Show(new RelatedTestsList(elementNode.AssociatedDescriptor.ToString(), testModels)) != DialogResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        private void ExpandCollapseTree()
        {
            // Follows the view model's ExpandElements flag; the flag is read here and never
            // toggled.
            if (ElementsExplorerModel.ExpandElements)
            {
                ControlView._elementsTree.ExpandAllHierarchyItems();
            }
            else
            {
                ControlView._elementsTree.CollapseAllHierarchyItems();
            }
        }

        /// <summary>
        /// Folder counts as an element here; callers that need real elements also exclude Folder.
        /// </summary>
        private bool IsNodeAnElement(INodeData nodeData)
        {
            return nodeData.Kind == NodeDataKind.Independent || nodeData.Kind == NodeDataKind.Dependent ||
                   nodeData.Kind == NodeDataKind.Parameterized || nodeData.Kind == NodeDataKind.Folder;
        }

        /// <summary>
        /// Browser and WPF application nodes are the containers; IsNodeAHost adds the Parent kind
        /// to these.
        /// </summary>
        private bool IsNodeAContainer(INodeData nodeData)
        {
            return nodeData.Kind == NodeDataKind.Browser || nodeData.Kind == NodeDataKind.WpfApplication;
        }

        /// <summary>
        /// All returns true on an empty set, so a node with no shadows passes the first test. The
        /// node also needs a parent view model, so root nodes cannot be deleted.
        /// </summary>
        private bool CanDeleteNode(ElementNodeViewModel el)
        {
            return el.ElementNode.Node.Shadows.Keys.All(d => d.IsIndependent) && el.ParentNode != null;
        }

        /// <summary>
        /// For WPF the returned data is the Parent-kind ancestor, while parentElement becomes the
        /// WPF application ancestor. For Web and Html both come from the browser ancestor, and its
        /// PageUri is returned. Other technologies return null and leave parentElement unchanged.
        /// </summary>
        private INodeData GetParentNode(ref ElementNode parentElement)
        {
            INodeData parent = null;

            if (ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Wpf)
            {
                parentElement = ElementsExplorerModel.SelectedItem.ElementNode.Node.GetParentElementOfKind<WpfAppNode>(NodeDataKind.WpfApplication);
                parent = ElementsExplorerModel.SelectedItem.ElementNode.Node.GetParentOfKind<WpfAppNode>(NodeDataKind.Parent);
            }
            else if (ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Web || ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Html)
            {
                parentElement = ElementsExplorerModel.SelectedItem.ElementNode.Node.GetParentElementOfKind<PageUri>(NodeDataKind.Browser);
                if (parentElement != null)
                {
                    parent = (PageUri)parentElement.NodeData;
                }
            }

            return parent;
        }

        /// <summary>
        /// Walks up to the nearest container ancestor, starting with the node itself, and returns
        /// true only when that container is a PageUri in BaseUrl compare mode with a null or empty
        /// BaseUrl. A node with no parent is not examined, and a non-page container gives false.
        /// </summary>
        private bool IsControlTypeBaseUrlAndEmpty(ElementNode node)
        {
            while (node.Parent != null)
            {
                if (IsNodeAContainer(node.NodeData))
                {
                    if ((node.NodeData as PageUri)?.CompareMode == PageUriCompareMode.BaseUrl)
                    {
                        return string.IsNullOrEmpty((node.NodeData as PageUri)?.BaseUrl);
                    }
                    else
                    {
                        return false;
                    }
                }

                node = node.Parent;
            }

            return false;
        }

        /// <summary>
        /// Enabled only for WPF selections whose Parent-kind ancestor matches the active recorder's
        /// node. For other technologies parent stays null and the result is false.
        /// </summary>
        private bool CanLocateInVisualTree()
        {
            INodeData parent = null;
            if (ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Wpf)
            {
                ElementsExplorerModel.SelectedItem.ElementNode.Node.GetParentElementOfKind<WpfAppNode>(NodeDataKind.WpfApplication);
                parent = ElementsExplorerModel.SelectedItem.ElementNode.Node.GetParentOfKind<WpfAppNode>(NodeDataKind.Parent);
            }

            return IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData) && parent != null && parent.Match(ActiveRecorderNode);
        }

        /// <summary>
        /// Enabled only for web or HTML selections whose browser page matches the active recorder's
        /// node.
        /// </summary>
        private bool CanLocateInDom()
        {
            ElementNode parentElement = null;
            INodeData parent = null;
            if (ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Web || ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Html)
            {
                parentElement = ElementsExplorerModel.SelectedItem.ElementNode.Node.GetParentElementOfKind<PageUri>(NodeDataKind.Browser);

                if (parentElement != null)
                {
                    parent = (PageUri)parentElement.NodeData;
                }
            }

            return IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData) && parent != null && parent.Match(ActiveRecorderNode);
        }

        /// <summary>
        /// An element needs its host to match the active recorder and its parentElement to be a
        /// browser or WPF application. A non-element must itself be a browser or WPF application
        /// matching the recorder. A Parent-kind node passes IsNodeAHost but fails IsNodeAContainer.
        /// </summary>
        private bool CanValidate()
        {
            ElementNode parentElement = null;
            var hostNode = GetParentNode(ref parentElement);
            var validNode = hostNode != null && hostNode.Match(ActiveRecorderNode);

            if (IsNodeAnElement(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData))
            {
                // validNode is checked first, so parentElement is read only after a host was
                // found.
                return validNode && IsNodeAContainer(parentElement.NodeData);
            }
            else
            {
                return IsNodeAHost(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData) && IsNodeAContainer(ElementsExplorerModel.SelectedItem.ElementNode.Node.NodeData) && validNode;
            }
        }

        /// <summary>
        /// True when the selected technology's recorder is registered and has at least one open
        /// browser (Web or Html) or application (Wpf).
        /// </summary>
        private bool CanEditElement()
        {
            return ((ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Web || ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Html)
                && Orchestrator.Current.Recorders.Keys.Contains(TestType.Web) && Orchestrator.Current.Recorders[TestType.Web].Manager.Browsers.Count > 0)
                || (ElementsExplorerModel.SelectedNodeTechType == TechnologyType.Wpf && Orchestrator.Current.Recorders.Keys.Contains(TestType.Wpf)
                && Orchestrator.Current.Recorders[TestType.Wpf].Manager.Applications.Count > 0);
        }

        /// <summary>
        /// Moves the tree to the first descriptor in the selected step's collection. A step with no
        /// descriptors leaves the tree unchanged.
        /// </summary>
        private void AutomationStepSelected(object sender, AutomationStepSelectedEventArgs e)
        {
            ElementDescriptor element = null;
            if (e.SelectedStep.AutomationStep.AutoStep.ElementDescriptors.Count > 0)
            {
                element = e.SelectedStep.AutomationStep.AutoStep.ElementDescriptors.Values.First();
                SetCurrentNode(element);
            }
        }

        /// <summary>
        /// Selects the view model of the given element node in the explorer.
        /// </summary>
        /// <param name="elementNode">The element node to select.</param>
        public void SelectNode(ElementNode elementNode)
        {
            var foundvm = FindElementNodeViewModel(elementNode, ElementsExplorerModel);
            ElementsExplorerModel.SelectedItem = foundvm;
        }

        /// <summary>
        /// Expects the node to be present in the tree and to have a parent view model.
        /// </summary>
        public void RemoveNode(ElementNode elementNode)
        {
            var foundvm = FindElementNodeViewModel(elementNode, ElementsExplorerModel);
            foundvm.ParentNode.Children.Remove(foundvm);
        }

        /// <summary>
        /// Listen to the element descriptor and update the elements in this view based on the incoming
        /// element descriptor.
        /// <param name="element">Element descriptor</param>
        /// </summary>
        private void SetCurrentNode(ElementDescriptor element)
        {
            // ElementSelected fires on every call, even when the descriptor is null or has no node
            // in the tree.
            ElementSelected?.Invoke();

            // If no elements data, then we don't need to be here.
            if (element == null || Orchestrator.Current.UIProject.SelectedProject.Elements == null || ElementsExplorerModel.LightNodesModels.Count == 0)
                return;

            // The descriptor is mapped to the project's element node by its branch, and then to
            // the matching view model under the first root model.
            var elementNode = Orchestrator.Current.UIProject.SelectedProject.Elements.Find(element.GetBranch());

            if (elementNode == null)
                return;

            var nodeViewModel = _viewModel.LightNodesModels.FirstOrDefault();
            if (nodeViewModel != null)
            {
                var node = FindElementNodeViewModel(elementNode, nodeViewModel);
                SetCurrentNode(node);
            }
        }

        /// <summary>
        /// Expands the parent, hides the node's validation marker, moves the single highlight from
        /// the previous node to this one, scrolls to it and makes it the view model's current node.
        /// A null node changes nothing, so the previous highlight stays.
        /// </summary>
        internal void SetCurrentNode(ElementNodeViewModel node)
        {
            if (node != null)
            {
                // Force the parent node to be expanded.
                ControlView._elementsTree.ExpandHierarchyItem(node.ParentNode);
                node.ShowElementsValidation = false;

                if (_highlightedNode != null)
                {
                    _highlightedNode.IsHighlighted = false;
                }

                node.IsHighlighted = true;

                ControlView._elementsTree.ScrollIntoView(node);
                _viewModel.SetCurrentNode(node);
                _highlightedNode = node;
            }
        }

        /// <summary>
        /// Browser, Parent and WPF application nodes act as hosts whose descendants Validate
        /// resolves together.
        /// </summary>
        private bool IsNodeAHost(INodeData nodeData)
        {
            return nodeData.Kind == NodeDataKind.Browser || nodeData.Kind == NodeDataKind.Parent ||
                   nodeData.Kind == NodeDataKind.WpfApplication;
        }

        /// <summary>
        /// Find and return the ElementNodeViewModel related to the given element node.
        /// </summary>
        private static ElementNodeViewModel FindElementNodeViewModel(ElementNode element, ElementsExplorerViewModel explorerViewModel)
        {
            // Searches only under the first root model; null inputs or an empty root list give
            // null.
            if (explorerViewModel == null || element == null)
                return null;

            var parent = explorerViewModel.LightNodesModels.FirstOrDefault();
            if (parent == null)
                return null;

            return FindElementNodeViewModel(element, parent);
        }

        /// <summary>
        /// Recursively find the given element node in the tree of ElementNodeViewModels.
        /// </summary>
        internal static ElementNodeViewModel FindElementNodeViewModel(ElementNode element, ElementNodeViewModel parent)
        {
            // Depth-first and pre-order: each child is compared before its own subtree, and the
            // starting parent itself is never compared. A match needs equal hash codes for the
            // node and for its parent, plus the same associated descriptor under ==.
            if (element == null || parent == null)
                return null;

            foreach (ElementNodeViewModel children in parent.Children)
            {
                if (ElementNodesMatchByHashCode(children.ElementNode.Node, element)
                    && ElementNodesMatchByHashCode(children.ElementNode.Node.Parent, element.Parent)
                    && children.ElementNode.Node.AssociatedDescriptor == element.AssociatedDescriptor)
                {
                    return children;
                }

                var node = FindElementNodeViewModel(element, children);

                if (node != null)
                    return node;
            }

            return null;
        }

        private static bool ElementNodesMatchByHashCode(ElementNode node1, ElementNode node2)
        {
            // Two nulls match and a single null does not; otherwise equal GetHashCode values
            // decide.
            if (node1 == null)
                return node2 == null;

            if (node2 == null)
                return node1 == null;

            return node1.GetHashCode() == node2.GetHashCode();
        }

        /// <summary>
        /// Uses the orchestrator's active test. When it is not a Test, the as-cast gives null, and
        /// every root then updates against an empty descriptor list.
        /// </summary>
        internal void UpdateActiveNodes()
        {
            UpdateActiveNodes(Orchestrator.Current.ActiveTest as Test);
        }

        internal void UpdateActiveNodes(Test activeTest)
        {
            UpdateActiveElementNodes(activeTest);
            ElementsExplorerModel.UpdateActiveTestFilters();
        }

        /// <summary>
        /// With no active test the list stays empty, and every root updates against it. If the test
        /// has no light test, the method returns without updating anything.
        /// </summary>
        private void UpdateActiveElementNodes(Test activeTest)
        {
            List<ElementDescriptor> activeTestDescriptors = new List<ElementDescriptor>();
            if (activeTest != null)
            {
                var lightTest = activeTest.GetLightTestByTest();
                if (lightTest == null)
                {
                    return;
                }

                activeTestDescriptors = lightTest.GetElementDescriptors();
            }

            foreach (var node in _viewModel.LightNodesModels)
            {
                node.UpdateActiveState(activeTestDescriptors);
            }
        }

        internal static void FixElementRelationToActiveTest(ElementNode node, ElementsExplorerViewModel explorerViewModel, bool isNewElement)
        {
            // A node not found in the tree produces a null view model, which the overload below
            // ignores.
            FixElementRelationToActiveTest(FindElementNodeViewModel(node, explorerViewModel), isNewElement);
        }

        /// <summary>
        /// When an element changed descriptor list "Added or Removed" from automation step notifier, we need to also fix
        /// element relativeness to active test. NotifyActiveTestBeforeElementAdded called either to match the test and element or remove the element match
        /// </summary>
        /// <param name="nodeViewModel">nodeViewModel affected by added element</param>
        /// <param name="isNewElement">A value indicating whether this is new element, relation will be added</param>
        internal static void FixElementRelationToActiveTest(ElementNodeViewModel nodeViewModel, bool isNewElement)
        {
            // Only two changes happen: a new element already in the active test becomes related,
            // and an updated or removed element outside the test becomes unrelated. An existing
            // element inside the test, or a new one outside it, keeps its current flag. Nothing
            // changes without an active Test and its light test.
            if (nodeViewModel == null)
                return;
            var activeTest = Orchestrator.Current.ActiveTest as Test;
            if (ReferenceEquals(null, activeTest))
                return;
            var lightTest = activeTest.GetLightTestByTest();
            if (ReferenceEquals(null, lightTest))
                return;

            if (ContainsElementDescriptor(lightTest.GetElementDescriptors(), nodeViewModel.ElementNode.Node))
            {
                // If an element is already in the test and we are creating new element marked its as related.
                if (isNewElement)
                {
                    nodeViewModel.IsRelatedToActiveTest = true;
                    return;
                }
            }
            else if (!isNewElement)
            {
                // if the element does not contain in the test and we are updating/removing related elements that are ** NOT IN THE ACTIVE TEST - mark unrelated.
                // not this only effect current test view model not all view models.
                nodeViewModel.IsRelatedToActiveTest = false;
            }
        }

        /// <summary>
        /// The node counts as part of the test when its own descriptor, or any of its shadow
        /// descriptors, appears in the list. List.Contains compares using the descriptors' Equals.
        /// </summary>
        private static bool ContainsElementDescriptor(List<ElementDescriptor> listDescriptors, ElementNode elementNode)
        {
            if (listDescriptors.Contains(elementNode.AssociatedDescriptor))
                return true;

            foreach (var descriptor in elementNode.Shadows.Keys)
            {
                if (listDescriptors.Contains(descriptor))
                    return true;
            }

            return false;
        }
    }
}
