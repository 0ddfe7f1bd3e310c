/*
 * Mirrors a tree of ElementNode objects into a Windows Forms TreeView, one ElementTreeViewNode per
 * ElementNode. Each view node subscribes to its element's child-added and child-removed events and
 * to the element data's property changes, so the view keeps up with the model. Each added child
 * gets a new view node that subscribes the same way, so the view grows level by level as the model
 * raises events. Handlers that touch the control marshal onto the TreeView's UI thread first.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.EventArguments;

namespace ArtOfTest.WebAii.Design.UI.ElementExplorer
{
    class ElementTreeViewNode : TreeNode
    {
        /// <summary>
        /// The model node this view node shows. The constructor also sets the model's Container
        /// back to this view node, so each side can reach the other.
        /// </summary>
        public ElementNode ElementNode;

        public ElementTreeViewNode(ElementNode node)
            : base(node.Name)
        {
            // The key lets removal find this node through RemoveByKey. Without NodeData the key
            // stays unset, and there is no FriendlyName to follow.
            if (node.NodeData != null)
            {
                this.Name = node.NodeData.GetUniqueKey();
                node.NodeData.PropertyChanged += new PropertyChangedEventHandler(NodeData_PropertyChanged);
            }

            node.Children.NodeAdded += new EventHandler<ElementNodeEventArgs>(Children_NodeAdded);
            node.Children.NodeRemoved += new EventHandler<ElementNodeEventArgs>(Children_NodeRemoved);

            this.ElementNode = node;
            this.ElementNode.Container = this;
        }

        void NodeData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FriendlyName")
            {
                if (TreeView.InvokeRequired)
                {
                    TreeView.BeginInvoke(new System.Action(() => this.Text = ElementNode.NodeData.FriendlyName));
                }
                else
                {
                    this.Text = ElementNode.NodeData.FriendlyName;
                }
            }
        }

        void Children_NodeRemoved(object sender, ElementNodeEventArgs e)
        {
            // Finds the child by the unique key that the child's constructor stored in Name.
            this.Nodes.RemoveByKey(e.Node.NodeData.GetUniqueKey());
        }

        void Children_NodeAdded(object sender, ElementNodeEventArgs e)
        {
            if (TreeView.InvokeRequired)
            {
                // Invoke blocks until the UI thread has re-run this handler, so the child exists
                // in Nodes before the raising thread goes on.
                TreeView.Invoke(new System.Action(() => Children_NodeAdded(sender, e)));
                return;
            }
            ElementTreeViewNode newCNode = new ElementTreeViewNode(e.Node);

            // Styling is applied before the node is added to Nodes.
            ElementsExplorer.StyleNode(newCNode);

            this.Nodes.Add(newCNode);

            // Expanding the parent keeps a newly added child visible.
            if (newCNode.Parent != null && newCNode.Parent.IsExpanded == false)
            {
                newCNode.Parent.Expand();
            }

            // A frame or frameset child becomes the explorer's current node, and a page child
            // becomes its current page node.
            if (e.Node.NodeData?.Kind == ElementKind.Frame || e.Node.NodeData?.Kind == ElementKind.FrameSet)
            {
                ElementsExplorer.SetCurrentNode(newCNode);
            }

            if (e.Node.NodeData?.Kind == ElementKind.Page)
            {
                ElementsExplorer.SetCurrentPageNode(newCNode);
            }
        }

    }
}
