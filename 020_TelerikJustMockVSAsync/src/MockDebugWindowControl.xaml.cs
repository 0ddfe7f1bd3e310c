/*
 * Drives a WPF tool window with two panes: a mock repository browser and a trace log, switched by
 * toolbar radio buttons. Selecting a mock tree node fills the argument-matcher and invocation
 * lists. Selecting an entry in either list builds title/value rows bound to an ItemsControl, and a
 * selected invocation argument opens a third details panel whose grid column collapses while it is
 * empty. The constructor must run first, because it caches the named XAML parts that every handler
 * uses. A pristine flag on each invocation drives a new-invocations indicator, and the trace
 * editor's follow-tail toggle is suspended while its search panel is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.JustMock.DebugWindow.Service.Model;
using Telerik.JustMock.VS.Async.DebugWindow;
using Telerik.Windows.Controls;
using Label = System.Windows.Controls.Label;

namespace Telerik.JustMock.VS.Async
{
    public partial class MockDebugWindowControl
    {
        /// <summary>
        /// References to named XAML parts, each assigned once in the constructor and then shared by
        /// all the partial-class sections below.
        /// </summary>
        internal readonly RadSyntaxEditor traceEditor;
        internal readonly TreeView mockRepositoryTreeView;
        internal readonly ListBox argumentMatchersList;
        internal readonly ItemsControl argumentMatcherDetails;
        internal readonly ListBox invocationsList;
        internal readonly ItemsControl invocationDetails;
        internal readonly Label invocationArgumentsDetailsTitle;
        internal readonly ItemsControl invocationArgumentsDetails;
        internal readonly RadToggleButton followTailButton;

        /// <summary>
        /// Whether follow tail was checked when the search panel opened, so that closing the panel
        /// can restore that state.
        /// </summary>
        bool followTailButtonCheckedOnSearchOpened;

        public MockDebugWindowControl()
        {
            // Must run before any PART_ member is read, since those members are only populated by
            // InitializeComponent.
            this.InitializeComponent();

            this.traceEditor = this.PART_TraceEditor;
            // Removes the first entry from the editor's scrollable left margins.
            this.traceEditor.Margins.ScrollableLeft.RemoveAt(0);
            this.mockRepositoryTreeView = this.PART_MockRepositoryTreeView;
            this.argumentMatchersList = this.PART_ArgumentMatchersList;
            this.argumentMatcherDetails = this.PART_ArgumentMatcherDetailsItemsControl;
            this.invocationsList = this.PART_InvocationsList;
            this.invocationDetails = this.PART_InvocationDetailsItemsControl;
            // The label and the ItemsControl are found by type as the first match inside the grid,
            // so either can be null; later code null-checks both.
            this.invocationArgumentsDetailsTitle = this.PART_InvocationArgumentsDetailsContentGrid.ChildrenOfType<Label>().FirstOrDefault();
            this.invocationArgumentsDetails = this.PART_InvocationArgumentsDetailsContentGrid.ChildrenOfType<ItemsControl>().FirstOrDefault();
            // No arguments are bound yet, so this collapses the argument details panel and sets
            // its column width to zero.
            this.ResetInvocationArgumentsDetailsVisibility();

            this.followTailButton = this.PART_FollowTailButton;
            // Follow tail starts enabled.
            this.followTailButton.IsChecked = true;
        }

        internal void ClearTraceMessages()
        {
            // Clears the trace by replacing the whole document with a new empty TextDocument.
            this.traceEditor.Document = new Telerik.Windows.SyntaxEditor.Core.Text.TextDocument();
        }

        /// <summary>
        /// Clears both sub-panes, for example when the selected tree node is not a mock.
        /// </summary>
        internal void ResetMockRepositoryViewDetails()
        {
            this.ResetMockArgumentMatchersViewDetails();
            this.ResetMockInvocationsViewDetails();
        }

        /// <summary>
        /// For a node with matchers, binds the list and selects index 0 when nothing is selected,
        /// which lets the selection handler fill the details. If a selection is still present after
        /// rebinding, its details are refreshed directly. Invocations get the same first-item
        /// selection but no direct refresh. An empty collection resets that sub-pane instead.
        /// </summary>
        internal void UpdateMockRepositoryViewDetails(MockTreeViewItem mockTreeViewItem)
        {
            if (mockTreeViewItem.ArgumentMatchers.Count > 0)
            {
                this.argumentMatchersList.ItemsSource = mockTreeViewItem.ArgumentMatchers;
                if (this.argumentMatchersList.SelectedIndex == -1)
                {
                    this.argumentMatchersList.SelectedIndex = 0;
                }
                else if (this.argumentMatchersList.SelectedItem is MockArgumentMatcherItem argumentMatcher)
                {
                    this.UpdateArgumentMatcherDetails(argumentMatcher);
                }
            }
            else
            {
                this.ResetMockArgumentMatchersViewDetails();
            }

            if (mockTreeViewItem.Invocations.Count > 0)
            {
                this.invocationsList.ItemsSource = mockTreeViewItem.Invocations;
                if (this.invocationsList.SelectedIndex == -1)
                {
                    this.invocationsList.SelectedIndex = 0;
                }
            }
            else
            {
                this.ResetMockInvocationsViewDetails();
            }
        }

        internal void UpdateNewMockInvocationsIndicatorVisibility()
        {
            // The indicator is visible when at least one item in the list is still pristine, and
            // hidden when the list is empty or every item has been seen.
            var invocations = this.invocationsList.Items.Cast<MockInvocationItem>().ToList();
            if (invocations != null && invocations.Count > 0)
            {
                if (invocations.Any(i => i.IsPristine))
                {
                    this.PART_NewInvocationsIndicator.Visibility = Visibility.Visible;
                    return;
                }
            }

            this.PART_NewInvocationsIndicator.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Ties the argument details panel to whether its ItemsControl has items. When empty, the
        /// grid is collapsed and the column width is set to 0; otherwise the column takes one star
        /// share. Nothing changes if the ItemsControl was not found in the constructor.
        /// </summary>
        void ResetInvocationArgumentsDetailsVisibility()
        {
            if (this.invocationArgumentsDetails != null)
            {
                if (!this.invocationArgumentsDetails.HasItems)
                {
                    this.PART_InvocationArgumentsDetailsContentGrid.Visibility = Visibility.Collapsed;
                    this.PART_InvocationArgumentsDetailsColumn.Width = new GridLength(0);
                }
                else
                {
                    this.PART_InvocationArgumentsDetailsContentGrid.Visibility = Visibility.Visible;
                    this.PART_InvocationArgumentsDetailsColumn.Width = new GridLength(1, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// Unbinds the matcher list and its details together, so no stale details stay on screen
        /// after the list empties.
        /// </summary>
        void ResetMockArgumentMatchersViewDetails()
        {
            this.argumentMatchersList.ItemsSource = null;
            this.argumentMatcherDetails.ItemsSource = null;
        }

        /// <summary>
        /// Unbinds the invocation list, its details and the argument drill-down, then collapses the
        /// argument panel through the visibility check.
        /// </summary>
        void ResetMockInvocationsViewDetails()
        {
            this.invocationsList.ItemsSource = null;
            this.invocationDetails.ItemsSource = null;
            if (this.invocationArgumentsDetails != null)
            {
                this.invocationArgumentsDetails.ItemsSource = null;
            }

            // Hide the new invocation indicator
            this.PART_NewInvocationsIndicator.Visibility = Visibility.Hidden;
            this.ResetInvocationArgumentsDetailsVisibility();
        }

        /// <summary>
        /// MockRepository shows its grid and collapses the trace grid together with the clear and
        /// follow-tail buttons, and DebugTrace does the reverse. Collapsed means the hidden pane
        /// takes no layout space. The method returns early if any part is missing.
        /// </summary>
        void UpdatePaneElementsVisibility(MainToolbarSelection selection)
        {
            var mockRepositoryContentGrid = this.PART_MockRepositoryContentGrid;
            var debugTraceContentGrid = this.PART_DebugTraceContentGrid;
            var clearTraceButton = this.PART_ClearTraceButton;
            var followTailButton = this.PART_FollowTailButton;
            if (mockRepositoryContentGrid == null || debugTraceContentGrid == null || clearTraceButton == null || this.followTailButton == null)
                return;

            switch (selection)
            {
                case MainToolbarSelection.MockRepository:
                    mockRepositoryContentGrid.Visibility = Visibility.Visible;
                    debugTraceContentGrid.Visibility = clearTraceButton.Visibility = followTailButton.Visibility = Visibility.Collapsed;
                    break;
                case MainToolbarSelection.DebugTrace:
                    mockRepositoryContentGrid.Visibility = Visibility.Collapsed;
                    debugTraceContentGrid.Visibility = clearTraceButton.Visibility = followTailButton.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Uses Hidden rather than Collapsed, so the inactive grid keeps its layout space.
        /// Behaviors has no case, so passing it leaves both grids as they are.
        /// </summary>
        void UpdateMockPaneElementsVisibility(MockDetailsToolbarSelection selction)
        {
            var argumentMatchersContentGrid = this.PART_ArgumentMatchersContentGrid;
            var invocationsContentGrid = this.PART_InvocationsContentGrid;
            if (argumentMatchersContentGrid == null || invocationsContentGrid == null)
                return;

            switch (selction)
            {
                case MockDetailsToolbarSelection.ArgumentMatchers:
                    argumentMatchersContentGrid.Visibility = Visibility.Visible;
                    invocationsContentGrid.Visibility = Visibility.Hidden;
                    break;
                case MockDetailsToolbarSelection.Invocations:
                    argumentMatchersContentGrid.Visibility = Visibility.Hidden;
                    invocationsContentGrid.Visibility = Visibility.Visible;
                    break;
            }
        }

        void ClearTraceButtonClick(object sender, RoutedEventArgs e)
        {
            this.ClearTraceMessages();
        }

        void OnMockRepositoryButtonChecked(object sender, RoutedEventArgs e)
        {
            // Moves logical focus within this control's focus scope to the radio button that
            // became checked.
            FocusManager.SetFocusedElement(this, sender as RadioButton);
            this.UpdatePaneElementsVisibility(MainToolbarSelection.MockRepository);
        }

        void OnDebugTraceButtonChecked(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, sender as RadioButton);
            this.UpdatePaneElementsVisibility(MainToolbarSelection.DebugTrace);
        }

        void OnMockArgumentMatchersButtonChecked(object sender, RoutedEventArgs e)
        {
            FocusManager.SetFocusedElement(this, sender as RadioButton);
            this.UpdateMockPaneElementsVisibility(MockDetailsToolbarSelection.ArgumentMatchers);
        }

        /// <summary>
        /// Besides switching grids, this handles the indicator: when the Invocations tab becomes
        /// checked and the list has items, a pristine selected invocation is marked seen and the
        /// indicator is recomputed. This pairs with InvocationsListSelectionChanged, which leaves
        /// an auto-selected item pristine while this tab is not shown.
        /// </summary>
        void OnMockInvocationsButtonChecked(object sender, RoutedEventArgs e)
        {
            var invocationsButton = sender as RadioButton;
            FocusManager.SetFocusedElement(this, invocationsButton);
            this.UpdateMockPaneElementsVisibility(MockDetailsToolbarSelection.Invocations);

            // If we have just navigated to the Invocations Grid then we should handle the New Invocation Indicator
            if (invocationsButton.IsChecked.Value && this.invocationsList.Items.Count > 0)
            {
                if (this.invocationsList.SelectedItem is MockInvocationItem invocationItem && invocationItem.IsPristine)
                {
                    invocationItem.IsPristine = false;
                    this.UpdateNewMockInvocationsIndicatorVisibility();
                }
            }
        }

        /// <summary>
        /// The exact type comparison means subclasses of MockTreeViewItem and other node kinds
        /// reset the details. A null selection leaves the current views untouched.
        /// </summary>
        void MockRepositoryTreeViewItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedItem = (sender as TreeView).SelectedItem;
            if (selectedItem != null)
            {
                if (selectedItem.GetType() == typeof(MockTreeViewItem))
                {
                    this.UpdateMockRepositoryViewDetails(selectedItem as MockTreeViewItem);
                }
                else
                {
                    this.ResetMockRepositoryViewDetails();
                }
            }
        }
    }
}

// Argument Matchers
namespace Telerik.JustMock.VS.Async
{
    public partial class MockDebugWindowControl
    {
        /// <summary>
        /// A null or non-matcher selection is ignored, so the details keep their previous rows.
        /// </summary>
        void ArgumentMatchersListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var argumentMatcherListBox = sender as ListBox;
            if (argumentMatcherListBox.SelectedItem is MockArgumentMatcherItem argumentMatcherItem)
            {
                this.UpdateArgumentMatcherDetails(argumentMatcherItem);
            }
        }

        /// <summary>
        /// Builds four fixed rows: matcher type, expression, argument type and argument name. A
        /// fifth "Params Argument" row, holding the boolean itself, is added only when the argument
        /// is a params argument.
        /// </summary>
        void UpdateArgumentMatcherDetails(MockArgumentMatcherItem argumentMatcherItem)
        {
            var typeString = ToArgumentMatcherTypeString(argumentMatcherItem.Matcher.Kind);
            var expressionString = argumentMatcherItem.Matcher.ExpressionString;
            var escapedArgTypeString = argumentMatcherItem.Matcher.ArgType.EscapedStringValue;
            var argName = argumentMatcherItem.Matcher.ArgName;
            var isParams = argumentMatcherItem.Matcher.IsArgParam;

            var argumentDetails = new List<MockArgumentMatcherDetailsItem>()
            {
                new MockArgumentMatcherDetailsItem() { Title = "Matcher Type", Value = typeString },
                new MockArgumentMatcherDetailsItem() { Title = "Expression", Value = expressionString },
                new MockArgumentMatcherDetailsItem() { Title = "Argument Type", Value = escapedArgTypeString },
                new MockArgumentMatcherDetailsItem() { Title = "Argument Name", Value = argName },
            };

            if (isParams)
            {
                argumentDetails.Add(new MockArgumentMatcherDetailsItem() { Title = "Params Argument", Value = isParams });
            }

            this.argumentMatcherDetails.ItemsSource = argumentDetails;
        }

        /// <summary>
        /// Which main pane is shown; used by UpdatePaneElementsVisibility.
        /// </summary>
        enum MainToolbarSelection
        {
            MockRepository,
            DebugTrace
        }

        /// <summary>
        /// Which mock details sub-pane is shown; only the first two values are handled.
        /// </summary>
        enum MockDetailsToolbarSelection
        {
            ArgumentMatchers,
            Invocations,
            Behaviors
        }

        /// <summary>
        /// Turns a matcher kind into display text. MatcherKind.Null is shown as "Null Or Empty
        /// String", and any kind not listed here falls back to "Unknown".
        /// </summary>
        static string ToArgumentMatcherTypeString(MatcherKind kind)
        {
            switch (kind)
            {
                case MatcherKind.IgnoreArgument: return "Ignore Argument";
                case MatcherKind.ByValue: return "By Value";
                case MatcherKind.ByType: return "By Type";
                case MatcherKind.Null: return "Null Or Empty String";
                case MatcherKind.ByRange: return "By Range";
                case MatcherKind.ByPredicate: return "By Predicate";
                default: return "Unknown";
            }
        }
    }
}

// Invocations
namespace Telerik.JustMock.VS.Async
{
    public partial class MockDebugWindowControl
    {
        /// <summary>
        /// Decides whether a selection counts as seen. For example, when the list has exactly one
        /// pristine item and the Invocations tab is not checked, the indicator is shown and the
        /// item stays pristine. This is the case of the first invocation auto-selected while
        /// another tab is visible. In every other case, the selected item is marked seen and the
        /// indicator is recomputed from all items.
        /// </summary>
        void InvocationsListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var invocationsListBox = sender as ListBox;
            if (invocationsListBox.SelectedItem is MockInvocationItem invocationItem)
            {
                // Checking to see if the indicator should now be dismissed
                var shouldHideIndicatorAfterSelectionUpdate = invocationsListBox.Items.Count == 1 && invocationItem.IsPristine && !this.PART_InvocationsButton.IsChecked.Value;
                this.UpdateInvocationDetails(invocationItem);
                if (shouldHideIndicatorAfterSelectionUpdate)
                {
                    this.PART_NewInvocationsIndicator.Visibility = Visibility.Visible;
                }
                else
                {
                    invocationItem.IsPristine = false;
                    this.UpdateNewMockInvocationsIndicatorVisibility();
                }
            }
        }

        /// <summary>
        /// Builds five rows: instance type, instance value, arguments, result type and result
        /// value. The Arguments row uses the custom template with one item per argument, or shows
        /// plain "None" when there are none. It then clears the previous argument drill-down and
        /// binds the per-argument list box found inside the rendered Arguments row.
        /// </summary>
        void UpdateInvocationDetails(MockInvocationItem invocationItem)
        {
            var instanceType = ExtractTypeName(invocationItem.Invocation.Instance.AssemblyQualifiedName);
            var instanceValue = invocationItem.Invocation.Instance.StringValue;

            var argumentsDetailsItem = new MockInvocationDetailsItem() { Title = "Arguments" };
            if (invocationItem.Invocation.Arguments.Length > 0)
            {
                argumentsDetailsItem.UseCustomTemplate = true;

                var argumentIndex = 1;
                // The sequence is materialized once. Titles are numbered from 1 in argument order,
                // for example "Argument 1" and "Argument 2" for two arguments.
                var argumentsDetailsItemCollection = invocationItem.Invocation.Arguments.Select(argument => new MockInvocationArgumentItem()
                {
                    Title = $"Argument {argumentIndex++}",
                    ArgumentType = ExtractTypeName(argument.AssemblyQualifiedName),
                    ArgumentValue = argument.StringValue
                }).ToList();
                argumentsDetailsItem.ArgumentDetails = argumentsDetailsItemCollection;
            }
            else
            {
                argumentsDetailsItem.UseCustomTemplate = false;
                argumentsDetailsItem.Value = "None";
            }

            var returnValueType = ExtractTypeName(invocationItem.Invocation.ReturnValue.AssemblyQualifiedName);
            var returnValueValue = invocationItem.Invocation.ReturnValue.StringValue;
            var invocationDetails = new List<MockInvocationDetailsItem>()
            {
                new MockInvocationDetailsItem() { Title = "Instance Type", Value = instanceType },
                new MockInvocationDetailsItem() { Title = "Instance Value", Value = instanceValue },
                argumentsDetailsItem,
                new MockInvocationDetailsItem() { Title = "Result Type", Value = returnValueType },
                new MockInvocationDetailsItem() { Title = "Result Value", Value = returnValueValue }
            };
            this.invocationDetails.ItemsSource = invocationDetails;

            // Clears the drill-down left over from the previously selected invocation's argument,
            // then collapses the panel now that it has no items.
            if (this.invocationArgumentsDetails != null)
            {
                this.invocationArgumentsDetails.ItemsSource = null;
                this.ResetInvocationArgumentsDetailsVisibility();
            }

            if (this.invocationArgumentsDetailsTitle != null)
            {
                this.invocationArgumentsDetailsTitle.DataContext = null;
            }

            // The per-argument list lives inside the Arguments row's data template, so it can only
            // be reached through the visual tree. If it is not found, the list stays unbound.
            if (invocationItem.Invocation.Arguments.Length > 0)
            {
                var invocationArgumentListBox = this.GetInvocationArgumentsListBox("Arguments");
                if (invocationArgumentListBox != null)
                {
                    invocationArgumentListBox.ItemsSource = argumentsDetailsItem.ArgumentDetails;
                }
            }
        }

        /// <summary>
        /// Searches the visual tree under the details ItemsControl for a ContentPresenter whose
        /// content uses the custom template and has the given title. It asks that presenter's
        /// template selector for the template, applies the template, and uses FindName to get the
        /// named element from the presenter's template instance. Returns null when no presenter
        /// matches.
        /// </summary>
        ListBox GetInvocationArgumentsListBox(string title, string controlName = "PART_InvocationArgumentsList")
        {
            ListBox invocationArgumentListBox = null;

            var argumentsContentPresenter = FindVisualChildren<ContentPresenter>(this.invocationDetails)
                                     .Where(presenter => (presenter.Content as MockInvocationDetailsItem).UseCustomTemplate && (presenter.Content as MockInvocationDetailsItem).Title == title)
                                     .FirstOrDefault();
            if (argumentsContentPresenter != null)
            {
                var dataTemplate = argumentsContentPresenter.ContentTemplateSelector.SelectTemplate(argumentsContentPresenter.Content, argumentsContentPresenter);
                argumentsContentPresenter.ApplyTemplate();
                invocationArgumentListBox = (ListBox)dataTemplate.FindName(controlName, argumentsContentPresenter);
            }

            return invocationArgumentListBox;
        }

        /// <summary>
        /// Lazy depth-first, pre-order walk: each matching child is yielded before its own
        /// descendants. A null root yields nothing.
        /// </summary>
        static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (var childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the text before the first comma; for example, "System.Int32, mscorlib" gives
        /// "System.Int32".
        /// </summary>
        static string ExtractTypeName(string assemblyQualifiedName)
        {
            return assemblyQualifiedName.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)[0];
        }

        /// <summary>
        /// A null or non-argument selection leaves the old rows in place, but the visibility is
        /// still re-evaluated.
        /// </summary>
        void InvocationArgumentsListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var invocationsArgumentsListBox = sender as ListBox;
            if (invocationsArgumentsListBox.SelectedItem is MockInvocationArgumentItem invocationArgumentItem)
            {
                this.UpdateInvocationArgumentDetails(invocationArgumentItem);
            }

            // Done last because setting the ItemsSource above resets the visibility
            this.ResetInvocationArgumentsDetailsVisibility();
        }

        /// <summary>
        /// Shows two rows, the argument's type and value. The title label's DataContext is set to
        /// the argument item, so bindings in the label resolve against the selected argument.
        /// </summary>
        void UpdateInvocationArgumentDetails(MockInvocationArgumentItem invocationArgumentItem)
        {
            var argumentsDetails = new List<MockInvocationArgumentDetailsItem>()
            {
                new MockInvocationArgumentDetailsItem() { Title = "Type", Value = invocationArgumentItem.ArgumentType },
                new MockInvocationArgumentDetailsItem() { Title = "Value", Value = invocationArgumentItem.ArgumentValue }
            };
            this.invocationArgumentsDetails.ItemsSource = argumentsDetails;

            if (this.invocationArgumentsDetailsTitle != null)
            {
                this.invocationArgumentsDetailsTitle.DataContext = invocationArgumentItem;
            }
        }
    }
}

// Trace Editor
namespace Telerik.JustMock.VS.Async
{
    public partial class MockDebugWindowControl
    {
        /// <summary>
        /// While searching, follow tail is unchecked and disabled. Its prior state is saved first
        /// so that closing the search can restore it.
        /// </summary>
        void TraceEditorSearchPanelOpened(object sender, EventArgs e)
        {
            this.followTailButtonCheckedOnSearchOpened = this.followTailButton.IsChecked.Value;
            if (this.followTailButtonCheckedOnSearchOpened)
            {
                this.followTailButton.IsChecked = false;
            }
            this.followTailButton.IsEnabled = false;
        }

        /// <summary>
        /// Re-checks follow tail only if it was checked when the search opened; otherwise it stays
        /// off. The button is re-enabled in both cases.
        /// </summary>
        void TraceEditorSearchPanelClosed(object sender, EventArgs e)
        {
            if (this.followTailButtonCheckedOnSearchOpened)
            {
                this.followTailButton.IsChecked = this.followTailButtonCheckedOnSearchOpened;
            }
            this.followTailButton.IsEnabled = true;
        }

        /// <summary>
        /// The editor auto-scrolls to the caret on each text change only while the button is
        /// checked.
        /// </summary>
        void OnFollowTailButtonToggled(object sender, RoutedEventArgs e)
        {
            this.traceEditor.AutoScrollToCaretOnTextChange = this.followTailButton.IsChecked.Value;
        }
    }
}
