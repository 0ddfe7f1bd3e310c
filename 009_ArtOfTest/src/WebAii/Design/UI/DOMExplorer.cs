/*
 * Shows a web page's element tree in a WinForms TreeView and lets the user browse it, search it
 * and pick elements for recording. A tree is built either from a live DesignerBrowser or from a
 * saved BrowserState, and either inline or on a BackgroundWorker. Every build path clears _allTags
 * and the frame table, then calls BuildTreeInternal, which recurses through PopulateTree and
 * splices frame documents in through FindAndBuildFrameBranch. The finished root is kept in
 * _rootNode. The hierarchy view, the tag-name view and the text search all read from _rootNode, so
 * they show something only after a build has finished. Selecting nodes raises TreeNodeSelected
 * with their elements, and HighlightTreeNode works the other way, finding a tree node for an
 * Element by a key built from its tag name.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Design.EventArguments;
using System.Drawing;
using ArtOfTest.Common.UnitTesting;


namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// User control that hosts the element tree, two toolbars and a context menu. Several handlers
    /// log through _manager.Host or call _manager, so they rely on SetRecordingManager having been
    /// called first.
    /// </summary>
    internal class DOMExplorer : UserControl
    {
        #region Fields

        /// <summary>
        /// Container that owns the designer-created components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ImageList elementTreeImages;
        private ContextMenuStrip elementTreeMenu;
        private Panel treeViewInfoPanel;
        private Label treeViewInfoLabel;
        private VsToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem hierarchyToolStripMenuItem;
        private ToolStripMenuItem byTagNameToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton domExplorerViewStateImage;
        private ToolStrip tsSearch;
        private ToolStripButton btnEnableSearch;
        private ToolStripComboBox comboSearch;
        private ToolStripTextBox txtSearch;
        private ToolStripButton btnSearch;
        private ToolStripButton btnSearchOperator;
        private ToolStripButton btnRefresh;
        private TreeView elementTree;
        private ToolStripMenuItem selectToolStripMenuItem;
        private ToolStripMenuItem addTToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripLabel domTitle;
        private ToolStripLabel domLabel;
        private ToolStripButton btnOverlay;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;

        /// <summary>
        /// Live browser the tree was last built from, or null until BuildTree(DesignerBrowser,
        /// bool) has been called. Refresh, frame lookup and the context menu depend on it.
        /// </summary>
        private DesignerBrowser _designerBrowser;
        /// <summary>
        /// Set when the tree is built from a saved BrowserState and reset to null when it is built
        /// from a live browser, so the Find property can tell which source is current.
        /// </summary>
        private Find _find;
        /// <summary>
        /// Parses a saved DOM state; its Root feeds both _find and the displayed tree.
        /// </summary>
        private TreeBuilder _treeBuilder;
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Root of the last completed hierarchy. Switching views detaches it and re-adds it, and
        /// searches always run over it, whatever view is currently shown.
        /// </summary>
        private DomTreeNode _rootNode;
        /// <summary>
        /// Distinct tag and type combinations met during the last build, in the order they were
        /// found; the tag-name view makes one group per entry.
        /// </summary>
        private List<TagInfo> _allTags;
        private bool _enableSurfaceHighlight;
        /// <summary>
        /// DomHashCode captured at the last live-browser build, compared in IsDomUpToDate.
        /// </summary>
        private string _currentHash;
        private RecordingSurfaceManager _manager;
        /// <summary>
        /// Maps frame index to whether that frame's branch has been handled in the current build,
        /// so each frame is refreshed and attached at most once per build.
        /// </summary>
        private Dictionary<int, bool> _alreadyBuiltFrames;
        /// <summary>
        /// Node that was selected before a view switch, held only until the new view has
        /// re-selected its element.
        /// </summary>
        private DomTreeNode _viewSwitchNode;

        #endregion

        #region Events

        /// <summary>
        /// Event that is thrown when the browser tree has been populated
        /// </summary>
        public event EventHandler TreePopulated;

        /// <summary>
        /// Event that is thrown when a DOM node in the tree is selected
        /// </summary>
        public event EventHandler<TreeViewNodeSelectedEventArgs> TreeNodeSelected;

        /// <summary>
        /// Raised from the Properties menu item with the selected Element boxed in the event
        /// arguments.
        /// </summary>
        public event EventHandler<GenericEventArgs<object>> PropertiesWindowRequest;

        #endregion

        #region Properties

        public DesignerBrowser DesignerBrowser
        {
            get { return _designerBrowser; }
        }

        /// <summary>
        /// Reads and writes only the text of the red label on the main toolbar.
        /// </summary>
        public string DomVersion
        {
            get
            {
                return domLabel.Text;
            }

            set
            {
                domLabel.Text = value;
            }
        }

        /// <summary>
        /// After a BrowserState build this returns the Find over the saved tree; after a live build
        /// _find is null and the browser's own Find is returned.
        /// </summary>
        public Find Find
        {
            get
            {
                if (_find == null)
                {
                    return _designerBrowser.Find;
                }
                else
                {
                    return _find;
                }
            }
        }

        /// <summary>
        /// Defines if tree visible elements should be also highlighted on the browsing surface
        /// </summary>
        public bool EnabledSurfaceHighlight
        {
            get { return _enableSurfaceHighlight; }
            set { _enableSurfaceHighlight = value; }
        }

        #endregion

        #region ctor

        /// <summary>
        /// Wires the tree and worker events. Surface highlighting starts on and the view-state
        /// button starts disabled.
        /// </summary>
        public DOMExplorer()
        {
            InitializeComponent();
            domExplorerViewStateImage.Enabled = false;
            _enableSurfaceHighlight = true;

            // The image list is attached here so that the indices set in SetNodeImage refer to
            // elementTreeImages.
            elementTree.ImageList = elementTreeImages;
            elementTree.AfterSelect += new TreeViewEventHandler(elementTree_AfterSelect);
            elementTree.NodeMouseClick += new TreeNodeMouseClickEventHandler(elementTree_NodeMouseClick);
            elementTree.BeforeSelect += new TreeViewCancelEventHandler(elementTree_BeforeSelect);

            _backgroundWorker = new System.ComponentModel.BackgroundWorker();
            _backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_backgroundWorker_DoWork);
            _backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            _allTags = new List<TagInfo>();
            _alreadyBuiltFrames = new Dictionary<int,bool>();
        }

        /// <summary>
        /// Supplies the manager used for logging, for the overlay and recording-surface checks, and
        /// for adding project elements.
        /// </summary>
        public void SetRecordingManager(RecordingSurfaceManager manager)
        {
            _manager = manager;
        }
        
        #endregion

        #region Events Invokers

        /// <summary>
        /// Generates TreePopulated event.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnTreePopulated(EventArgs e)
        {
            if (TreePopulated != null)
                TreePopulated(this, e);
        }

        /// <summary>
        /// Generates TreeNodeSelected event.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnTreeNodeSelected(TreeViewNodeSelectedEventArgs e)
        {
            if (TreeNodeSelected != null)
                TreeNodeSelected(this, e);
        }


        /// <summary>
        /// Wraps the element in GenericEventArgs&lt;object&gt; before raising the event.
        /// </summary>
        protected virtual void OnPropertiesWindowRequest(Element element)
        {
            if (PropertiesWindowRequest != null)
                PropertiesWindowRequest(this, new GenericEventArgs<object>(element));
        }

        #endregion

        #region Tree Build

        /// <summary>
        /// Paired with AfterSelect, which paints the new node light blue. Resetting the old node to
        /// white first keeps exactly one node painted as selected.
        /// </summary>
        private void elementTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (elementTree.SelectedNode != null)
                elementTree.SelectedNode.BackColor = Color.White;
        }

        /// <summary>
        /// A right-click moves the selection to the clicked node, so the context menu items act on
        /// the node under the cursor and not on an earlier selection.
        /// </summary>
        private void elementTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // On right-click
            if (e.Button == MouseButtons.Right)
            {
                elementTree.SelectedNode = e.Node;
            }
        }

        /// <summary>
        /// Collects the elements for the selected node. A DomTreeNode contributes its own element.
        /// A group header whose name starts with "Search", made by the tag-name view or by a
        /// search, contributes all of its children. Failures while collecting are logged. Raising
        /// the event is wrapped separately and its exceptions are discarded.
        /// </summary>
        void elementTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            e.Node.BackColor = Color.LightSkyBlue;
            List<ArtOfTest.WebAii.ObjectModel.Element> ol = new List<ArtOfTest.WebAii.ObjectModel.Element>();
            DomTreeNode dn = e.Node as DomTreeNode;

            try
            {
                if (dn != null)
                {
                    // Only element nodes other than html are reported, so a frame document's html
                    // root never triggers a selection.
                    if (dn.Element.ParsingType == ParsedElementType.ElementNode && dn.Element.TagName != "html") //it happens transcient download of frames, let's avoid throw the notification
                    {
                        if (dn.Element != null)
                            ol.Add(dn.Element);
                    }
                }
                else if(e.Node.Name.StartsWith("Search"))
                {
                    // Children of a group header are cast to DomTreeNode, which is the only node
                    // type the search and tag-name views put under their headers.
                    foreach (TreeNode n in e.Node.Nodes)
                    {
                        DomTreeNode tn = n as DomTreeNode;
                        if (tn.Element.TagName != "html") //it happens transcient download of frames, let's avoid throw the notification
                        {
                            if (tn.Element != null)
                                ol.Add(tn.Element);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                _manager.Host.Log(new LogEntry(LogEntryType.Error, ComponentType.DOMExplorer, "After node select: " + x.ToString()));
            }

            try
            {
                // The second flag is false here, where the Record Options menu item passes true.
                // Highlighting follows the EnabledSurfaceHighlight setting.
                TreeViewNodeSelectedEventArgs args = new TreeViewNodeSelectedEventArgs(ol, false,
                    _enableSurfaceHighlight);
                args.MarkAsSelected = true;
                // The event is raised only while the overlay toggle is checked and the host
                // reports the recording surface as visible. Otherwise the selection stays local to
                // the tree.
                if (this.btnOverlay.Checked && _manager.Host.IsRecordingSurfaceVisible())
                    OnTreeNodeSelected(args);
            }
            catch { }
        }

        /// <summary>
        /// Runs after DoWork ends. A null result means DoWork hit an exception and logged it, so
        /// the old tree stays displayed. TreePopulated is raised before _rootNode is updated, so
        /// its handlers still see the previous root there.
        /// </summary>
        void _backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Result == null)
                return;
            elementTree.Nodes.Clear();
            elementTree.Nodes.Add((DomTreeNode)e.Result);
            treeViewInfoPanel.Visible = false;
            OnTreePopulated(EventArgs.Empty);
            _rootNode = (DomTreeNode)e.Result;
        }

        /// <summary>
        /// Runs on the worker thread with the root Element passed by BuildTree(Element). On an
        /// exception the result stays null, which tells the completion handler to keep the current
        /// tree.
        /// </summary>
        void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                Element root = (Element)e.Argument;
                _allTags.Clear();
                InitFrames();
                e.Result = BuildTreeInternal(root, null);
            }
            catch (Exception x)
            {
                _manager.Host.Log(new LogEntry(LogEntryType.Error, ComponentType.DOMExplorer, "DoWork: " + x.ToString()));
            }
        }

        /// <summary>
        /// Rebuilds the frame table with one false entry per frame of _designerBrowser, which is
        /// the last live browser set, even when the current build comes from a saved state. With no
        /// browser the table stays empty, so no frame branches are built.
        /// </summary>
        private void InitFrames()
        {
            _alreadyBuiltFrames.Clear();
            if (_designerBrowser != null)
            {
                if (_designerBrowser.Frames.Count > 0)
                {
                    foreach (Browser b in _designerBrowser.Frames)
                    {
                        _alreadyBuiltFrames.Add(b.FrameInfo.Index, false);
                    }
                }
            }
        }

        /// <summary>
        /// Record Options: raises TreeNodeSelected for the single selected element with the second
        /// flag true, whatever the overlay toggle shows. A group header cannot be cast to
        /// DomTreeNode; the resulting exception is logged.
        /// </summary>
        private void selectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (elementTree.SelectedNode != null)
                {
                    List<ArtOfTest.WebAii.ObjectModel.Element> ol = new List<ArtOfTest.WebAii.ObjectModel.Element>();

                    Element e1 = ((DomTreeNode)elementTree.SelectedNode).Element;
                    // Here html is compared without regard to case, where AfterSelect compares it
                    // exactly.
                    if (e1.ParsingType == ParsedElementType.ElementNode && !e1.TagName.Equals("html", StringComparison.OrdinalIgnoreCase)) //it happens transcient download of frames, let's avoid throw the notification
                    {
                        ol.Add(((DomTreeNode)elementTree.SelectedNode).Element);
                        TreeViewNodeSelectedEventArgs args = new TreeViewNodeSelectedEventArgs(ol, true,
                            _enableSurfaceHighlight);
                        args.MarkAsSelected = true;
                        OnTreeNodeSelected(args);
                    }
                }
            }
            catch (Exception x)
            {
                Utils.LogError(ComponentType.DOMExplorer, "selectToolStripMenuItem_Click", x.ToString());
            }
        }

        /// <summary>
        /// True only when the given hash equals the one captured at the last live build. Before any
        /// live build the stored value is null, so only a null hash matches.
        /// </summary>
        public bool IsDomUpToDate(string hash)
        {
            if (_currentHash != hash)
                return false;

            return true;
        }

        /// <param name="enabled">True if whiteness on, false otherwise</param>
        public void EnableUI(bool enabled)
        {
            if (enabled)
            {
                elementTree.BackColor = Color.White;
                this.Enabled = true;
            }
            else
            {
                elementTree.BackColor = Color.WhiteSmoke;
                this.Enabled = false;
            }
        }

        /// <summary>
        /// Does nothing while a background build runs or while the tree is empty. Selecting the
        /// node found fires BeforeSelect and AfterSelect, so it can raise TreeNodeSelected as well.
        /// </summary>
        public void HighlightTreeNode(Element element)
        {
            try
            {
                if (!_backgroundWorker.IsBusy && elementTree.Nodes.Count > 0)
                {
                    DomTreeNode node;
                    bool useFrame = false;

                    //for avoiding incorrect behavior when trying to select the element
                    if (element.OwnerBrowser != null && element.OwnerBrowser.FrameInfo != null)
                        useFrame = true;

                    // Only the descendants of each top-level node are compared, never the
                    // top-level node itself.
                    foreach (TreeNode n in elementTree.Nodes)
                    {
                        node = SearchNodes(n, element, useFrame) as DomTreeNode;
                        if (node != null)
                        {
                            elementTree.SelectedNode = node;
                            elementTree.SelectedNode.EnsureVisible();
                            break;
                        }
                    }
                }
            }
            catch (Exception x) { Utils.LogError(ComponentType.DOMExplorer, "HighlightTreeNode", x.ToString()); }
        }

        /// <summary>
        /// Depth-first search for a node whose Key equals "tag:index", with ":frameIndex" appended
        /// when useFrame is set. For example, a div with TagNameIndex 4 inside the frame with Index
        /// 1 gives "div:4:1". An exception on one child is logged, and the search moves on to the
        /// next sibling without visiting that child's subtree.
        /// </summary>
        private TreeNode SearchNodes(TreeNode treeNode, Element element, bool useFrame)
        {
            DomTreeNode node;

            foreach (TreeNode n in treeNode.Nodes)
            {
                node = n as DomTreeNode;
                try
                {
                    if (node.Key == element.TagName + ':' + element.TagNameIndex + (useFrame ? ":" + element.OwnerBrowser.FrameInfo.Index.ToString() : string.Empty))
                    {
                        return n;
                    }
                    TreeNode found = SearchNodes(n, element, useFrame);
                    if (found != null)
                    {
                        return found;
                    }
                }
                catch (Exception x) { Orchestrator.Current.Log.Add(new LogEntry(LogEntryType.Error, ComponentType.DOMExplorer, "Search Nodes: " + x.ToString())); }
            }

            return null;
        }

        /// <summary>
        /// Records the browser, drops any saved-state Find and captures the DOM hash before the
        /// build starts. The asynchronous path hands the work to the worker. The synchronous path
        /// repeats the DoWork and completion steps inline on the calling thread.
        /// </summary>
        public void BuildTree(DesignerBrowser designerBrowser, bool asynchronous)
        {
            if (designerBrowser != null)
            {
                this._designerBrowser = designerBrowser;
                this._find = null;
                this._currentHash = designerBrowser.DomHashCode;
                if (asynchronous)
                {
                    // If the worker is busy this call does nothing, but the browser and the hash
                    // set above stay updated.
                    BuildTree(_designerBrowser.Find.SearchRootElement);
                }
                else
                {
                    _allTags.Clear();
                    InitFrames();
                    DomTreeNode Node = BuildTreeInternal(_designerBrowser.Find.SearchRootElement, null);
                    elementTree.Nodes.Clear();
                    elementTree.Nodes.Add(Node);
                    treeViewInfoPanel.Visible = false;
                    OnTreePopulated(EventArgs.Empty);
                    _rootNode = Node;
                }
            }
            else
            {
                // A null browser changes nothing apart from writing an informational log entry.
                _manager.Host.Log(new LogEntry(LogEntryType.Info, ComponentType.DOMExplorer, "Build Tree: Browser is null")); 
            }
        }

        public void Bind()
        {
            this.Enabled = true;
        }

        /// <summary>
        /// Clears only the displayed nodes; _rootNode is kept, so the hierarchy view can show the
        /// old tree again.
        /// </summary>
        public void UnBind()
        {
            elementTree.Nodes.Clear();
            this.Enabled = false;
        }

        /// <summary>
        /// A null root, or a request made while a build is running, is dropped rather than queued.
        /// </summary>
        private void BuildTree(Element rootNode)
        {
            if (rootNode != null && !_backgroundWorker.IsBusy)
                _backgroundWorker.RunWorkerAsync(rootNode);
        }

        /// <summary>
        /// Builds from a saved DOM snapshot. The new Find over the snapshot root becomes what the
        /// Find property returns. _designerBrowser is left as it was, so frame lookup during this
        /// build still uses the last live browser.
        /// </summary>
        public void BuildTree(BrowserState domState, bool asynchronous)
        {
            if (domState != null)
            {
                _treeBuilder = new TreeBuilder();
                _treeBuilder.BuildDomTree(domState.DOMState, true);

                _find = new Find(_treeBuilder.Root);

                if (asynchronous)
                {
                    BuildTree(_treeBuilder.Root);
                }
                else
                {
                    // Unlike the live synchronous path, this path leaves the info panel as it is
                    // and sets _rootNode before raising TreePopulated.
                    elementTree.Nodes.Clear();
                    _allTags.Clear();
                    InitFrames();
                    _rootNode = BuildTreeInternal(_treeBuilder.Root, null);
                    elementTree.Nodes.Add(_rootNode);
                    OnTreePopulated(EventArgs.Empty);
                }
            }
            else
            {
                _manager.Host.Log(new LogEntry(LogEntryType.Info, ComponentType.DOMExplorer, "Build Tree: Browser State is null.")); 
            }
        }

        /// <summary>
        /// Creates the root node without a text delegate, records its tag, sets its icon and fills
        /// in its children. Exceptions are logged and the node is returned anyway, so a failure
        /// yields a partial tree rather than none.
        /// </summary>
        private DomTreeNode BuildTreeInternal(Element elementRoot, FrameInfo frameInfo)
        {
            DomTreeNode Node = new DomTreeNode(elementRoot, frameInfo, null);
            try
            {
                if (Node.Element != null)
                {
                    // TagInfo is a struct, so Contains compares the three strings. An input-type
                    // element is keyed with "type" and the name of its InputElementType, while any
                    // other element, for example a div, is keyed as ("div", "", "").
                    if (!_allTags.Contains(new TagInfo(Node.Element.TagName,
                        Node.Element.InputElementType == InputElementType.None ? string.Empty : "type",
                        Node.Element.InputElementType == InputElementType.None ? string.Empty : Node.Element.InputElementType.ToString())))
                    {
                        _allTags.Add(new TagInfo(Node.Element.TagName,
                        Node.Element.InputElementType == InputElementType.None ? string.Empty : "type",
                        Node.Element.InputElementType == InputElementType.None ? string.Empty : Node.Element.InputElementType.ToString()));
                    }
                }

                SetNodeImage(Node);
                PopulateTree(Node, elementRoot, frameInfo);
            }
            catch (Exception x)
            {
                _manager.Host.Log(new LogEntry(LogEntryType.Error, ComponentType.DOMExplorer, "Build Tree Internal: " + x.ToString()));
            }
            
            return Node;
        }

        /// <summary>
        /// Recursive and depth-first. Only ElementNode and ActiveContent children become tree
        /// nodes; any other child is skipped together with its whole subtree. An exception stops
        /// the rest of this level, but nodes already added stay in the tree.
        /// </summary>
        private void PopulateTree(DomTreeNode Node, Element root, FrameInfo frameInfo)
        {
            if (root == null) 
                return;

            try
            {
                DomTreeNode child;

                foreach (Element n in root.ChildNodes)
                {
                    //Show Script-Elements (even though this is scripting taking into account that it can be changed on server side)
                    if (n.ParsingType == ParsedElementType.ElementNode || n.ParsingType == ParsedElementType.ActiveContent)
                    {
                        // Each child shares the frameInfo of the document it belongs to and takes
                        // its text from GetTreeNodeText.
                        child = new DomTreeNode(n, frameInfo, new GetNodeText(GetTreeNodeText));

                        // A frame's branch is attached before the element's own children are
                        // added, so it appears as the element's first child.
                        if (IsFrame(child)) //provide node for frame
                        {
                            FindAndBuildFrameBranch(child);
                        }

                        // ActiveContent nodes are shown in the tree but never added to _allTags,
                        // so they get no group in the tag-name view.
                        if (n.ParsingType == ParsedElementType.ElementNode & !_allTags.Contains(new TagInfo(child.Element.TagName,
                            child.Element.InputElementType == InputElementType.None ? string.Empty : "type",
                            child.Element.InputElementType == InputElementType.None ? string.Empty : child.Element.InputElementType.ToString())))
                        {
                            _allTags.Add(new TagInfo(child.Element.TagName,
                            child.Element.InputElementType == InputElementType.None ? string.Empty : "type",
                            child.Element.InputElementType == InputElementType.None ? string.Empty : child.Element.InputElementType.ToString()));
                        }

                        SetNodeImage(child);
                        Node.Nodes.Add(child);

                        PopulateTree(child, n, frameInfo);
                    }
                }
            }
            catch (Exception nfe) {
                _manager.Host.Log(new LogEntry(LogEntryType.Error, ComponentType.DOMExplorer, "Populate Tree: " + nfe.ToString())); 
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on "frame" or "iframe"; an exception is logged and counts as
        /// not a frame.
        /// </summary>
        private bool IsFrame(DomTreeNode node)
        {
            try
            {
                if (node.Element.TagName == "frame" || node.Element.TagName == "iframe")
                    return true;
            }
            catch (Exception x) { Utils.LogError(ComponentType.DOMExplorer, "IsFrame", x.ToString()); }

            return false;
        }

        /// <summary>
        /// Matches the frame element to a frame browser by a non-empty name, id or src that equals
        /// the frame's recorded value. The frame collection is copied to an array first, so the
        /// loop works on a snapshot. The first matching, unbuilt frame whose source and DOM root
        /// are present is refreshed and built recursively with its FrameInfo, then the loop stops.
        /// </summary>
        private void FindAndBuildFrameBranch(DomTreeNode node)
        {
            if (_designerBrowser != null && _designerBrowser.Frames.Count > 0)
            {
                Browser[] frames = new Browser[_designerBrowser.Frames.Count];
                _designerBrowser.Frames.Values.CopyTo(frames, 0);
                
                foreach (Browser b in frames)
                {
                    try
                    {
                        //searching for at least one property match as for fact trying mathing all may not work well
                        if (!string.IsNullOrEmpty(node.Element.NameAttributeValue) &&
                            node.Element.NameAttributeValue == b.FrameInfo.Name ||
                            (!string.IsNullOrEmpty(node.Element.IdAttributeValue) && node.Element.IdAttributeValue == b.FrameInfo.Id ||
                            (!string.IsNullOrEmpty(node.Element.GetAttributeValueOrEmpty("src")) && node.Element.GetAttributeValueOrEmpty("src") == b.FrameInfo.Src)))
                        {
                            // Frames that were not present when InitFrames ran have no entry and
                            // are skipped.
                            if (_alreadyBuiltFrames.ContainsKey(b.FrameInfo.Index) && _alreadyBuiltFrames[b.FrameInfo.Index] == false)
                            {

                                CallRefreshDom(b);

                                // The frame is marked as handled before its content is checked, so
                                // a frame with no source or root is not tried again later in the
                                // same build.
                                _alreadyBuiltFrames[b.FrameInfo.Index] = true;

                                if (!string.IsNullOrEmpty(b.ViewSourceString) && b.DomTree.Root != null)
                                {
                                    node.Nodes.Add(BuildTreeInternal(b.Find.SearchRootElement, b.FrameInfo));
                                    break;
                                }
                            }
                        }
                    }
                    catch(Exception x)
                    {
                        Utils.LogError(ComponentType.DOMExplorer, "FindAndBuildFrameBranch", x.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes one frame's DOM and logs any exception instead of letting it reach the frame
        /// builder.
        /// </summary>
        public void CallRefreshDom(Browser b)
        {
            try
            {
                b.RefreshDomTree();
            }
            catch (Exception x) { _manager.Host.Log(LogEntry.NewError(ComponentType.DOMExplorer, "FindAndBuildFrameBranch error:" + x.ToString())); }
        }

        /// <summary>
        /// Node text is the element's TagNameIndex, a colon and its Content. An exception is logged
        /// and gives an empty label.
        /// </summary>
        public string GetTreeNodeText(DomTreeNode node)
        {
            try
            {
                return node.Element.TagNameIndex + ":" + node.Element.Content;
            }
            catch (Exception x) { Utils.LogError(ComponentType.DOMExplorer, "GetTreeNodeText", x.ToString()); }

            return string.Empty;
        }

        /// <summary>
        /// The normal and the selected icon always share one index into elementTreeImages. td and
        /// tr use the same icon, and any tag not listed falls to the default. A node with no
        /// element keeps the TreeView's default icon.
        /// </summary>
        private void SetNodeImage(DomTreeNode child)
        {
            if (child.Element == null) return;
            switch (child.Element.TagName)
            {
                case "html":
                    child.ImageIndex = 0;
                    child.SelectedImageIndex = 0;
                    break;
                case "table":
                    child.ImageIndex = child.SelectedImageIndex = 22;
                    break;
                case "td":
                    child.ImageIndex = child.SelectedImageIndex = 23;
                    break;
                case "tr":
                    child.ImageIndex = child.SelectedImageIndex = 23;
                    break;
                case "a":
                    child.ImageIndex = child.SelectedImageIndex = 26;
                    break;
                case "form":
                    child.ImageIndex = child.SelectedImageIndex = 6;
                    break;
                case "img":
                    child.ImageIndex = child.SelectedImageIndex = 2;
                    break;
                case "input":
                    child.ImageIndex = child.SelectedImageIndex = 4;
                    break;
                case "div":
                    child.ImageIndex = child.SelectedImageIndex = 7;
                    break;
                case "br":
                    child.ImageIndex = child.SelectedImageIndex = 15;
                    break;
                case "b":
                    child.ImageIndex = child.SelectedImageIndex = 8;
                    break;
                case "h1":
                    child.ImageIndex = child.SelectedImageIndex = 9;
                    break;
                case "h2":
                    child.ImageIndex = child.SelectedImageIndex = 10;
                    break;
                case "h3":
                    child.ImageIndex = child.SelectedImageIndex = 11;
                    break;
                case "h4":
                    child.ImageIndex = child.SelectedImageIndex = 12;
                    break;
                case "h5":
                    child.ImageIndex = child.SelectedImageIndex = 13;
                    break;
                case "h6":
                    child.ImageIndex = child.SelectedImageIndex = 14;
                    break;
                case "ul":
                    child.ImageIndex = child.SelectedImageIndex = 16;
                    break;
                case "script":
                    child.ImageIndex = child.SelectedImageIndex = 17;
                    break;
                case "li":
                    child.ImageIndex = child.SelectedImageIndex = 19;
                    break;
                case "font":
                    child.ImageIndex = child.SelectedImageIndex = 24;
                    break;
                case "p":
                    child.ImageIndex = child.SelectedImageIndex = 25;
                    break;
                case "body":
                    child.ImageIndex = child.SelectedImageIndex = 1;
                    break;
                default:
                    child.ImageIndex = child.SelectedImageIndex = 27;
                    break;
            }
        }

        /// <summary>
        /// Remembers the selection, then replaces the tree with one group per _allTags entry.
        /// Groups are named "Search0", "Search1" and so on, so AfterSelect treats each one as a
        /// multi-element group. Each group holds the nodes under _rootNode whose tag matches, plus
        /// the type attribute when the entry has one, and is labelled "&lt;tag&gt;" or "&lt;tag
        /// type=value&gt;".
        /// </summary>
        private void byTagNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (elementTree.SelectedNode != null)
                {
                    _viewSwitchNode = elementTree.SelectedNode as DomTreeNode;
                    elementTree.SelectedNode.BackColor = Color.White;
                }

                elementTree.Nodes.Clear();
                int idx = 0;
                foreach (TagInfo s in _allTags)
                {
                    List<DomTreeNode> nodes = new List<DomTreeNode>();
                    FindParam fp = new FindParam();
                    fp.TagName = s.TagName;
                    if (s.HasType)
                    {
                         fp.Attributes.Add(new iAttribute(s.TypeName, s.TypeValue));
                    }
                    nodes.AddRange(DomTreeNode.SearchNodes(_rootNode, fp));
                    string label = s.HasType ? "<" + s.TagName + " " + s.TypeName + "=" + s.TypeValue + ">" : "<" + s.TagName + ">";
                    // The group is added by name so the next line can look it up by that name.
                    elementTree.Nodes.Add("Search" + idx.ToString(), label);
                    elementTree.Nodes["Search" + idx.ToString()].Nodes.AddRange(nodes.ToArray());
                    idx++;
                }
                // restore selected node in new view.
                if (_viewSwitchNode != null)
                {
                    this.HighlightTreeNode(_viewSwitchNode.Element);
                    _viewSwitchNode = null;
                }
            }
            catch (Exception x)
            {
                Utils.LogError(ComponentType.DOMExplorer, "byTagNameToolStripMenuItem_Click", x.ToString());
            }
        }

        /// <summary>
        /// Turns the search bar into a FindParam. "Tag Name" matches the tag. "Content" runs a
        /// sub-text content search whose value gets a prefix chosen by the operator button. Any
        /// other choice, including typed text, is used as an attribute name and matched exactly for
        /// "=" or partially for "~". The results always come from _rootNode, whatever view is
        /// shown.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                FindParam fp = new FindParam();
                if (comboSearch.Text == "Tag Name")
                {
                    fp.TagName = txtSearch.Text;
                }
                else if (comboSearch.Text == "Content")
                {
                    fp.Type = FindType.Content;
                    fp.ContentType = FindContentType.SubText;

                    if(btnSearchOperator.Text == "=")
                        fp.ContentValue = "l:" + txtSearch.Text;
                    else
                        fp.ContentValue = "p:" + txtSearch.Text;
                }
                else
                {
                    fp.Type = FindType.Attribute;
                    if (btnSearchOperator.Text == "~")
                    {
                        fp.PartialAttributes.Add(new iAttribute(comboSearch.Text, txtSearch.Text));
                    }
                    else
                    {
                        fp.Attributes.Add(new iAttribute(comboSearch.Text, txtSearch.Text));
                    }
                }
                List<DomTreeNode> nodes = DomTreeNode.SearchNodes(_rootNode, fp);
                elementTree.Nodes.Clear();
                // The single header is named "Search", so selecting it raises TreeNodeSelected for
                // every result. Its label joins the three inputs, for example "Search for:
                // Id=main".
                elementTree.Nodes.Add("Search","Search for: " + comboSearch.Text + btnSearchOperator.Text + txtSearch.Text);
                elementTree.Nodes["Search"].Nodes.AddRange(nodes.ToArray());
                elementTree.Nodes["Search"].Expand();
            }
            catch (Exception x)
            {
                Utils.LogError(ComponentType.DOMExplorer, "btnSearch_Click", x.ToString());
            }
        }

        /// <summary>
        /// Re-attaches the full hierarchy kept in _rootNode and restores the previous selection by
        /// element key.
        /// </summary>
        private void hierarchyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (elementTree.SelectedNode != null)
                {
                    _viewSwitchNode = elementTree.SelectedNode as DomTreeNode;
                    elementTree.SelectedNode.BackColor = Color.White;
                }
                elementTree.Nodes.Clear();
                elementTree.Nodes.Add(_rootNode);
                    if( _viewSwitchNode != null )
                    {
                        HighlightTreeNode(_viewSwitchNode.Element);
                        _viewSwitchNode = null;
                    }
            }
            catch (Exception x)
            {
                Utils.LogError(ComponentType.DOMExplorer, "HierarchyView", x.ToString());
            }
        }

        /// <summary>
        /// The view-state button is hidden in the designer and disabled in the constructor. This
        /// handler passes a temporary path ending in ".bmp" to Process.Start, and any exception is
        /// logged.
        /// </summary>
        private void domExplorerViewStateImage_Click(object sender, EventArgs e)
        {
            try
            {
                string fileName = Path.GetTempFileName() + ".bmp";
                Process.Start(fileName);
            }
            catch (Exception x)
            {
                Utils.LogError(ComponentType.DOMExplorer, "domExplorerViewStateImage_Click", x.ToString());
            }
        }

        /// <summary>
        /// CheckOnClick flips the checked state before Click fires, so the search bar's visibility
        /// follows the new state.
        /// </summary>
        private void btnEnableSearch_Click(object sender, EventArgs e)
        {
            tsSearch.Visible = btnEnableSearch.Checked;
        }

        /// <summary>
        /// Bound to the combo's TextChanged event. A tag-name search matches exactly only, so the
        /// operator is forced back to "=".
        /// </summary>
        private void tagNameSearch_Select(object sender, EventArgs e)
        {
            if (comboSearch.Text == "Tag Name")
            {
                btnSearchOperator.Text = "=";
            }
        }

        /// <summary>
        /// Flips between "=" (exact) and "~" (partial) for content and attribute searches; any
        /// other text is left alone. For tag-name searches it stays "=".
        /// </summary>
        private void btnSearchOperator_Click(object sender, EventArgs e)
        {
            if (comboSearch.Text != "Tag Name")
            {
                switch (btnSearchOperator.Text)
                {
                    case "=":
                        btnSearchOperator.Text = "~";
                        break;
                    case "~":
                        btnSearchOperator.Text = "=";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                btnSearchOperator.Text = "=";
            }
        }

        /// <summary>
        /// Reloads the live DOM and then starts an asynchronous rebuild. With no live browser it
        /// does nothing, and a rebuild requested while the worker is busy is dropped.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                if (_designerBrowser != null)
                {
                    _designerBrowser.RefreshDomTree();

                    BuildTree(_designerBrowser, true);
                }
            }
            catch(Exception x)
            {
                Utils.LogError(ComponentType.DOMExplorer, "btnRefresh_Click", x.ToString());
            }
        }

        /// <summary>
        /// The context menu opens only when a live browser is set and a node is selected.
        /// </summary>
        private void elementTreeMenu_Opening(object sender, CancelEventArgs e)
        {
            if (_designerBrowser != null)
            {
                if (elementTree.SelectedNode != null)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Group headers are not DomTreeNodes, so choosing this item on a header does nothing.
        /// </summary>
        private void addTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DomTreeNode n = elementTree.SelectedNode as DomTreeNode;
            if (n != null)
                _manager.AddIndependentElement(n.Element, null);
        }

        /// <summary>
        /// CheckOnClick has already toggled the button. When it is now off and the manager is not
        /// highlighting, the overlay is hidden. Turning it back on shows nothing until the next
        /// selection raises TreeNodeSelected.
        /// </summary>
        private void btnOverlay_Click(object sender, EventArgs e)
        {
            if (!this.btnOverlay.Checked && !_manager.IsHighlightEnabled)
            {
                if( _manager.OverlayDrawSurface != null )
                    _manager.OverlayDrawSurface.Hide();
            }
        }

        /// <summary>
        /// Raises the request only for a DomTreeNode that carries an element.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DomTreeNode n = elementTree.SelectedNode as DomTreeNode;
            if (n != null && n.Element != null)
            {
                OnPropertiesWindowRequest(n.Element);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-owned components before the base control's cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The order of the image list sets the indices SetNodeImage uses. The
        /// search bar, the info panel and the view-state button start hidden, and the overlay
        /// toggle starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DOMExplorer));
            this.elementTreeImages = new System.Windows.Forms.ImageList(this.components);
            this.elementTreeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewInfoPanel = new System.Windows.Forms.Panel();
            this.treeViewInfoLabel = new System.Windows.Forms.Label();
            this.tsSearch = new System.Windows.Forms.ToolStrip();
            this.comboSearch = new System.Windows.Forms.ToolStripComboBox();
            this.btnSearchOperator = new System.Windows.Forms.ToolStripButton();
            this.txtSearch = new System.Windows.Forms.ToolStripTextBox();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.elementTree = new System.Windows.Forms.TreeView();
            this.toolStrip1 = new VsToolStrip();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.hierarchyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byTagNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.domExplorerViewStateImage = new System.Windows.Forms.ToolStripButton();
            this.btnEnableSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.domTitle = new System.Windows.Forms.ToolStripLabel();
            this.domLabel = new System.Windows.Forms.ToolStripLabel();
            this.btnOverlay = new System.Windows.Forms.ToolStripButton();
            this.elementTreeMenu.SuspendLayout();
            this.treeViewInfoPanel.SuspendLayout();
            this.tsSearch.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // elementTreeImages
            // 
            this.elementTreeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("elementTreeImages.ImageStream")));
            this.elementTreeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.elementTreeImages.Images.SetKeyName(0, "WebPage.png");
            this.elementTreeImages.Images.SetKeyName(1, "table.png");
            this.elementTreeImages.Images.SetKeyName(2, "image.png");
            this.elementTreeImages.Images.SetKeyName(3, "font.png");
            this.elementTreeImages.Images.SetKeyName(4, "textfield.png");
            this.elementTreeImages.Images.SetKeyName(5, "anchor.png");
            this.elementTreeImages.Images.SetKeyName(6, "application_form.png");
            this.elementTreeImages.Images.SetKeyName(7, "application_split.png");
            this.elementTreeImages.Images.SetKeyName(8, "text_bold.png");
            this.elementTreeImages.Images.SetKeyName(9, "text_heading_1.png");
            this.elementTreeImages.Images.SetKeyName(10, "text_heading_2.png");
            this.elementTreeImages.Images.SetKeyName(11, "text_heading_3.png");
            this.elementTreeImages.Images.SetKeyName(12, "text_heading_4.png");
            this.elementTreeImages.Images.SetKeyName(13, "text_heading_5.png");
            this.elementTreeImages.Images.SetKeyName(14, "text_heading_6.png");
            this.elementTreeImages.Images.SetKeyName(15, "text_horizontalrule.png");
            this.elementTreeImages.Images.SetKeyName(16, "text_list_bullets.png");
            this.elementTreeImages.Images.SetKeyName(17, "Script.png");
            this.elementTreeImages.Images.SetKeyName(18, "html_valid.png");
            this.elementTreeImages.Images.SetKeyName(19, "List_BulletsHS.png");
            this.elementTreeImages.Images.SetKeyName(20, "List_NumberedHS.png");
            this.elementTreeImages.Images.SetKeyName(21, "ShowGridlinesHS.png");
            this.elementTreeImages.Images.SetKeyName(22, "TableHS.png");
            this.elementTreeImages.Images.SetKeyName(23, "WindowsHS.png");
            this.elementTreeImages.Images.SetKeyName(24, "FontDialogHS.png");
            this.elementTreeImages.Images.SetKeyName(25, "PageWidthHS.png");
            this.elementTreeImages.Images.SetKeyName(26, "WebInsertHyperlinkHS.png");
            this.elementTreeImages.Images.SetKeyName(27, "tag.png");
            // 
            // elementTreeMenu
            // 
            this.elementTreeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectToolStripMenuItem,
            this.addTToolStripMenuItem,
            this.toolStripSeparator4,
            this.propertiesToolStripMenuItem});
            this.elementTreeMenu.Name = "elementTreeMenu";
            this.elementTreeMenu.Size = new System.Drawing.Size(202, 76);
            this.elementTreeMenu.Opening += new System.ComponentModel.CancelEventHandler(this.elementTreeMenu_Opening);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.selectToolStripMenuItem.Text = "Record Options";
            this.selectToolStripMenuItem.Click += new System.EventHandler(this.selectToolStripMenuItem_Click);
            // 
            // addTToolStripMenuItem
            // 
            this.addTToolStripMenuItem.Name = "addTToolStripMenuItem";
            this.addTToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.addTToolStripMenuItem.Text = "Add to Project Elements";
            this.addTToolStripMenuItem.Click += new System.EventHandler(this.addTToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(198, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Image = global::ArtOfTest.WebAii.Design.Properties.Resources.PropertiesHS;
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // treeViewInfoPanel
            // 
            this.treeViewInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewInfoPanel.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.treeViewInfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeViewInfoPanel.Controls.Add(this.treeViewInfoLabel);
            this.treeViewInfoPanel.Location = new System.Drawing.Point(3, 520);
            this.treeViewInfoPanel.Name = "treeViewInfoPanel";
            this.treeViewInfoPanel.Size = new System.Drawing.Size(162, 22);
            this.treeViewInfoPanel.TabIndex = 3;
            this.treeViewInfoPanel.Visible = false;
            // 
            // treeViewInfoLabel
            // 
            this.treeViewInfoLabel.AutoSize = true;
            this.treeViewInfoLabel.Location = new System.Drawing.Point(8, 3);
            this.treeViewInfoLabel.Name = "treeViewInfoLabel";
            this.treeViewInfoLabel.Size = new System.Drawing.Size(0, 13);
            this.treeViewInfoLabel.TabIndex = 0;
            // 
            // tsSearch
            // 
            this.tsSearch.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comboSearch,
            this.btnSearchOperator,
            this.txtSearch,
            this.btnSearch});
            this.tsSearch.Location = new System.Drawing.Point(0, 25);
            this.tsSearch.Name = "tsSearch";
            this.tsSearch.Size = new System.Drawing.Size(388, 25);
            this.tsSearch.TabIndex = 5;
            this.tsSearch.Text = "toolStrip2";
            this.tsSearch.Visible = false;
            // 
            // comboSearch
            // 
            this.comboSearch.Items.AddRange(new object[] {
            "Tag Name",
            "Id",
            "Class",
            "Name",
            "Content"});
            this.comboSearch.Margin = new System.Windows.Forms.Padding(10, 0, 1, 0);
            this.comboSearch.Name = "comboSearch";
            this.comboSearch.Size = new System.Drawing.Size(75, 25);
            this.comboSearch.ToolTipText = "Select search type";
            this.comboSearch.TextChanged += new System.EventHandler(this.tagNameSearch_Select);
            // 
            // btnSearchOperator
            // 
            this.btnSearchOperator.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSearchOperator.Image = ((System.Drawing.Image)(resources.GetObject("btnSearchOperator.Image")));
            this.btnSearchOperator.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearchOperator.Name = "btnSearchOperator";
            this.btnSearchOperator.Size = new System.Drawing.Size(23, 22);
            this.btnSearchOperator.Text = "=";
            this.btnSearchOperator.ToolTipText = "Partial vs Exact search";
            this.btnSearchOperator.Click += new System.EventHandler(this.btnSearchOperator_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(100, 25);
            this.txtSearch.ToolTipText = "Search value";
            // 
            // btnSearch
            // 
            this.btnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(34, 22);
            this.btnSearch.Text = "Find";
            this.btnSearch.ToolTipText = "Execute search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // elementTree
            // 
            this.elementTree.BackColor = System.Drawing.SystemColors.Window;
            this.elementTree.ContextMenuStrip = this.elementTreeMenu;
            this.elementTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementTree.Location = new System.Drawing.Point(0, 25);
            this.elementTree.Name = "elementTree";
            this.elementTree.Size = new System.Drawing.Size(388, 520);
            this.elementTree.TabIndex = 6;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButton1,
            this.toolStripSeparator1,
            this.domExplorerViewStateImage,
            this.btnEnableSearch,
            this.toolStripSeparator2,
            this.btnRefresh,
            this.toolStripSeparator3,
            this.domTitle,
            this.domLabel,
            this.btnOverlay});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(388, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hierarchyToolStripMenuItem,
            this.byTagNameToolStripMenuItem});
            this.toolStripDropDownButton1.Image = global::ArtOfTest.WebAii.Design.Properties.Resources.DomView;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(61, 22);
            this.toolStripDropDownButton1.Text = "View";
            this.toolStripDropDownButton1.ToolTipText = "Select the DOM view";
            // 
            // hierarchyToolStripMenuItem
            // 
            this.hierarchyToolStripMenuItem.Image = global::ArtOfTest.WebAii.Design.Properties.Resources.Hier;
            this.hierarchyToolStripMenuItem.Name = "hierarchyToolStripMenuItem";
            this.hierarchyToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.hierarchyToolStripMenuItem.Text = "Hierarchy";
            this.hierarchyToolStripMenuItem.Click += new System.EventHandler(this.hierarchyToolStripMenuItem_Click);
            // 
            // byTagNameToolStripMenuItem
            // 
            this.byTagNameToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("byTagNameToolStripMenuItem.Image")));
            this.byTagNameToolStripMenuItem.Name = "byTagNameToolStripMenuItem";
            this.byTagNameToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.byTagNameToolStripMenuItem.Text = "TagName";
            this.byTagNameToolStripMenuItem.Click += new System.EventHandler(this.byTagNameToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // domExplorerViewStateImage
            // 
            this.domExplorerViewStateImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.domExplorerViewStateImage.Image = global::ArtOfTest.WebAii.Design.Properties.Resources.DomStateImage;
            this.domExplorerViewStateImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.domExplorerViewStateImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.domExplorerViewStateImage.Name = "domExplorerViewStateImage";
            this.domExplorerViewStateImage.Size = new System.Drawing.Size(23, 22);
            this.domExplorerViewStateImage.Text = "toolStripButton1";
            this.domExplorerViewStateImage.ToolTipText = "View visual DOM state";
            this.domExplorerViewStateImage.Visible = false;
            this.domExplorerViewStateImage.Click += new System.EventHandler(this.domExplorerViewStateImage_Click);
            // 
            // btnEnableSearch
            // 
            this.btnEnableSearch.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnEnableSearch.CheckOnClick = true;
            this.btnEnableSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEnableSearch.Image = global::ArtOfTest.WebAii.Design.Properties.Resources.DomSearch;
            this.btnEnableSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEnableSearch.Name = "btnEnableSearch";
            this.btnEnableSearch.Size = new System.Drawing.Size(23, 22);
            this.btnEnableSearch.Text = "toolStripButton1";
            this.btnEnableSearch.ToolTipText = "Search DOM";
            this.btnEnableSearch.Click += new System.EventHandler(this.btnEnableSearch_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnRefresh
            // 
            this.btnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(23, 22);
            this.btnRefresh.Text = "toolStripButton1";
            this.btnRefresh.ToolTipText = "Refresh the DOM tree";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // domTitle
            // 
            this.domTitle.ActiveLinkColor = System.Drawing.Color.RosyBrown;
            this.domTitle.Name = "domTitle";
            this.domTitle.Size = new System.Drawing.Size(0, 22);
            // 
            // domLabel
            // 
            this.domLabel.ForeColor = System.Drawing.Color.Red;
            this.domLabel.Name = "domLabel";
            this.domLabel.Size = new System.Drawing.Size(0, 22);
            // 
            // btnOverlay
            // 
            this.btnOverlay.Checked = true;
            this.btnOverlay.CheckOnClick = true;
            this.btnOverlay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.btnOverlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOverlay.Image = global::ArtOfTest.WebAii.Design.Properties.Resources.OverlaySurface;
            this.btnOverlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOverlay.Name = "btnOverlay";
            this.btnOverlay.Size = new System.Drawing.Size(23, 22);
            this.btnOverlay.Text = "Enable or disable highlighting of elements on the recording surface";
            this.btnOverlay.Click += new System.EventHandler(this.btnOverlay_Click);
            // 
            // DOMExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementTree);
            this.Controls.Add(this.tsSearch);
            this.Controls.Add(this.treeViewInfoPanel);
            this.Controls.Add(this.toolStrip1);
            this.Name = "DOMExplorer";
            this.Size = new System.Drawing.Size(388, 545);
            this.elementTreeMenu.ResumeLayout(false);
            this.treeViewInfoPanel.ResumeLayout(false);
            this.treeViewInfoPanel.PerformLayout();
            this.tsSearch.ResumeLayout(false);
            this.tsSearch.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Key for one tag-name group: the tag plus an optional attribute name and value. As a
        /// value type its default equality compares all three strings, which is what the duplicate
        /// checks on _allTags rely on.
        /// </summary>
        public struct TagInfo
        {
            string _tagName;
            string _typeName;
            string _typeValue;

            public TagInfo(string tagName, string typeName, string typeValue)
            {
                _tagName = tagName;
                _typeName = typeName;
                _typeValue = typeValue;
            }

            public string TagName
            {
                get { return _tagName; }
            }

            public string TypeName
            {
                get { return _typeName; }
            }

            public string TypeValue
            {
                get { return _typeValue; }
            }

            public bool HasType
            {
                // True for any type name other than the empty string. The builders in this class
                // pass either "" or "type".
                get { return _typeName != string.Empty; }
            }
        }
    }
}
