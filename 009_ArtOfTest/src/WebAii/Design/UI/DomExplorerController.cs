/*
 * Drives the explorer's tree view over an automation host's element hierarchy and supports
 * searching and navigating it. PopulateTree builds a node tree from the host root or from the
 * view's RootNode, either as a mirror of the hierarchy or grouped by tag name. Markup nodes go
 * into a hash table keyed by UniqueId, and other nodes go into a separate list, so DisplayTarget
 * can find any node later. Child elements that are Silverlight plugins or frames are queued, and a
 * BackgroundWorker resolves each one to its own host, then populates it on the dispatcher thread.
 * Search results are held as an ordered list with a wrapping index, and each step calls
 * DisplayTarget, which expands and scrolls to the node, or refreshes the tree and retries through
 * the pending-locate element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;

namespace ArtOfTest.WebAii.Design.UI
{
    public class DomExplorerController
    {
        /// <summary>
        /// Host last passed to PopulateTree; while it is null, refresh, mode switching and
        /// IsAssignedHost all back off.
        /// </summary>
        IAutomationHost _currentHostRoot;
        /// <summary>
        /// Element to select once population finishes; it is set when DisplayTarget arrives while
        /// sub-hosts are still queued or when a miss triggers a refresh, and it is consumed by
        /// BindTreeView or at the end of ProcessHostNodesAsync.
        /// </summary>
        ITargetElement _pendingLocateElement;
        /// <summary>
        /// Whether frame and Silverlight child elements are expanded into their own host subtrees;
        /// PopulateTree turns it off for hosts implementing IAutomationHostState.
        /// </summary>
        bool _enableSubHostPopulation;
        /// <summary>
        /// Runs ProcessHostNodesAsync off the UI thread; BuildTree starts it only when idle, so one
        /// run drains everything queued meanwhile.
        /// </summary>
        readonly BackgroundWorker _hostNodesWorker;
        /// <summary>
        /// Nodes whose elements are sub-host elements, waiting for the worker; enqueue and dequeue
        /// both lock on this queue.
        /// </summary>
        readonly Queue<DomTreeNode> _hostNodesPending = new Queue<DomTreeNode>();
        /// <summary>
        /// Host node that searches run against; each build sets it to the first registered host
        /// node, and SwitchToHost replaces it.
        /// </summary>
        HostTreeNode _currentSetRoot;
        List<ITargetElement> _lastSearchResults = new List<ITargetElement>();
        /// <summary>
        /// UniqueId string to markup DomTreeNode; DisplayTarget looks targets up here by their
        /// unique hash code as a string.
        /// </summary>
        readonly Hashtable _nodeHash = new Hashtable();
        /// <summary>
        /// Host nodes by UniqueId, so the same host is not added twice to the toolbar's
        /// DisplayHosts.
        /// </summary>
        readonly Dictionary<string, HostTreeNode> _availableHostNodes = new Dictionary<string, HostTreeNode>();
        /// <summary>
        /// Non-markup nodes kept apart from _nodeHash; DisplayTarget matches them by element
        /// reference and SearchByText by header text.
        /// </summary>
        readonly List<DomTreeNode> _textNodes = new List<DomTreeNode>();
        ViewMode _mode = ViewMode.Hierarchal;
        /// <summary>
        /// Index of the result being shown; -1 before the first step, so ShowNextResult lands on 0.
        /// </summary>
        int _showingResultIndex = -1;
        
        /// <summary>
        /// The worker's handlers are attached once here; DoWork runs on a pool thread.
        /// </summary>
        public DomExplorerController(WpfDomExplorer controlView)
        {
            ControlView = controlView;
            _hostNodesWorker = new BackgroundWorker();
            _hostNodesWorker.DoWork += _hostNodesWorker_DoWork;
            _hostNodesWorker.RunWorkerCompleted += _hostNodesWorker_RunWorkerCompleted;
        }

        WpfDomExplorer ControlView { get; set; }


        /// <summary>
        /// True while queued frame or Silverlight nodes are still being resolved and populated.
        /// </summary>
        public bool IsTreeBuilderWorking 
        { 
            get 
            {
                return _hostNodesWorker != null && _hostNodesWorker.IsBusy; 
            }
        }

        public bool EnableSubHostPopulation
        {
            get { return _enableSubHostPopulation; }
        }

        /// <summary>
        /// Selects the node for target. While sub-hosts are queued the target is parked instead.
        /// Otherwise the node is looked up by hash, then among text nodes. On a miss, an
        /// auto-refresh call reports failure, while a direct call parks the target and rebuilds the
        /// tree. BindTreeView and ProcessHostNodesAsync retry the parked target with isAutoRefresh
        /// true, so a second miss ends with "Unable to find element." rather than another refresh.
        /// </summary>
        public void DisplayTarget(ITargetElement target, bool isAutoRefresh)
        {
            try
            {
                if(_hostNodesPending.Count > 0)
                {
                    // Host root nodes are being populated, attempt to locate the element afterwards.
                    _pendingLocateElement = target;
                    return;
                }

                if (_lastSearchResults.Count > 0)
                {
                    // The index is zero-based, so showing index 2 of 5 results reads "Element (3
                    // of 5 found)".
                    string msg = string.Format("Element ({0} of {1} found)", _showingResultIndex + 1, _lastSearchResults.Count);
                    SetStatus(msg);
                }
                else
                {
                    SetStatus(string.Empty);
                }

                DomTreeNode result = null;
                // Since the tree structure is built each time, perform lookup based on hashcode
                // which is efficient.
                if (_nodeHash.ContainsKey(target.GetUniqueHashCode().ToString()))
                {
                    result = (DomTreeNode)_nodeHash[target.GetUniqueHashCode().ToString()];
                }
                // If no node found by hashcode, attempt to find by object comparison as some elements can
                // have the same hashcodes, nodes are searched in a separate list for highlighted text nodes.
                else
                {
                    result = _textNodes.FirstOrDefault(d => (d.Element == target));
                }
                if (result != null)
                {
                    ExpandToNode(result);
                    // Cleared on success so a later build does not reselect this element.
                    _pendingLocateElement = null;
                }
                else
                {
                    // Auto-refresh happens when an element is highlighted in the browser.
                    // In this case, we attempt to locate it in the same DOM tree currently showing
                    // in the DOMExplorer.
                    if (isAutoRefresh)
                    {
                        _pendingLocateElement = null;
                        SetStatus("Unable to find element.");
                    }
                    // Else, if a specific element was strongly behing searched in the DOM and no node was found,
                    // we refresh teh DOM and attempt to locate the node again.
                    else
                    {
                        SetStatus("Not found. Performing auto-refresh....");
                        // Parked before refreshing so the rebuilt tree can retry the lookup.
                        _pendingLocateElement = target;
                        // The refresh runs on a separate task and this call returns before the
                        // tree is rebuilt.
                        RefreshDomExplorer(false);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex, "WpfDomExplorer::DisplayTarget");
            }
        }

        /// <summary>
        /// Shows node in the tree: marshals to the dispatcher if needed, expands every ancestor up
        /// to the top, selects the node and scrolls it into view. The marshal uses InvokeAsync, so
        /// a call from another thread returns before the node is shown.
        /// </summary>
        public void ExpandToNode(DomTreeNode node)
        {
            try
            {
                if (!ControlView.Dispatcher.CheckAccess())
                {
                    ControlView.Dispatcher.InvokeAsync(() =>
                    {
                        ExpandToNode(node);
                    });
                }
                else
                {
                    // Keeps the target because the loop below walks node up to null.
                    DomTreeNode resultNode = node;
                    while (node != null)
                    {
                        ControlView.domTree.ExpandHierarchyItem(node);
                        // In tag-name mode ParentNode points to the group node, so the group gets
                        // expanded too.
                        node = node.ParentNode;
                    }

                    ControlView.domTree.SelectedItem = resultNode;
                    
                    ControlView.domTree.ScrollIntoViewAsync(resultNode, (scrolledNode) =>
                    {
                        var scrolledNodeAsHierarchyNode = scrolledNode as TreeListViewRow;
                        if(scrolledNodeAsHierarchyNode != null)
                        {
                            var scrollViewer = ControlView.domTree.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
                            // Scrolls 20 units per tree level so the row's indented text is
                            // visible; a row at Level 4 scrolls to offset 80.
                            scrollViewer.ScrollToHorizontalOffset(scrolledNodeAsHierarchyNode.Level * 20);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.WriteException(ex);
            }
        }

        /// <summary>
        /// True once any host has been given to PopulateTree.
        /// </summary>
        public bool IsAssignedHost
        {
            get
            {
                return _currentHostRoot != null;
            }
        }

        /// <summary>
        /// Resolves a queued node's HTML element to the host it contains. A Silverlight plugin
        /// yields its SilverlightApp, with its state refreshed when connected. A frame yields the
        /// matching frame of the browser root, looked up by name and then by id. Non-HTML elements
        /// and anything else give null, which ProcessHostNodesAsync skips.
        /// </summary>
        IAutomationHost GetHostFromNode(DomTreeNode node)
        {
            if (node.Element.TechnologyType == TechnologyType.Html)
            {
                var htmlElement = node.Element as Element;
                if (SilverlightAppFinder.IsSilverlightPlugin(htmlElement))
                {
                    var app = SilverlightApp.GetApp(htmlElement.As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl>(), 60000, false);

                    if(app != null && app.IsConnected)
                    {
                        app.EnsureStateIsCurrent();
                    }

                    return app;
                }
                else if (htmlElement.IsFrame() != null)
                {
                    // Attempt to lookup by name
                    var frame = (_currentHostRoot as Browser).Frames[htmlElement.IsFrame(true, false)];
                    if (frame == null)
                    {
                        // Attempt to lookup by id
                        frame = (_currentHostRoot as Browser).Frames[htmlElement.IsFrame(true, true)];
                    }
                    return frame;
                }
            }

            return null;
        }
       
        /// <summary>
        /// Decides whether a child element gets queued for sub-host population. It is always false
        /// while sub-host population is off. For HTML it is true for Silverlight plugins, and for
        /// frames only when GetIndexer returns a non-int value.
        /// </summary>
        bool IsHostElement(ITargetElement element)
        {
            if (!_enableSubHostPopulation)
            {
                return false;
            }

            if (element.TechnologyType == TechnologyType.Html)
            {
                var htmlElement = element as Element;
                if (SilverlightAppFinder.IsSilverlightPlugin(htmlElement))
                {
                    return true;
                }

                FrameInfo frame = htmlElement.IsFrame(true, false);
                string attFVal;
                if (frame != null && frame.GetIndexer(out attFVal).GetType() != typeof(int))
                {
                    // Do not treat nth-child(x) frames
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Runs the update directly on the view's thread; from other threads it blocks on
        /// Dispatcher.Invoke, so the caller continues only after the text is set.
        /// </summary>
        public void SetStatus(string msg)
        {
            if (ControlView.CheckAccess())
            {
                SetStatusFromDisp(msg);
            }
            else
            {
                ControlView.Dispatcher.Invoke(() =>
                {
                    SetStatusFromDisp(msg);
                });
            }
        }

        void SetStatusFromDisp(string msg)
        {
            ControlView.StatusBarViewModel.StatusText = msg;
        }
        
        /// <summary>
        /// Rebuilds the tree for the bound host without blocking the caller; it does nothing when
        /// no host is assigned.
        /// </summary>
        public void RefreshDomExplorer(bool refreshHostDom)
       {
             if (!IsAssignedHost)
             {
                 return;
             }

               var refreshTask = new Task(() =>
               {
                   if (refreshHostDom)
                   {
                       // Refreshes the host's own state on the task thread so the UI thread is not
                       // held during it.
                       _currentHostRoot.EnsureStateIsCurrent();
                   }

                   // The tree is touched only on the dispatcher; search results are cleared
                   // because the old result elements may no longer match the rebuilt nodes.
                   ControlView.Dispatcher.Invoke(() =>
                   {
                       ClearSearchResults();
                       ControlView.PopulateTree(_currentHostRoot);
                   });
               });
               refreshTask.Start();
       }
        
        /// <summary>
        /// Resets only the menu checkmarks to hierarchical; _mode is left as it was.
        /// </summary>
        public void InitializeEmptyDom()
        {
            ControlView.hierarchalToolStripMenuItem.IsChecked = true;
            ControlView.tagNameToolStripMenuItem.IsChecked = false;
        }
        
        /// <summary>
        /// Drops all node lookups, the host list and the tree contents and disables the view;
        /// _currentHostRoot is kept, so IsAssignedHost stays true.
        /// </summary>
        public void UnBind()
        {
            _availableHostNodes.Clear();
            ControlView.DomExplorerToolbarViewModel.DisplayHosts.Clear();
            _nodeHash.Clear();
            _textNodes.Clear();
            ControlView.domTree.ItemsSource = null;
            ControlView.IsEnabled = false;
            SetStatus(string.Empty);
        }
        
        /// <summary>
        /// Builds and binds the tree for host on the calling thread. It is skipped while the worker
        /// is still resolving sub-hosts, so a mode switch during that time changes _mode but not
        /// the tree. Up to five builds are attempted, and each is followed by a 300 ms sleep,
        /// including a successful first one. A null result after five attempts leaves a status
        /// message and resets the menu checkmarks.
        /// </summary>
        public void PopulateTree(IAutomationHost host)
       {
           if (_hostNodesWorker.IsBusy)
           {
               return;
           }

            if (host == null)
            {
                ControlView.domTree.ItemsSource = null;
                return;
            }

            if(host is IAutomationHostState)
            {
                // subhost population is meant for when this is the top-level automation host
                _enableSubHostPopulation = false;
            }
            else
            {
                _enableSubHostPopulation = true;
            }

           // Recorded before building so GetHostFromNode, refresh and mode switches use this host.
           _currentHostRoot = host;
           
           DomTreeNode result = null;

           // Try populating the selected host dom 5 times before failure
           for (int numberOfTries = 5; result == null && numberOfTries > 0; --numberOfTries)
           {
                if(ControlView.RootNode == null)
                {
                    // No element has been assigned to start the popuplation routine, use the root of the host
                    result = BuildTreeStructureAsync(host);
                }
                else
                {
                    result = BuildTreeStructureFromElementAsync(ControlView.RootNode, host);
                }
               Thread.Sleep(300);
           }
           
           if (result != null)
           {
               BindTreeView(result);
           }
           else
           {
               SetStatus("No DOM was found or captured.");
               InitializeEmptyDom();
           }
       }
        
        /// <summary>
        /// The built root is an invisible wrapper; only its Items become the ItemsSource, so the
        /// host node is the visible top level.
        /// </summary>
        void BindTreeView(DomTreeNode result)
        {
            ControlView.domTree.ItemsSource = result.Items;
            
            if (_currentSetRoot != null)
            {
                ControlView.HostSelector.SelectedItem = _currentSetRoot;
            }
            
            if (_pendingLocateElement != null)
            {
                // isAutoRefresh true means a miss here reports failure instead of refreshing
                // again.
                DisplayTarget(_pendingLocateElement, true);
                _pendingLocateElement = null;
            }
        }
        /// <summary>
        /// Builds a tree starting at element instead of the host root; it runs synchronously, and
        /// only sub-host resolution goes to the worker. All lookup state is cleared first because
        /// the new nodes replace it. The parentless HostTreeNode is the invisible wrapper, and
        /// PopulateElementNode adds a second node for the same element as the visible child. A null
        /// element returns null, which PopulateTree treats as a failed attempt.
        /// </summary>
        DomTreeNode BuildTreeStructureFromElementAsync(ITargetElement element, IAutomationHost host)
        {
            _availableHostNodes.Clear();
            ControlView.DomExplorerToolbarViewModel.DisplayHosts.Clear();
            _nodeHash.Clear();
            _textNodes.Clear();

            HostTreeNode result = null;
            if (element != null)
            {
                result = new HostTreeNode(host, element, null);
                PopulateElementNode(host, result, element, true);

                if (_availableHostNodes.Count > 0)
                {
                    // The search target defaults to the first host node enumerated from the
                    // dictionary.
                    _currentSetRoot = _availableHostNodes.First().Value;
                }
            }
            return result;
        }
        /// <summary>
        /// Same as BuildTreeStructureFromElementAsync but starts from host.GetHostRoot(); a null
        /// root returns null, which PopulateTree counts as a failed attempt.
        /// </summary>
        DomTreeNode BuildTreeStructureAsync(IAutomationHost host)
        {
            _availableHostNodes.Clear();
            ControlView.DomExplorerToolbarViewModel.DisplayHosts.Clear();
            _nodeHash.Clear();
            _textNodes.Clear();

            ITargetElement rootHost = host.GetHostRoot();

            HostTreeNode result = null;
            if (rootHost != null)
            {
                result = new HostTreeNode(host, rootHost, null);
                PopulateHostNode(host, result, true);

                if (_availableHostNodes.Count > 0)
                {
                    _currentSetRoot = _availableHostNodes.First().Value;
                }
            }
            return result;
        }
        /// <summary>
        /// Adds a HostTreeNode for root under parent, hashes it, and registers it as a selectable
        /// host when addRoot is set and its id is new. It then fills the node's children in the
        /// current view mode. It returns early when host or its root is null. An exception is
        /// reported and leaves whatever was already added in the tree.
        /// </summary>
        void PopulateElementNode(IAutomationHost host, DomTreeNode parent, ITargetElement root, bool addRoot)
        {
            HostTreeNode node = null;
            try
            {
                if (host == null || host.GetHostRoot() == null)
                {
                    return;
                }
                node = new HostTreeNode(host, root, parent);
                HashNode(node);
                parent.Items.Add(node);
                if (addRoot && !_availableHostNodes.ContainsKey(node.UniqueId))
                {
                    _availableHostNodes.Add(node.UniqueId, node);
                    ControlView.DomExplorerToolbarViewModel.DisplayHosts.Add(node);
                }

                if (_mode == ViewMode.Hierarchal)
                {
                    BuildTree(node.Element, node, addRoot);
                }
                else
                {
                    BuildTreeByTagName(node.Element, node, addRoot);
                }

                // WPF hosts expose child hosts directly, so they are populated right away rather
                // than through the worker queue.
                if (host.TechnologyType == TechnologyType.WPF)
                {
                    foreach(var subHost in host.GetChildHosts())
                    {
                        PopulateHostNode(subHost, node, true);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex, "PopulateElementNode");
            }
        }
       
        /// <summary>
        /// Like PopulateElementNode but always starts at the host's own root element.
        /// ProcessHostNodesAsync calls it on the dispatcher with the queued element node as parent,
        /// so a frame or Silverlight tree appears under the element that holds it.
        /// </summary>
        void PopulateHostNode(IAutomationHost host, DomTreeNode parent, bool addRoot)
        {
            HostTreeNode node = null;
            try
            {
                if (host == null || host.GetHostRoot() == null)
                {
                    return;
                }
                node = new HostTreeNode(host, host.GetHostRoot(), parent);
                HashNode(node);
                parent.Items.Add(node);
                if (addRoot && !_availableHostNodes.ContainsKey(node.UniqueId))
                {
                    _availableHostNodes.Add(node.UniqueId, node);
                    ControlView.DomExplorerToolbarViewModel.DisplayHosts.Add(node);
                }

                if (_mode == ViewMode.Hierarchal)
                {
                    BuildTree(node.Element, node, addRoot);
                }
                else
                {
                    BuildTreeByTagName(node.Element, node, addRoot);
                }

                if (host.TechnologyType == TechnologyType.WPF)
                {
                    foreach(var subHost in host.GetChildHosts())
                    {
                        PopulateHostNode(subHost, node, true);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex, "PopulateHostNode");
            }
        }
        
        /// <summary>
        /// Worker body that drains the queue, resolving each host off the UI thread and populating
        /// it through a blocking dispatcher Invoke. Population can run BuildTree, which may enqueue
        /// nested frames; this loop picks those up too, because the worker is still busy and no
        /// second run starts. A failure on one node is reported and the loop moves on.
        /// </summary>
        void ProcessHostNodesAsync()
        {
            if (_hostNodesPending.Count == 0)
            {
                return;
            }
            ControlView.Dispatcher.Invoke(() =>
            {
                SetStatus("Loading...");
            });

            while (_hostNodesPending.Count > 0)
            {
                try
                {
                    DomTreeNode node;
                    // The lock is needed because BuildTree enqueues on the dispatcher thread while
                    // this loop dequeues on the worker thread.
                    lock (_hostNodesPending)
                    {
                        node = _hostNodesPending.Dequeue();
                    }
                    // Resolving the host can be slow, so it happens here and not inside the
                    // dispatcher call.
                    IAutomationHost host = GetHostFromNode(node);
                    if (host == null)
                    {
                        continue;
                    }
                    TraceInfo.TestStudio.WriteLine("Processed '{0}' host", host.FriendlyName);
                    ControlView.Dispatcher.Invoke(() =>
                    {
                        SetStatus(string.Format("Populating '{0}' ...", host.FriendlyName));
                        PopulateHostNode(host, node, true);
                    });
                }
                catch (Exception e)
                {
                    TraceInfo.TestStudio.ReportException(e, "WpfDomExplorer::ProcessHostNodesAsync");
                }
            }
            
            // Retries a target that DisplayTarget parked while sub-hosts were still loading.
            if (_pendingLocateElement != null)
            {
                ControlView.Dispatcher.Invoke(() =>
                {
                    DisplayTarget(_pendingLocateElement, true);
                });
            }
        }

        /// <summary>
        /// Shows one host's subtree as the whole tree and makes it the target for searches.
        /// </summary>
        internal void SwitchToHost(HostTreeNode hostNode)
        {
            // When switching hosts, simply set the selected host root node as the only child
            // in a empty root, that way calls to locate elements of the new host will display
            // results properly.
            DomTreeNode host = new DomTreeNode(hostNode.Element, null);
            host.Items.Add(hostNode);

            ControlView.domTree.ItemsSource = host.Items;

            _currentSetRoot = hostNode;
        }

        /// <summary>
        /// Depth-first mirror of start's children under root. Markup children are hashed and all
        /// others go to _textNodes. Host elements are queued and the worker is started if idle. The
        /// recursion still descends into host elements, so their own markup children appear, and
        /// the sub-host tree is added under the same node later.
        /// </summary>
        void BuildTree(ITargetElement start, DomTreeNode root, bool addRoot)
        {
            foreach (var child in start.GetChildren())
            {
                DomTreeNode newRoot = new DomTreeNode(child, root);
                root.Items.Add(newRoot);
                if (child.ParsedElement.ParsingType == ParsedElementType.Markup)
                {
                    HashNode(newRoot);

                }
                // Only keep a list of text nodes since The tree view does not
                // directly support backgound color highlight of inline text elements.
                // We need to maintain the node so BringElementIntoView routine
                // can highlight this element when searching.
                else
                {
                    _textNodes.Add(newRoot);
                }

                if (IsHostElement(child))
                {
                    lock (_hostNodesPending)
                    {
                        _hostNodesPending.Enqueue(newRoot);
                    }
                    
                    // Let background thread work on creating host nodes
                    // and attaching them.
                    if (!_hostNodesWorker.IsBusy)
                    {
                        _hostNodesWorker.RunWorkerAsync();
                    }
                }

                BuildTree(child, newRoot, addRoot);
            }
        }
        
        /// <summary>
        /// The first node for an id wins; later nodes with that id stay in the tree but are only
        /// traced, so DisplayTarget always resolves the id to the first one.
        /// </summary>
        void HashNode(DomTreeNode node)
        {
            if (!_nodeHash.ContainsKey(node.UniqueId))
            {
                _nodeHash.Add(node.UniqueId, node);
            }
            else
            {
                TraceInfo.TestStudio.WriteLine("Found duplicate tree nodes. Node:{0}", node.Element.ParsedElement.ToString());
            }
        }
        
        /// <summary>
        /// Flattens every descendant of start into tag-name groups directly under root. The
        /// recursion passes root rather than the child, so all depths share the same groups: a div
        /// holding a div holding a span gives a "div" group with two entries and a "span" group
        /// with one.
        /// </summary>
        void BuildTreeByTagName(ITargetElement start, DomTreeNode root, bool addRoot)
        {
            foreach (var child in start.GetChildren())
            {
                if (child.ParsedElement.ParsingType == ParsedElementType.TextLiteral)
                {
                    // A text literal is not shown; a node for its parent element (start) is added
                    // to _textNodes instead.
                    _textNodes.Add(new DomTreeNode(start, root));
                    continue;
                }

                DomTreeNode newRoot = new DomTreeNode(child, root, true);
                HashNode(newRoot);
                
                TagNameGroupNode tagNameRoot = GetOrCreateGroupNode(root, child);
                tagNameRoot.Items.Add(newRoot);
                // Reparented to the group so ExpandToNode walks up through the group node.
                newRoot.ParentNode = tagNameRoot;
                
                if(IsHostElement(child))
                {
                    // A separate node for the host element is added directly under root, while the
                    // grouped node is the one queued, so the sub-host fills in under the grouped
                    // entry.
                    DomTreeNode empFrame = new DomTreeNode(child, root);
                    root.Items.Add(empFrame);
                    lock (_hostNodesPending)
                    {
                        _hostNodesPending.Enqueue(newRoot);
                    }
                    
                    // Let background thread work on creating host nodes
                    // and attaching them.
                    if (!_hostNodesWorker.IsBusy)
                    {
                        _hostNodesWorker.RunWorkerAsync();
                    }
                }

                BuildTreeByTagName(child, root, addRoot);
            }
        }

        /// <summary>
        /// Returns root's existing item whose header equals the tag name ignoring case, or adds a
        /// new group; the new node is built before the search and discarded when a match exists.
        /// </summary>
        TagNameGroupNode GetOrCreateGroupNode(DomTreeNode root, ITargetElement target)
        {
            TagNameGroupNode result = new TagNameGroupNode(target.ParsedElement.TagName,target, root);
            foreach (var child in root.Items)
            {
                if (child.Header.ToString().Equals(target.ParsedElement.TagName, StringComparison.OrdinalIgnoreCase))
                {
                    return child as TagNameGroupNode;
                }
            }
            
            root.Items.Add(result);
            return result;
        }
        
        /// <summary>
        /// Clears the loading and populating messages once the queue has drained.
        /// </summary>
        void _hostNodesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            SetStatus(string.Empty);
        }
        
        /// <summary>
        /// Runs on a pool thread, so every tree change inside ProcessHostNodesAsync goes through
        /// the dispatcher.
        /// </summary>
        void _hostNodesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ProcessHostNodesAsync();
        }
        
        #region Dom Filter Operations

        /// <summary>
        /// Switches to the full hierarchy, syncs the menu checkmarks, drops search results and
        /// rebuilds.
        /// </summary>
        public void HierarchalChanged()
        {
            if (!IsAssignedHost)
            {
                return;
            }

            _mode = ViewMode.Hierarchal;
            ControlView.hierarchalToolStripMenuItem.IsChecked = true;
            ControlView.tagNameToolStripMenuItem.IsChecked = false;
            ClearSearchResults();
            PopulateTree(_currentHostRoot);
        }
        
        /// <summary>
        /// Switches to tag-name grouping, syncs the menu checkmarks, drops search results and
        /// rebuilds.
        /// </summary>
        public void TagNameChanged()
        {
            if (!IsAssignedHost)
            {
                return;
            }

            _mode = ViewMode.TagName;
            ControlView.hierarchalToolStripMenuItem.IsChecked = false;
            ControlView.tagNameToolStripMenuItem.IsChecked = true;
            ClearSearchResults();
            PopulateTree(_currentHostRoot);
        }
        
        #endregion
       
        #region Search Operations
        
        /// <summary>
        /// Runs a find expression against the current host node. At least one host must be listed.
        /// A validation message is shown instead of searching. The host must implement
        /// ISupportSearchHost, or the cast throws. Every exception ends up as the status text.
        /// </summary>
        public void SearchByExpression(string expression)
        {
            try
            {
                if (ControlView.DomExplorerToolbarViewModel.DisplayHosts.Count == 0)
                {
                    SetStatus("No DOM to search");
                    return;
                }

                string msg = ValidateExpression(expression);
                // Clears any old status so a successful search shows only its own result message.
                SetStatus(string.Empty);

                if (string.IsNullOrEmpty(msg))
                {
                    List<ITargetElement> foundElems = new List<ITargetElement>();
                    string[] attributes = ExecutionUtils.SplitFindExpression(expression);
                    ISupportSearchHost hostRoot = (ISupportSearchHost)_currentSetRoot.Host;
                    foundElems.AddRange(hostRoot.LocateAllInHost(attributes));
                    // Order result list to appear sequentially in the DOM, this will just give a more natural
                    // sense as to where the nodes are relative to its parents and neighbors when navigating.
                    StartSearchLoop(foundElems.OrderBy(n => n.ParsedElement.AbsoluteTagIndex).ToList());
                }
                else
                {
                    SetStatus(msg);
                }
            }
            catch (Exception ex)
            {
                SetStatus(ex.Message);
            }
        }
        
        /// <summary>
        /// Checks an expression by constructing the matching find-expression type and catching what
        /// it throws. An HTML host uses HtmlFindExpression and any other host XamlFindExpression.
        /// The type comes from _currentHostRoot, not _currentSetRoot. An empty return means valid.
        /// </summary>
        string ValidateExpression(string expression)
        {
            var hostType = _currentHostRoot.TechnologyType;

            if (string.IsNullOrEmpty(expression))
            {
                return "Expression is empty";
            }

            var attributes = ExecutionUtils.SplitFindExpression(expression);

            try
            {
                if (hostType == TechnologyType.Html)
                {
                    new HtmlFindExpression(attributes);
                }
                else
                {
                    new XamlFindExpression(attributes);
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        
        /// <summary>
        /// Matches node headers case-insensitively by substring, in both hashed and text nodes,
        /// keeping only nodes whose element's host has the current host node's UniqueId; an empty
        /// searchText clears the results instead.
        /// </summary>
        public void SearchByText(String searchText)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                SetStatus(string.Empty);
                List<DomTreeNode> fromNodes = new List<DomTreeNode>(
                    _nodeHash.Values.Cast<DomTreeNode>().Where(d => (d.Element != null && d.Element.Host.UniqueId == _currentSetRoot.Host.UniqueId &&
                        d.Header.IndexOf(ControlView.ExpressionText.Text, 0, StringComparison.OrdinalIgnoreCase) > -1)));
                fromNodes.AddRange(_textNodes.Where(d => (d.Element != null && d.Element.Host.UniqueId == _currentSetRoot.Host.UniqueId && 
                    d.Header.IndexOf(ControlView.ExpressionText.Text, 0, StringComparison.OrdinalIgnoreCase) > -1)));
                // Order result list to appear sequentially in the DOM, this will just give a more natural
                // sense as to where the nodes are relative to its parents and neighbors when navigating.
                StartSearchLoop(fromNodes.Select(x => x.Element).OrderBy(n => n.ParsedElement.AbsoluteTagIndex).ToList());
                if (fromNodes.Any())
                {
                    ControlView.domTree.SelectedItem = null;
                }
            }
            else
            {
                ClearSearchResults();
            }
        }
        
        /// <summary>
        /// Also empties the expression box and disables both navigation buttons.
        /// </summary>
        public void ClearSearchResults()
        {
            SetStatus(string.Empty);
            ControlView.ExpressionText.Text = string.Empty;
            ControlView.DomExplorerToolbarViewModel.IsSearchResultPreviousButtonEnabled = false;
            ControlView.DomExplorerToolbarViewModel.IsSearchResultNextButtonEnabled = false;
            _lastSearchResults.Clear();
        }
        
        /// <summary>
        /// Adopts a non-empty list as the result set, starting before index 0 so the first step
        /// shows element 1. An empty list disables navigation, clears the old results and reports
        /// zero found.
        /// </summary>
        void StartSearchLoop(List<ITargetElement> searchResults)
        {
            if (searchResults.Count > 0)
            {
                ControlView.DomExplorerToolbarViewModel.IsSearchResultNextButtonEnabled = true;
                ControlView.DomExplorerToolbarViewModel.IsSearchResultPreviousButtonEnabled = true;
                _showingResultIndex = -1;
                // The caller's list is kept by reference, not copied.
                _lastSearchResults = searchResults;
                ShowNextResult();
            }
            else
            {
                ControlView.DomExplorerToolbarViewModel.IsSearchResultNextButtonEnabled = false;
                ControlView.DomExplorerToolbarViewModel.IsSearchResultPreviousButtonEnabled = false;
                _showingResultIndex = -1;
                if (_lastSearchResults != null)
                {
                    _lastSearchResults.Clear();
                }
                SetStatus("0 elements found");
            }
        }
        
        /// <summary>
        /// Steps forward and wraps: with 3 results, index 2 becomes 3 and then resets to 0.
        /// </summary>
        public void ShowNextResult()
        {
            if (_lastSearchResults.Count == 0)
            {
                return;
            }
            _showingResultIndex++;
            if (_showingResultIndex == _lastSearchResults.Count)
            {
                _showingResultIndex = 0;
            }

            DisplayTarget(_lastSearchResults[_showingResultIndex], false);
        }
        
        /// <summary>
        /// Steps back and wraps: with 3 results, index 0 becomes -1 and then resets to 2.
        /// </summary>
        public void ShowPrevResult()
        {
            if (_lastSearchResults.Count == 0)
            {
                return;
            }
            _showingResultIndex--;
            if (_showingResultIndex == -1)
            {
                _showingResultIndex = _lastSearchResults.Count - 1;
            }
            DisplayTarget(_lastSearchResults[_showingResultIndex], false);
        }

        #endregion
    }
}
