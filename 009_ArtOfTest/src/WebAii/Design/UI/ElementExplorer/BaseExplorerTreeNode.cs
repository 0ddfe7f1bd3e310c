/*
 * Shows one page, frame or region as a tree node with a fixed "Elements" child listing its
 * FindParamElements. Each element node is named by the element's Key so it can be found again. It
 * follows the collection's add, remove and recognize events to keep that list current and to
 * select nodes, and updates its own text when the collection's name changes. Registered frame and
 * region collection nodes are shown or hidden as they report becoming filled or empty. The node
 * type decides which parent lookup it answers itself.
 */
namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ArtOfTest.WebAii.Design.EventArguments;
    using ArtOfTest.WebAii.Design.ProjectModel.Elements;

    internal class BaseExplorerTreeNode<T> : ParentedTreeNode, IDisposable
    {
        #region Properties

        public ElementTreeNodeType ElementTreeNodeType
        {
            get
            {
                return this._nodeType;
            }
        }

        #endregion
        #region Fields

        ElementTreeNodeType _nodeType;
        TreeNode _containerNode;
        BaseKeyedFindParamCollection _findParamsCollection;
        bool _isEmpty;
        /// <summary>
        /// Kept so that Dispose can unsubscribe from these nodes even while they are detached from
        /// the tree.
        /// </summary>
        List<ParentedTreeNode> _dynamicAddNodes;

        #endregion

        #region Constructors

        public BaseExplorerTreeNode(BaseKeyedFindParamCollection findParams, ElementTreeNodeType nodeType, string text)
        {
            this.Text = text;
            this._nodeType = nodeType;
            this._isEmpty = true;
            this._dynamicAddNodes = new List<ParentedTreeNode>();

            // Added first, so it is the first child, and frame or region nodes attached later
            // follow it.
            this._containerNode = new ParentedTreeNode();
            this._containerNode.Text = "Elements";
            Nodes.Add(this._containerNode);

            ElementsExplorer.StyleNode(
                this._containerNode, 
                ElementTreeNodeType.ElementsCollection);

            findParams.Elements.ItemAdded +=
                new EventHandler<KeyedElementsCollectionEventArgs<FindParamElement>>(Elements_ItemAdded);

            findParams.Elements.ItemRemoved +=
                new EventHandler<KeyedElementsCollectionEventArgs<FindParamElement>>(Elements_ItemRemoved);

            findParams.Elements.ItemRecognized +=
                new EventHandler<KeyedElementsCollectionEventArgs<FindParamElement>>(Elements_ItemRecognized);

            findParams.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(findParams_PropertyChanged);
            // Existing elements are listed without styling or selection, unlike elements added
            // later through the event.
            this.PopulateNode(findParams);

            this._findParamsCollection = findParams;

            ElementsExplorer.StyleNode(this, nodeType);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The node is not attached here; the caller decides whether it shows at first, and later
        /// empty-state changes add or remove it.
        /// </summary>
        public void AddDynamicNode(ParentedTreeNode node)
        {
            this._dynamicAddNodes.Add(node);
            node.EmptyStateChanged += new EventHandler<GenericEventArgs<bool>>(node_EmptyStateChanged);
        }

        void node_EmptyStateChanged(object sender, GenericEventArgs<bool> e)
        {
            TreeNode node = ((ParentedTreeNode)sender);
            // An empty child is taken out of the tree, and a filled one is appended at the end,
            // after the Elements container.
            if (e.Value == true)
                this.Nodes.Remove(node);
            else
                this.Nodes.Add(node);
        }

        void findParams_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                // The new text comes from the collection's FriendlyName.
                this.Text = ((BaseKeyedFindParamCollection)sender).FriendlyName;
            }
        }

        void Elements_ItemAdded(
            object sender, 
            KeyedElementsCollectionEventArgs<FindParamElement> e)
        {
            ElementNode newNode = new ElementNode(e.Item);
            // Naming the node after the element's Key lets removal and recognition find it with
            // RemoveByKey and the string indexer.
            newNode.Name = e.Item.Key.ToString();
            this._containerNode.Nodes.Add(newNode);

            if (this._isEmpty)
            {
                this._isEmpty = false;
                this.OnEmptyStateChanged(this._isEmpty);
            }

            ElementsExplorer.StyleNode(newNode, ElementTreeNodeType.Element);

            ElementsExplorer.SetCurrentNode(newNode);
        }

        void Elements_ItemRemoved(
            object sender,
            KeyedElementsCollectionEventArgs<FindParamElement> e)
        {
            this._containerNode.Nodes.RemoveByKey(e.Item.Key.ToString());

            // Reports only the change to empty; becoming filled again is reported by
            // Elements_ItemAdded.
            if (this._containerNode.Nodes.Count == 0)
            {
                this._isEmpty = true;
                this.OnEmptyStateChanged(this._isEmpty);
            }
        }

        void Elements_ItemRecognized(object sender, KeyedElementsCollectionEventArgs<FindParamElement> e)
        {
            // The string indexer returns null when no child has that name.
            ElementsExplorer.SetCurrentNode(this._containerNode.Nodes[e.Item.Key.ToString()]);
        }

        void PopulateNode(BaseKeyedFindParamCollection collection)
        {
            foreach (FindParamElement item in collection.Elements)
            {
                ElementNode newNode = new ElementNode(item);
                newNode.Name = item.Key.ToString();
                this._containerNode.Nodes.Add(newNode);
            }
        }

        public virtual void Dispose()
        {
            this._findParamsCollection.Elements.ItemAdded -=
                new EventHandler<KeyedElementsCollectionEventArgs<FindParamElement>>(Elements_ItemAdded);

            this._findParamsCollection.Elements.ItemRemoved -=
                new EventHandler<KeyedElementsCollectionEventArgs<FindParamElement>>(Elements_ItemRemoved);

            this._findParamsCollection.Elements.ItemRecognized -= 
                new EventHandler<KeyedElementsCollectionEventArgs<FindParamElement>>(Elements_ItemRecognized);

            foreach (ParentedTreeNode node in this._dynamicAddNodes)
            {
                node.EmptyStateChanged -= new EventHandler<GenericEventArgs<bool>>(node_EmptyStateChanged);
            }
        }

        public override PageElements GetParentPage()
        {
            // The as cast yields null if the collection is not of that type; other node types
            // defer to the base lookup.
            if (this._nodeType == ElementTreeNodeType.Page)
                return this._findParamsCollection as PageElements;

            return base.GetParentPage();
        }

        public override FrameElements GetParentFrame()
        {
            if (this._nodeType == ElementTreeNodeType.Frame)
                return this._findParamsCollection as FrameElements;

            return base.GetParentFrame();
        }

        public override RegionElements GetParentRegion()
        {
            if (this._nodeType == ElementTreeNodeType.Region)
                return this._findParamsCollection as RegionElements;

            return base.GetParentRegion();
        }

        #endregion
    }
}
