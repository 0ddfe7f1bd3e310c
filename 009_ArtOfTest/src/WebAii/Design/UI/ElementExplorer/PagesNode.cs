/*
 * Acts as the root node. Every page node is kept in a store keyed by the page's Key, and SetView
 * decides whether the tree shows all of them or just the current page, whose node is drawn bold.
 * The base class skips removal for pages, so this class removes page nodes itself through the
 * store. Population in the constructor runs with SetView disabled, so the view is not changed
 * while the node is still being set up.
 */
namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.ProjectModel.Elements;

    internal class PagesNode : BaseCollectionTreeNode<PageUri, PageElements>
    {
        PageElementsCollection _pages;
        Dictionary<Guid, BaseExplorerTreeNode<PageUri>> _nodeStore;
        ElementExplorerView _currentView;
        /// <summary>
        /// The last page passed to SetView that the collection contained; null until then.
        /// </summary>
        PageUri _currentPage;
        TreeNode _highlightedNode;
        bool _disableSetView;

        //************************************************************************

        public PagesNode(PageElementsCollection pages)
            : base(pages, "All Pages")
        {
            // Blocks SetView while existing pages are added, because AddItem calls it.
            this._disableSetView = true;
            pages.ItemRemoved += new EventHandler<KeyedElementsCollectionEventArgs<PageElements>>(pages_ItemRemoved);
            // Shows "No Active Pages." until pages arrive; the store and the view are set before
            // PopulateNode runs.
            this.SetEmpty(false);
            this._pages = pages;
            _nodeStore = new Dictionary<Guid, BaseExplorerTreeNode<PageUri>>();
            _currentView = ElementExplorerView.AllPages;
            ElementsExplorer.StyleNode(this, ElementTreeNodeType.Root);
            PopulateNode();
            this._disableSetView = false;
        }

        //************************************************************************

        public override void OnEmptyStateChanged(bool isEmpty)
        {
            base.OnEmptyStateChanged(isEmpty);
            // Inverts the flag: not empty gives the text "All Pages".
            this.SetEmpty(!isEmpty);
        }

        //************************************************************************

        void pages_ItemRemoved(object sender, KeyedElementsCollectionEventArgs<PageElements> e)
        {
            // The dictionary indexer throws KeyNotFoundException if the page was never stored.
            TreeNode nodeToRemove = _nodeStore[e.Item.Key];
            _nodeStore.Remove(e.Item.Key);

            this.Nodes.Remove(nodeToRemove);

            if (this.Nodes.Count == 0)
            {
                SetEmpty(false);
            }
        }

        //************************************************************************

        void SetEmpty(bool withPages)
        {
            if (withPages)
                this.Text = "All Pages";
            else
                this.Text = "No Active Pages.";
        }

        //************************************************************************

        void SetCurrentPageNodeStyle(TreeNode node)
        {
            #region Unstyle previous node if any

            if (_highlightedNode != null)
            {
                _highlightedNode.NodeFont = ElementsExplorer._regular;
            }

            #endregion

            node.NodeFont = ElementsExplorer._bold;
            node.Text += string.Empty;
            _highlightedNode = node;
        }

        //************************************************************************

        void UpdateCurrentPageView(PageUri page)
        {
            // Clears the children first, so a null or unknown page leaves the node with no
            // children and the "No Active Pages." text.
            Nodes.Clear();
            PageElements pageElements;
            if (page != null && _pages.TryGet(page, out pageElements))
            {

                SetEmpty(true);
                Nodes.Add(this._nodeStore[pageElements.Key]);
            }
            else
                SetEmpty(false);
        }

        //************************************************************************

        public override void AddItem(PageElements item)
        {
            BaseExplorerTreeNode<PageUri> newNode =
                new BaseExplorerTreeNode<PageUri>(item, ElementTreeNodeType.Page, item.FriendlyName);

            newNode.Text = item.FriendlyName;

            newNode.ToolTipText = item.FriendlyName;

            FramesNode framesNode = new FramesNode(item.FrameElementsCollection);

            // Frames and regions nodes are attached only when they already have entries; both are
            // registered as dynamic so they show or vanish later as their empty state changes.
            if (item.FrameElementsCollection.Count > 0)
                newNode.Nodes.Add(framesNode);

            newNode.AddDynamicNode(framesNode);

            RegionsNode regionsNode = new RegionsNode(item.RegionElementsCollection);
            newNode.AddDynamicNode(regionsNode);

            if (item.RegionElementsCollection.Count > 0)
                newNode.Nodes.Add(regionsNode);

            this._nodeStore.Add(item.Key, newNode);

            // In the current-page view the node is only stored, and SetView decides whether it is
            // shown.
            if (this._currentView == ElementExplorerView.AllPages)
                Nodes.Add(newNode);

            // Makes the added page current when the collection finds it. In the current-page view
            // the tree switches to that page, and in either view its node turns bold if it differs
            // from the previous current page.
            this.SetView(item.Page, _currentView);
        }

        //************************************************************************

        public void SetView(PageUri page, ElementExplorerView view)
        {
            if (this._disableSetView)
            {
                return;
            }

            // Switching views rebuilds the children, either with all stored page nodes or with
            // just the given page. Staying in the current-page view with a different page also
            // rebuilds; for example, moving from page A to page B shows only B. In the all-pages
            // view, a page change only moves the bold highlight.
            if (view != this._currentView)
            {
                if (view == ElementExplorerView.AllPages)
                {
                    this.Nodes.Clear();
                    foreach (BaseExplorerTreeNode<PageUri> node in this._nodeStore.Values)
                        this.Nodes.Add(node);
                }
                else
                    this.UpdateCurrentPageView(page);
            }
            else if (this._currentPage != page && view == ElementExplorerView.CurrentPage)
            {
                this.UpdateCurrentPageView(page);
            }

            {
                PageElements pe;
                // A page missing from the collection leaves the highlight and the current page
                // unchanged, but the view is still recorded.
                if (page != null && _pages.TryGet(page, out pe))
                {
                    if (page != this._currentPage)
                    {
                        // That is, also if current page is null
                        this.SetCurrentPageNodeStyle(this._nodeStore[pe.Key]);
                    }

                    this._currentPage = page;
                }

                this._currentView = view;
            }
        }

        //************************************************************************

        #region IDisposable Members

        public override void Dispose()
        {
            // Base disposal unsubscribes the shared add and remove handlers and disposes the child
            // nodes shown at that moment.
            base.Dispose();
            this._pages.ItemRemoved -= new EventHandler<KeyedElementsCollectionEventArgs<PageElements>>(pages_ItemRemoved);
            this._nodeStore.Clear();
        }

        #endregion

        //************************************************************************
    }
}
