using System;   
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Automation wrapper for the tree; root and all-node lists are cached until AssignReference
    /// replaces the reference.
    /// </summary>
    public class RadTreeView : ItemsControl, 
        IRadTreeView
    {
        #region Fields

        private IList<RadTreeViewItem> rootNodes;
        private IList<RadTreeViewItem> allNodes;

        private IList<IRadTreeViewItem> rootNodesElements;
        private IList<IRadTreeViewItem> allNodesElements;
        #endregion

        #region Ctor

        /// <summary>
        /// Creates automation instance
        /// </summary>
        public RadTreeView()
        { 
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets all the nodes that are in root level of the RadTreeView
        /// </summary>
        public IList<IRadTreeViewItem> RootNodeElements
        {
            get
            {
                // Built once; nodes added, removed or expanded afterwards are not reflected until
                // the reference is reassigned.
                if (this.rootNodesElements == null)
                {
                    this.rootNodesElements = new List<IRadTreeViewItem>();
                    FrameworkElement itemPanel = this.ItemPanel;
                    if (itemPanel != null)
                    {
                        foreach (FrameworkElement element in itemPanel.Children)
                        {
                            // Tag comparison is case sensitive against the lowercase tag name.
                            if ("radtreeviewitem".Equals(element.XamlTag))
                            {
                                this.rootNodesElements.Add(element.CastAs<IRadTreeViewItem>()); 
                            }
                        }
                    }
                }

                return this.rootNodesElements;
            }
        }

        /// <summary>
        /// Gets all the nodes that are in root level of the RadTreeView
        /// </summary>
        [Obsolete("The property is deprecated. Please use RootNodesElements instead.")]
        public IList<RadTreeViewItem> RootNodes
        {
            get 
            {
                if (this.rootNodes == null)
                {
                    this.rootNodes = new List<RadTreeViewItem>();
                    FrameworkElement itemPanel = this.ItemPanel;
                    if (itemPanel != null)
                    {
                        foreach (FrameworkElement element in itemPanel.Children)
                        {
                            if ("radtreeviewitem".Equals(element.XamlTag))
                            {
                                this.rootNodes.Add(element.CastAs<RadTreeViewItem>()); 
                            }
                        }
                    }
                }

                return this.rootNodes;
            }
        }

        /// <summary>
        /// Gets all the RadTreeViewItem in the current RadTreeView
        /// </summary>
        public IList<IRadTreeViewItem> AllNodeElements
        {
            get
            {
                if (this.allNodesElements == null)
                {
                    this.allNodesElements = new List<IRadTreeViewItem>();
                    // Collects every node at any depth, but only those present in the visual tree,
                    // so children of collapsed nodes are normally absent.
                    foreach (FrameworkElement element in this.Find.AllByType("RadTreeViewItem"))
                    {
                        IRadTreeViewItem node = element.CastAs<IRadTreeViewItem>();
                        this.allNodesElements.Add(node);
                    }
                }

                return this.allNodesElements;
            }
        }

        /// <summary>
        /// Gets all the RadTreeViewItem in the current RadTreeView
        /// </summary>
        [Obsolete("The property is deprecated. Please use AllNodesElements instead.")]
        public IList<RadTreeViewItem> AllNodes
        {
            get
            {
                if (this.allNodes == null)
                {
                    this.allNodes = this.Find.AllByType<RadTreeViewItem>();
                }

                return this.allNodes;
            }
        }

        /// <summary>
        /// Gets all the nodes that are in root level of the RadTreeView and are selected
        /// </summary>
        public IList<IRadTreeViewItem> RootSelectedNodeElements
        {
            get
            {
                IList<IRadTreeViewItem> rootSelectedNodes = new List<IRadTreeViewItem>();
                // Each element is cast to the concrete RadTreeViewItem in the loop, so an element
                // that is not that type throws InvalidCastException.
                foreach (RadTreeViewItem node in this.RootNodeElements)
                {
                    // Selection is read from each node at call time, so this list is never cached,
                    // unlike the node lists it draws from.
                    if (node.IsSelected)
                    {
                        rootSelectedNodes.Add(node);
                    }
                }

                return rootSelectedNodes;
            }
        }

        /// <summary>
        /// Gets all the nodes that are in root level of the RadTreeView and are selected
        /// </summary>
        [Obsolete("The property is deprecated. Please use RootSelectedNodesElements instead.")]
        public IList<RadTreeViewItem> RootSelectedNodes
        {
            get
            {
                IList<RadTreeViewItem> rootSelectedNodes = new List<RadTreeViewItem>();
                foreach (RadTreeViewItem node in this.RootNodes)
                { 
                    if (node.IsSelected)
                    {
                        rootSelectedNodes.Add(node);
                    }
                }

                return rootSelectedNodes;
            }
        }

        /// <summary>
        /// Gets all the RadTreeViewItem in the current RadTreeView that are selected
        /// </summary>
        public IList<IRadTreeViewItem> AllSelectedNodeElements
        {
            get
            {
                IList<IRadTreeViewItem> allSelectedNodes = new List<IRadTreeViewItem>();
                // Works only over the cached AllNodeElements, so nodes realized after that cache
                // was built are not considered.
                foreach (IRadTreeViewItem node in this.AllNodeElements)
                {
                    if (node.IsSelected)
                    {
                        allSelectedNodes.Add(node);
                    }
                }

                return allSelectedNodes;
            }
        }

        /// <summary>
        /// Gets all the RadTreeViewItem in the current RadTreeView that are selected
        /// </summary>
        [Obsolete("The property is deprecated. Please use AllSelectedNodesElements instead.")]
        public IList<RadTreeViewItem> AllSelectedNodes
        {
            get
            {
                IList<RadTreeViewItem> allSelectedNodes = new List<RadTreeViewItem>();
                foreach (RadTreeViewItem node in this.AllNodes)
                {
                    if (node.IsSelected)
                    {
                        allSelectedNodes.Add(node);
                    }
                }

                return allSelectedNodes;
            }
        }
        #endregion

        #region Private Properties
        private FrameworkElement ItemPanel
        {
            get
            {
                // Root nodes are the direct children of the first TreeViewPanel found; when none
                // is found the root lists are empty.
                return this.Find.ByType("TreeViewPanel");
            }
        }
        #endregion

        #region Overrides
        //clear caching of ref if the element is refrehed or reassigned
        public override void AssignReference(AutomationReference reference)
        {
            // Base first so the four caches are rebuilt against the new reference on next access.
            base.AssignReference(reference);

            this.rootNodes = null;
            this.allNodes = null;
            this.allNodesElements = null;
            this.rootNodesElements = null;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Toggles a specified RadTreeViewItem on root level by index
        /// </summary>
        /// <param name="index"></param>
        public void ToggleNode(int index)
        {
            // Only the upper bound is checked; a negative index reaches the list indexer and
            // throws from there.
            if (this.RootNodeElements.Count <= index)
            {
                throw new ArgumentOutOfRangeException(
                    "Cannot toggle item with index \'" + index.ToString() +
                    "\'. Child element count is \'" + this.RootNodeElements.Count.ToString() + "\'!");
            }

            this.RootNodeElements[index].Toggle();
        }

        /// <summary>
        /// Finds a sub node by node text iside of the RadTreeView
        /// </summary>
        /// <param name="nodeText">nodeText</param>
        /// <returns>RadTreeViewItem</returns>
        public RadTreeViewItem FindNodeByText(string nodeText)
        {
	        // Any element whose tag matches but whose header text cannot be read throws inside the
	        // predicate, because ItemText can dereference null.
	        Predicate<FrameworkElement> nodePredicate = node => (node.XamlTag.Equals("radtreeviewitem") 
                && node.CastAs<RadTreeViewItem>().ItemText.Equals(nodeText));

	        return this.FindNode(nodePredicate);
        }

        /// <summary>
        /// Finds a sub node by lambda predicare
        /// </summary>
        /// <param name="predicate">lambda predicate</param>
        /// <returns>RadTreeViewItem that match the lambda</returns>
        public RadTreeViewItem FindNode(Predicate<FrameworkElement> predicate)
        {
	        // Returns the first match in search order; the false argument is passed straight
	        // through to ByCustom.
	        FrameworkElement node = this.Find.ByCustom(this, predicate, false);

            if (node == null)
            { 
                return null; 
            }

	       return node.CastAs<RadTreeViewItem>();
        }
        #endregion
    }
}
