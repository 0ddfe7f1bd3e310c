/*
 * Backs the mock debug tool window: trace text is appended to an editor document, and mock
 * repositories with their mocks and invocations are kept as a tree of items in the control's
 * repository view. Each repository is addressed by an id and a path, where "/" means top level and
 * a path such as "/3/7" lists the ids of its ancestors from the top down. Two dictionaries keyed
 * by repository id hold the item's index within its parent and the path it was added under. Add,
 * find and remove all go through them, so each removal must shift sibling indexes and drop both
 * entries to keep later lookups on the right items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.VS.Async
{
    internal sealed class MockDebugWindowImpl : IMockDebugWindow
    {
        private MockDebugWindowControl mockDebugWindowContol;
        public MockDebugWindowControl Content
        {
            get { return this.mockDebugWindowContol; }
        }

        /// <summary>
        /// Maps a repository id to the index returned when its item was added to its parent, or -1
        /// if no parent was found. Indexes of later siblings are shifted when a sibling is removed.
        /// </summary>
        private Dictionary<int, int> repositoryViewItemsMapping = new Dictionary<int, int>();

        /// <summary>
        /// Path each repository was added under; sibling index shifting compares these strings
        /// exactly.
        /// </summary>
        private Dictionary<int, string> repositoryViewItemsPaths = new Dictionary<int, string>();

        public MockDebugWindowImpl()
        {
            this.mockDebugWindowContol = new MockDebugWindowControl();
        }

        public void AppendTraceMessage(string traceMessage, bool insertNewLine)
        {
            // Inserting at the current snapshot length appends to the end of the trace; the line
            // break goes after the message, so with insertNewLine false the next message continues
            // on the same line.
            int offset = this.mockDebugWindowContol.traceEditor.Document.CurrentSnapshot.Length;
            if (insertNewLine)
            {
                traceMessage += Environment.NewLine;
            }
            this.mockDebugWindowContol.traceEditor.Document.Insert(offset, traceMessage);
        }

        public void ClearTraceMessages()
        {
            this.mockDebugWindowContol.ClearTraceMessages();
        }

        public void AddRepository(int repositoryId, string repositoryPath, MethodMock methodInfo)
        {
            if (this.mockDebugWindowContol.mockRepositoryTreeView == null)
            {
                return;
            }
            var builder = new StringBuilder();
            // A path of exactly "/" marks a top-level repository, labelled "Arrangements"; any
            // other path gives "Dependent arrangements". The type name is the text before the
            // first comma, so a declaring type "Ns.Foo, Asm" with method Bar gives "Arrangements
            // (Ns.Foo.Bar)".
            builder.Append(repositoryPath.StartsWith("/") && repositoryPath.Length == 1 ? "Arrangements" : "Dependent arrangements");
            builder.Append(" (");
            builder.Append(methodInfo.DeclaringType.EscapedStringValue.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries)[0]);
            builder.Append(".");
            builder.Append(methodInfo.Name);
            builder.Append(")");
            var item = new RepositoryTreeViewItem { Text = builder.ToString() };
            this.AddRepositoryItem(repositoryId, repositoryPath, item);
        }

        public void RemoveRepository(int repositoryId, string repositoryPath)
        {
            this.RemoveRepositoryItem(repositoryId, repositoryPath);
        }

        public void RemoveAllRepositories()
        {
            // The dictionaries are cleared with the items, since their stored indexes would
            // otherwise point into a tree that no longer holds those items.
            this.mockDebugWindowContol.mockRepositoryTreeView.Items.Clear();
            this.repositoryViewItemsMapping.Clear();
            this.repositoryViewItemsPaths.Clear();
        }

        public void ResetMockRepositoryViewDetails()
        {
            this.mockDebugWindowContol.ResetMockRepositoryViewDetails();
        }

        public void AddMock(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            // If the repository isn't found the mock is dropped, and later invocations and updates
            // for it find nothing either.
            var repositoryItem = this.FindRepositoryItem(repositoryId, repositoryPath);
            if (repositoryItem != null)
            {
                var mockItem = new MockTreeViewItem(mock.MethodMock, argumentMatchers);
                repositoryItem.AddItem(mockItem);
            }
        }

        public void AddMockInvocation(int repositoryId, string repositoryPath, Mock mock, Invocation invocation)
        {
            var mockItem = this.FindMockTreeViewItem(repositoryId, repositoryPath, mock);
            if (mockItem != null)
            {
                // Titles are numbered from the current count, so the first invocation is
                // "Invocation 1"; the new-invocations indicator is then refreshed, and the details
                // pane only if this mock is the selected item.
                mockItem.Invocations.Add(new DebugWindow.MockInvocationItem
                {
                    Title = "Invocation " + (mockItem.Invocations.Count + 1).ToString(),
                    Invocation = invocation,
                    IsPristine = true
                });
                this.mockDebugWindowContol.UpdateNewMockInvocationsIndicatorVisibility();

                if (this.IsSelectedRepositoryTreeViewItem(mockItem))
                {
                    this.mockDebugWindowContol.UpdateMockRepositoryViewDetails(mockItem);
                }
            }
        }

        public void UpdateMock(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            var mockItem = this.FindMockTreeViewItem(repositoryId, repositoryPath, mock);
            if (mockItem != null)
            {
                var updated = false;
                if (argumentMatchers != null && argumentMatchers.Length > 0)
                {
                    // Two cases change anything. If fewer matchers arrive and the last is Any,
                    // every stored matcher from that position on becomes Any: with 3 stored and
                    // (x, Any) arriving, stored items 1 and 2 become Any and item 0 is kept. If
                    // the counts match, each stored matcher is updated in place. Any other count,
                    // or a null or empty array, leaves the mock as it was and skips the details
                    // refresh.
                    if (argumentMatchers.Length < mockItem.ArgumentMatchers.Count &&
                        argumentMatchers[argumentMatchers.Length - 1].Kind == MatcherKind.Any)
                    {
                        // Drop all other matchers after an ArgsAny wildcard matcher.
                        for (int i = argumentMatchers.Length - 1; i < mockItem.ArgumentMatchers.Count; i++)
                        {
                            mockItem.ArgumentMatchers[i].Matcher.Kind = MatcherKind.Any;
                        }
                        updated = true;
                    }
                    else if (argumentMatchers.Length == mockItem.ArgumentMatchers.Count)
                    {
                        for (int i = 0; i < argumentMatchers.Length; i++)
                        {
                            if (argumentMatchers[i].Kind == MatcherKind.Any)
                            {
                                // Don't drop data about ref/out updates.
                                mockItem.ArgumentMatchers[i].Matcher.Kind = argumentMatchers[i].Kind;
                            }
                            else
                            {
                                mockItem.ArgumentMatchers[i].Matcher = argumentMatchers[i];
                            }
                        }
                        updated = true;
                    }
                }
                if (updated && this.IsSelectedRepositoryTreeViewItem(mockItem))
                {
                    this.mockDebugWindowContol.UpdateMockRepositoryViewDetails(mockItem);
                }
            }
        }

        public void ShowWaitPane(bool show, string text, bool showProgress)
        {
            // The label is only overwritten when showing with non-empty text, so otherwise the
            // previous message stays. The wait panel and the dock panel are shown in turn, never
            // both, and the progress bar runs only when show and showProgress are both true.
            if (show && !string.IsNullOrEmpty(text))
            {
                this.mockDebugWindowContol.WaitLabel.Text = text;
            }
            this.mockDebugWindowContol.WaitStatus.Visibility = show && showProgress ? Visibility.Visible : Visibility.Collapsed;
            this.mockDebugWindowContol.WaitStatus.IsIndeterminate = show && showProgress;
            this.mockDebugWindowContol.WaitPanel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            this.mockDebugWindowContol.DockPanel.Visibility = show ? Visibility.Collapsed : Visibility.Visible;
        }

        private bool IsSelectedRepositoryTreeViewItem<T>(T treeViewItem) where T : TreeViewItem
        {
            if (this.mockDebugWindowContol.mockRepositoryTreeView != null)
            {
                // The cast yields null when the selection is another item type, and the comparison
                // is by reference, so only the very same item counts as selected.
                var selectedItem = this.mockDebugWindowContol.mockRepositoryTreeView.SelectedItem as T;
                if (treeViewItem == selectedItem)
                {
                    return true;
                }
            }
            return false;
        }

        private T GetSelectedRepositoryTreeViewItem<T>(IEnumerable<T> items)
            where T : TreeViewItem
        {
            return items
                .OfType<T>()
                .Where(item => this.IsSelectedRepositoryTreeViewItem(item))
                .FirstOrDefault();
        }

        private MockTreeViewItem FindMockTreeViewItem(int repositoryId, string repositoryPath, Mock mock)
        {
            if (this.mockDebugWindowContol.mockRepositoryTreeView == null)
            {
                return null;
            }
            MockTreeViewItem mockItem = null;
            var repositoryItem = this.FindRepositoryItem(repositoryId, repositoryPath);
            if (repositoryItem != null)
            {
                // Mock action instances are listed on the mock repository level (mock -> mock action instance...)
                for (var someRepositoryItem = repositoryItem; someRepositoryItem != null; someRepositoryItem = someRepositoryItem.Parent as RepositoryTreeViewItem)
                {
                    // The search starts among the repository's own mocks and climbs through parent
                    // repositories, stopping at the first one holding a mock for the same method.
                    // It ends at an item whose Parent isn't a RepositoryTreeViewItem, such as a
                    // top-level item, which is added to the view directly and so gets no Parent.
                    mockItem = someRepositoryItem.Items
                        .OfType<MockTreeViewItem>()
                        .Where(item => item.MethodInfo.Equals(mock.MethodMock))
                        .FirstOrDefault();
                    if (mockItem != null)
                    {
                        break;
                    }
                }
            }
            return mockItem;
        }

        private RepositoryTreeViewItem FindParentRepositoryItemToPath(string repositoryPath, RepositoryTreeViewItem parent = null)
        {
            if (this.mockDebugWindowContol.mockRepositoryTreeView == null)
            {
                return null;
            }
            RepositoryTreeViewItem targetItem = null;
            // Each path segment must be numeric and already mapped. The first id is resolved to
            // its index at the current level, the item there becomes the new parent, and the rest
            // of the path is searched under it. For "/3/7", id 3 picks a top-level item, id 7
            // picks its child, and the empty remainder returns that child: the item for the last
            // id, under which the repository itself lives.
            var repositoryIds = repositoryPath.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries).Select(id => int.Parse(id)).ToList();
            // An empty id list, reached at the end of the recursion, returns the item found so
            // far; a bare "/" on the first call returns null.
            if (repositoryIds.Count == 0)
            {
                targetItem = parent;
            }
            else
            {
                var index = this.repositoryViewItemsMapping[repositoryIds[0]];
                if (parent == null)
                {
                    parent = this.mockDebugWindowContol.mockRepositoryTreeView.Items.GetItemAt(index) as RepositoryTreeViewItem;
                }
                else
                {
                    parent = parent.GetAt(index) as RepositoryTreeViewItem;
                }
                repositoryIds.RemoveAt(0);
                targetItem = this.FindParentRepositoryItemToPath("/" + string.Join("/", repositoryIds), parent);
            }
            return targetItem;
        }

        private RepositoryTreeViewItem FindRepositoryItem(int repositoryId, string repositoryPath)
        {
            if (this.mockDebugWindowContol.mockRepositoryTreeView == null)
            {
                return null;
            }
            RepositoryTreeViewItem item = null;
            int itemIndex = -1;
            // The mapped index is into the view's items for a top-level path, otherwise into the
            // children of the parent resolved from the path. An unknown id, a missing parent or an
            // index of -1 under a parent gives null.
            if (this.repositoryViewItemsMapping.TryGetValue(repositoryId, out itemIndex))
            {
                if (repositoryPath.StartsWith("/") && repositoryPath.Length == 1)
                {
                    item = this.mockDebugWindowContol.mockRepositoryTreeView.Items.GetItemAt(itemIndex) as RepositoryTreeViewItem;
                }
                else
                {
                    var parent = FindParentRepositoryItemToPath(repositoryPath);
                    if (parent != null)
                    {
                        item = parent.GetAt(itemIndex) as RepositoryTreeViewItem;
                    }
                }
            }
            return item;
        }

        private void AddRepositoryItem(int repositoryId, string repositoryPath, RepositoryTreeViewItem item)
        {
            if (this.mockDebugWindowContol.mockRepositoryTreeView == null)
            {
                return;
            }
            var index = -1;
            if (repositoryPath.StartsWith("/") && repositoryPath.Length == 1)
            {
                index = this.mockDebugWindowContol.mockRepositoryTreeView.Items.Add(item);
            }
            else
            {
                var target = this.FindParentRepositoryItemToPath(repositoryPath);
                if (target != null)
                {
                    index = target.AddItem(item);
                }
            }
            // Storing the path with the index lets removal of a sibling shift this index later.
            // Adding a known id again overwrites both entries, and the earlier item stays in the
            // tree.
            this.repositoryViewItemsMapping[repositoryId] = index;
            this.repositoryViewItemsPaths[repositoryId] = repositoryPath;
        }

        private void ShiftLaterSiblingIndexes(string repositoryPath, int removedIndex)
        {
            // Keys are copied first because values change inside the loop. Only items under the
            // exact same path string with a higher index move down by one: with siblings under
            // "/4" at 0, 1 and 2, removing 1 turns the stored 2 into 1.
            foreach (var id in this.repositoryViewItemsMapping.Keys.ToList())
            {
                string path;
                if (this.repositoryViewItemsMapping[id] > removedIndex &&
                    this.repositoryViewItemsPaths.TryGetValue(id, out path) && path == repositoryPath)
                {
                    this.repositoryViewItemsMapping[id]--;
                }
            }
        }

        private void RemoveRepositoryItem(int repositoryId, string repositoryPath)
        {
            if (this.mockDebugWindowContol.mockRepositoryTreeView == null)
            {
                return;
            }
            var index = -1;
            if (this.repositoryViewItemsMapping.TryGetValue(repositoryId, out index))
            {
                if (repositoryPath.StartsWith("/") && repositoryPath.Length == 1)
                {
                    var repositoryItem = this.mockDebugWindowContol.mockRepositoryTreeView.Items.GetItemAt(index) as RepositoryTreeViewItem;
                    // If a mock directly under the removed top-level repository is selected, the
                    // details pane is reset before the item is removed.
                    if (repositoryItem != null && this.GetSelectedRepositoryTreeViewItem(repositoryItem.Items.OfType<MockTreeViewItem>()) != null)
                    {
                        this.ResetMockRepositoryViewDetails();
                    }
                    this.mockDebugWindowContol.mockRepositoryTreeView.Items.RemoveAt(index);
                    this.ShiftLaterSiblingIndexes(repositoryPath, index);
                }
                else
                {
                    var target = FindParentRepositoryItemToPath(repositoryPath);
                    if (target != null)
                    {
                        // For a nested repository, the selection check covers the mocks listed
                        // directly under its parent item, then the child at the mapped index is
                        // removed from that parent.
                        if (this.GetSelectedRepositoryTreeViewItem(target.Items.OfType<MockTreeViewItem>()) != null)
                        {
                            this.ResetMockRepositoryViewDetails();
                        }
                        target.RemoveAt(index);
                        this.ShiftLaterSiblingIndexes(repositoryPath, index);
                    }
                }
                // Both entries go only when the id was known; an unknown id changes nothing.
                this.repositoryViewItemsMapping.Remove(repositoryId);
                this.repositoryViewItemsPaths.Remove(repositoryId);
            }
        }
    }
}
