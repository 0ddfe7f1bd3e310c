/*
 * Wraps a WPF tree view so tests can list its nodes, find the selected ones and find or toggle
 * nodes. Root nodes are the direct "radtreeviewitem" children of the "TreeViewPanel" element. All
 * nodes are every RadTreeViewItem found by type search under the tree. Both lists are cached until
 * AssignReference clears them. The selected-node lists are rebuilt on every call from those cached
 * lists, so each node's IsSelected flag is read fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Controls.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
using ItemsControl = ArtOfTest.WebAii.Controls.Xaml.Wpf.ItemsControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadTreeView : ItemsControl, IRadTreeView
    {

        /// <summary>
        /// Separate caches for direct root items and for every item at any depth; both are reset by
        /// AssignReference.
        /// </summary>
        private IList<IRadTreeViewItem> rootNodesElements;
        private IList<IRadTreeViewItem> allNodesElements;

        public RadTreeView()
            : base()
        {
        }

        #region Public => Properties

        /// <summary>
        /// Built once from the panel's direct children. Nested items are not included here, so a
        /// tree with 2 roots and 5 children below them gives a count of 2.
        /// </summary>
        public IList<IRadTreeViewItem> RootNodeElements
        {
            get
            {
                if (rootNodesElements == null)
                {
                    rootNodesElements = new List<IRadTreeViewItem>();
                    FrameworkElement panel = ItemPanel;
                    if (panel != null)
                    {
                        foreach (FrameworkElement el in panel.Children)
                        {
                            if ("radtreeviewitem".Equals(el.XamlTag))
                                rootNodesElements.Add(el.CastAs<IRadTreeViewItem>());
                        }
                    }
                }
                return rootNodesElements;
            }
            
        }

        /// <summary>
        /// Collects every RadTreeViewItem found by the type search under this tree, nested ones
        /// included, without the tag filter used for root nodes.
        /// </summary>
        public IList<IRadTreeViewItem> AllNodeElements
        {
            get
            {
                if (allNodesElements == null)
                {
                    allNodesElements = new List<IRadTreeViewItem>();

                    foreach (FrameworkElement el in Find.AllByType("RadTreeViewItem"))
                    {
                        IRadTreeViewItem item = el.CastAs<IRadTreeViewItem>();
                        allNodesElements.Add(item);
                    }
                }
                return allNodesElements;
            }
        }

        /// <summary>
        /// Builds a new list on every call from the cached root list, reading IsSelected on each
        /// item at the time of the call.
        /// </summary>
        public IList<IRadTreeViewItem> RootSelectedNodeElements
        {
            get
            {
                List<IRadTreeViewItem> selectedNodes = new List<IRadTreeViewItem>();
                foreach (RadTreeViewItem item in RootNodeElements)
                {
                    if (item.IsSelected)
                        selectedNodes.Add(item);
                }
                return selectedNodes;
            }
        }

        /// <summary>
        /// Same as RootSelectedNodeElements, but filters the cached list of all nodes at every
        /// depth.
        /// </summary>
        public IList<IRadTreeViewItem> AllSelectedNodeElements
        {
            get
            {
                IList<IRadTreeViewItem> selectedNodes = new List<IRadTreeViewItem>();
                foreach (IRadTreeViewItem item in AllNodeElements)
                {
                    if (item.IsSelected)
                        selectedNodes.Add(item);
                }
                return selectedNodes;
            }
        }
        #endregion

        #region Private => Properties

        private FrameworkElement ItemPanel
        {
            get
            {
                return Find.ByType("TreeViewPanel");
            }
        }

        #endregion

        #region Functions


        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            allNodesElements = null;
            rootNodesElements = null;
        }


        /// <summary>
        /// Only the upper bound is checked here: with 3 root nodes, an index of 3 or more throws
        /// with the count in its message. A negative index passes this check and is left to the
        /// list indexer.
        /// </summary>
        public void ToggleNode(int index)
        {
            if (RootNodeElements.Count <= index)
                throw new ArgumentOutOfRangeException("Cannot toggle item with index '" + index + "'. Child element count is '" + RootNodeElements.Count + "'!");

            RootNodeElements[index].Toggle();
        }

        /// <summary>
        /// Matches on an exact, case-sensitive tag and item text, and returns null when no node
        /// matches.
        /// </summary>
        public RadTreeViewItem FindNodeByText(string nodeText)
        {
            return FindNode(delegate(FrameworkElement node)
                {
                    return node.XamlTag.Equals("radtreeviewitem") && node.CastAs<RadTreeViewItem>().ItemText.Equals(nodeText);
                });
        }

        /// <summary>
        /// Returns the element that Find.ByCustom yields for the predicate, cast to
        /// RadTreeViewItem, or null when nothing matches.
        /// </summary>
        public RadTreeViewItem FindNode(Predicate<FrameworkElement> predicate)
        {
            FrameworkElement node = Find.ByCustom(this, predicate);
            if (node == null)
                return null;
            return node.CastAs<RadTreeViewItem>();
        }

        #endregion
    }
}
