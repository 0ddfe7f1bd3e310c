using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// Quick task for the checked state of a RadTreeNode.
    /// </summary>
    public class NodeCheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Snapshot taken in Initialize; DisplayMessage and GetTask report the node as it was then,
        /// not as it is when the step runs.
        /// </summary>
        private string nodeText; 
        private bool isChecked;

        /// <summary>
        /// Returns "'node' is checked/not checked".
        /// </summary>
        protected override string DisplayMessage 
        {
            get
            { 
                return string.Format("'{0}' is {1}", nodeText, isChecked ? "checked" : "not checked" ); 
            }
        }
    
        /// <summary>
        /// Returns an instance of <see cref="RadTreeNodeStateVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="RadTreeNodeStateVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The expected value is the checked state captured at Initialize; the node text is
            // carried along for display.
            return new RadTreeNodeStateVerificationDescriptor(ControlElement, TreeNodeState.Checked, isChecked, nodeText);
        }

        /// <summary>
        /// Expects "RadTreeNode" control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeNode");

            var node = ControlElement.As<RadTreeNode>();
            // Non-checkable nodes return false before any state is read, so this task is offered
            // only for nodes that can be checked.
            if (!node.Checkable)
            {
                return false;
            }
            
            isChecked = node.Checked;
            nodeText = node.Text;

            return true;
        }
    }

    /// <summary>
    /// Quick task for the number of child nodes of a RadTreeNode, read from node.Nodes.Count.
    /// </summary>
    public class TreeNodeChildNodesCount : RadControlQuickTask
    {
        private string nodeText;
        private int count;

        /// <summary>
        /// Returns "'node' child nodes count is...".
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' child nodes count is '{1}'", nodeText, count);
            }
        }

        /// <summary>
        /// Returns an instance of <see cref="TreeNodeChildNodeCountVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="TreeNodeChildNodeCountVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new TreeNodeChildNodeCountVerificationDescriptor(ControlElement, count, nodeText);
        }

        /// <summary>
        /// Expects "RadTreeNode" control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeNode");

            var node = ControlElement.As<RadTreeNode>();
            nodeText = node.Text;
            // A leaf node gives 0, and the task is still offered because Initialize always returns
            // true.
            count = node.Nodes.Count;
            
            return true;
        }
    }

    /// <summary>
    /// Quick task for whether the context menu of a RadTreeNode is shown.
    /// </summary>
    public class ContextMenuShownQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isContextMenuShown;
        string nodeText; 
        
        /// <summary>
        /// Returns "context menu for node ... is shown/not shown".
        /// </summary>
        protected override string DisplayMessage 
        {
            get
            { 
                return string.Format("context menu for node '{0}' is {1}", nodeText, isContextMenuShown ? "shown" : "not shown"); 
            }
        }
        /// <summary>
        /// Returns an instance of <see cref="NodeContextMenuShownVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="NodeContextMenuShownVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new NodeContextMenuShownVerificationDescriptor(ControlElement, isContextMenuShown, nodeText);
        }

        /// <summary>
        /// Expects "TreeNode" control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeNode");

            var node = ControlElement.As<RadTreeNode>();
            
            isContextMenuShown = node.ContextMenuShown;
            nodeText = node.Text;
            
            // The return value is the shown flag itself, so this task is offered only while the
            // menu is shown, and when offered the descriptor it builds expects the menu to be
            // shown.
            return isContextMenuShown;
        }
    }

    /// <summary>
    /// Quick task for the expanded state of a RadTreeNode.
    /// </summary>
    public class NodeExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isExpanded;
        string nodeText; 
        
        /// <summary>
        /// Returns "'node' is expanded/collapsed".
        /// </summary>
        protected override string DisplayMessage 
        {
            get
            { 
                return string.Format("'{0}' is {1}", nodeText, isExpanded ? "expanded" : "collapsed"); 
            }
        }

        /// <summary>
        /// Returns an instance of <see cref="RadTreeNodeStateVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="RadTreeNodeStateVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new RadTreeNodeStateVerificationDescriptor(ControlElement, TreeNodeState.Expanded, isExpanded, nodeText);
        }

        /// <summary>
        /// Expects "RadTreeNode" control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeNode");

            var node = ControlElement.As<RadTreeNode>();
            isExpanded = node.Expanded;
            nodeText = node.Text;
            
            // Offered only for nodes with children; Expanded and Text are still read for a leaf
            // node, but the task is hidden.
            return node.HasChildren;
        }
    }

    /// <summary>
    /// Quick task for the selected state of a RadTreeNode; offered for every node.
    /// </summary>
    public class NodeSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isSelected; 
        private string nodeText;
        
        /// <summary>
        /// Returns "'node' is selected/not selected".
        /// </summary>
        protected override string DisplayMessage 
        {
            get
            { 
                return string.Format("'{0}' is {1}", nodeText, isSelected ? "selected" : "not selected");
            }
        }
        /// <summary>
        /// Returns an instance of <see cref="RadTreeNodeStateVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="RadTreeNodeStateVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new RadTreeNodeStateVerificationDescriptor(ControlElement, TreeNodeState.Selected, isSelected, nodeText);
        }

        /// <summary>
        /// Expects "TreeNode" control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadTreeNode");

            var node = ControlElement.As<RadTreeNode>();
            isSelected = node.Selected;
            nodeText = node.Text;
            
            return true;
        }
    }

    /// <summary>
    /// Quick task for RadTreeView RootNode count.
    /// </summary>
    public class TreeViewRootNodeCount : RadControlQuickTask
    {
        private int count; 
        
        /// <summary>
        /// Returns "root node count is...".
        /// </summary>
        protected override string DisplayMessage 
        {
            get { return string.Format("root node count is '{0}'.", count); }
        }
    
        /// <summary>
        /// Returns an instance of <see cref="TreeViewNodeCountVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="TreeViewNodeCountVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new TreeViewNodeCountVerificationDescriptor(ControlElement, count, TreeNodeType.Root);
        }

        /// <summary>
        /// Expects "TreeView" control type.
        /// </summary>
        /// <param name="currentElement">HTML element</param>
        /// <returns>A value indicating whether initialization was successful.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            var tree = ControlElement.As<RadTreeView>();
            
            // Counts root nodes only, matching TreeNodeType.Root passed in GetTask; always
            // offered, even when the count is 0.
            count = tree.RootNodes.Count;
            
            return true;
        }
    }

    /// <summary>
    /// Quick task for RadTreeView SelectedNodes count.
    /// </summary>
    public class TreeViewSelectedNodeCount : RadControlQuickTask
    {
        private int count;
    
        /// <summary>
        /// Returns "selected node count is...".
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("selected node count is '{0}'.", count); }
        }
    
        /// <summary>
        /// Returns an instance of <see cref="TreeViewNodeCountVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="TreeViewNodeCountVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new TreeViewNodeCountVerificationDescriptor(ControlElement, count, TreeNodeType.Selected);
        }
   
        /// <summary>
        /// Expects "TreeView" control type.
        /// </summary>
        /// <param name="currentElement">HTML element</param>
        /// <returns>A value indicating whether initialization was successful.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var tree = ControlElement.As<RadTreeView>();
            
            // Always offered; a tree with nothing selected yields a task that expects 0.
            count = tree.SelectedNodes.Count;
            
            return true;
        }
    }
}
