namespace Telerik.TestStudio.Translators.KendoUI.TreeView
{
    #region Using Directives
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.TestingFramework.Controls.KendoUI;
    using Telerik.TestStudio.Translators.KendoUI.Common;
    using Telerik.TestStudio.Translators.KendoUI.Window;
    #endregion
    /// <summary>
    /// ChildNodesCountQuickTask class
    /// </summary>
    public class ChildNodesCountQuickTask : KendoUIQuickTask
    {
        #region fields
        /// <summary>
        /// Child count and node name are captured in Initialize. GetTask and DisplayMessage reuse
        /// those values rather than reading the page again.
        /// </summary>
        private int count;
        private string title;
        #endregion
        #region overrides

        /// <summary>
        /// Message displayed when used in Snapshot Quick Tasks.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For a node "Docs" with 4 children this shows "Nodes in group 'Docs' count is 4
                // ", including the trailing space.
                return string.Format("Nodes in group '{0}' count is {1} ", title, count);
            }
        }

        /// <summary>
        /// Called right before a new display message is rendered. Return true to render the task name in 
        /// snapshot quick tasks. You mostly need this method if you do have timing related issues for instance
        /// with the ProgressBar translator.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must come first, because it sets the ControlElement that is read on
            // the next line.
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeNode>();
            count = kendo.ChildNodesCount;
            title = kendo.NodeName;

            // Always true, so this task is listed for every tree node it is offered on.
            return true;
        }

        /// <summary>
        /// Gets the quick task to be used in Quick tasks.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The new step expects the child count seen at Initialize time. A count that changes
            // afterwards makes the step fail.
            return (new KendoUIChildNodesCountVerificationDescriptor(ControlElement, count, title));
        }
        #endregion
    }

    /// <summary>
    /// NodeDisabledQuickTask class
    /// </summary>
    public class NodeDisabledQuickTask : KendoUIQuickTask
    {
        #region fields
        /// <summary>
        /// The node's Disabled value captured in Initialize. It decides both the message wording
        /// and whether the step expects "is" or "is not".
        /// </summary>
        private bool value;
        private string title;
        #endregion
        #region overrides

        /// <summary>
        /// Message displayed when used in Snapshot Quick Tasks.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' node {1} disabled", title, value ? "is" : "is not");
            }
        }

        /// <summary>
        /// Called right before a new display message is rendered. Return true to render the task name in 
        /// snapshot quick tasks. You mostly need this method if you do have timing related issues for instance
        /// with the ProgressBar translator.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must come first so that ControlElement is set before it is cast to a
            // node.
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeNode>();
            value = kendo.Disabled;
            title = kendo.NodeName;

            return true;
        }

        /// <summary>
        /// Gets the quick task to be used in Quick tasks.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The step is built from the captured state, so it asserts the state that was shown in
            // the message.
            return (new KendoUITreeNodeDisabledVerificationDescriptor(ControlElement, value, title));
        }
        #endregion
    }

    /// <summary>
    /// NodeExpandedQuickTask class
    /// </summary>
    public class NodeExpandedQuickTask : KendoUIQuickTask
    {
        #region fields
        /// <summary>
        /// The node's Expanded value captured in Initialize, reused by DisplayMessage and GetTask.
        /// </summary>
        private bool value;
        private string title;
        #endregion
        #region overrides

        /// <summary>
        /// Message displayed when used in Snapshot Quick Tasks.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' node {1} expanded", title, value ? "is" : "is not");
            }
        }

        /// <summary>
        /// Called right before a new display message is rendered. Return true to render the task name in 
        /// snapshot quick tasks. You mostly need this method if you do have timing related issues for instance
        /// with the ProgressBar translator.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must come first so that ControlElement is available.
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeNode>();
            value = kendo.Expanded;
            title = kendo.NodeName;

            return true;
        }

        /// <summary>
        /// Gets the quick task to be used in Quick tasks.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return (new KendoUITreeNodeExpandedVerificationDescriptor(ControlElement, value, title));
        }
        #endregion
    }

    /// <summary>
    /// NodeRootQuickTask class
    /// </summary>
    public class NodeRootQuickTask : KendoUIQuickTask
    {
        #region fields
        /// <summary>
        /// IsRoot captured in Initialize. The message reads "is RootNode" or "is not RootNode".
        /// </summary>
        private bool value;
        private string title;
        #endregion
        #region overrides

        /// <summary>
        /// Message displayed when used in Snapshot Quick Tasks.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' node {1} RootNode", title, value ? "is" : "is not");
            }
        }

        /// <summary>
        /// Called right before a new display message is rendered. Return true to render the task name in 
        /// snapshot quick tasks. You mostly need this method if you do have timing related issues for instance
        /// with the ProgressBar translator.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must come first so that ControlElement is available.
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeNode>();
            value = kendo.IsRoot;
            title = kendo.NodeName;

            return true;
        }

        /// <summary>
        /// Gets the quick task to be used in Quick tasks.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return (new KendoUITreeNodeIsRootVerificationDescriptor(ControlElement, value, title));
        }
        #endregion
    }

    /// <summary>
    /// TreeNodeIndexQuickTask class
    /// </summary>
    public class TreeNodeIndexQuickTask : KendoUIQuickTask
    {
        #region fields
        /// <summary>
        /// NodeIndex captured in Initialize. The generated step expects the node to keep this
        /// index.
        /// </summary>
        private int index;
        private string title;
        #endregion
        #region overrides

        /// <summary>
        /// Message displayed when used in Snapshot Quick Tasks.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For index 2 on node "A" this shows "Index of Node 'A' is 2 ".
                return string.Format("Index of Node '{0}' is {1} ", title, index);
            }
        }

        /// <summary>
        /// Called right before a new display message is rendered. Return true to render the task name in 
        /// snapshot quick tasks. You mostly need this method if you do have timing related issues for instance
        /// with the ProgressBar translator.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must come first so that ControlElement is available.
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeNode>();
            index = kendo.NodeIndex;
            title = kendo.NodeName;

            return true;
        }

        /// <summary>
        /// Gets the quick task to be used in Quick tasks.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return (new KendoUINodeIndexVerificationDescriptor(ControlElement, index, title));
        }
        #endregion
    }

    /// <summary>
    /// TreeNodesCountQuickTask class
    /// </summary>
    public class TreeNodesCountQuickTask : KendoUIQuickTask
    {
        #region fields
        /// <summary>
        /// Number of all nodes in the tree at Initialize time, including nested ones.
        /// </summary>
        private int count;
        #endregion
        #region overrides

        /// <summary>
        /// Message displayed when used in Snapshot Quick Tasks.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("TreeView nodes count is {0}", count);
            }
        }

        /// <summary>
        /// Called right before a new display message is rendered. Return true to render the task name in 
        /// snapshot quick tasks. You mostly need this method if you do have timing related issues for instance
        /// with the ProgressBar translator.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must come first. This task casts the element to the whole
            // KendoTreeView, not to a single node.
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeView>();
            // AllNodes.Count matches what KendoUITreeNodesCountVerificationDescriptor reads in
            // ExtractData, so a fresh step passes against an unchanged tree.
            count = kendo.AllNodes.Count;

            return true;
        }

        /// <summary>
        /// Gets the quick task to be used in Quick tasks.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return (new KendoUITreeNodesCountVerificationDescriptor(ControlElement, count));
        }
        #endregion
    }

    /// <summary>
    /// RootNodesCountQuickTask class
    /// </summary>
    public class RootNodesCountQuickTask : KendoUIQuickTask
    {
        #region fields
        /// <summary>
        /// Number of top-level nodes at Initialize time.
        /// </summary>
        private int count;
        #endregion
        #region overrides

        /// <summary>
        /// Message displayed when used in Snapshot Quick Tasks.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("Root nodes count is {0}", count);
            }
        }

        /// <summary>
        /// Called right before a new display message is rendered. Return true to render the task name in 
        /// snapshot quick tasks. You mostly need this method if you do have timing related issues for instance
        /// with the ProgressBar translator.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeView>();
            // RootNodes is the same member read by the root-count descriptor's ExtractData.
            count = kendo.RootNodes;

            return true;
        }

        /// <summary>
        /// Gets the quick task to be used in Quick tasks.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return (new KendoUIRootNodesCountVerificationDescriptor(ControlElement, count));
        }
        #endregion
    }
    /// <summary>
    /// NodeSelectedQuick task.
    /// </summary>
    public class NodeSelectedQuickTask : KendoUIQuickTask
    {
        /// <summary>
        /// Selected state and node name captured in Initialize. This task lacks the comments its
        /// siblings carry but follows the same pattern.
        /// </summary>
        bool value;
        string title;
        protected override string DisplayMessage
        { 
            get
            {
                return string.Format("'{0}' node {1} selected", title, value?"is":"is not");
            }
        }
        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call must come first so that ControlElement is set.
            base.Initialize(currentElement);
            var kendo = ControlElement.As<KendoTreeNode>();
            value = kendo.Selected;
            title = kendo.NodeName;
            return true;
        }
        public override AutomationDescriptor GetTask()
        {
            // The step expects the selected state seen at Initialize time.
            return (new KendoUITreeNodeSelectedVerificationDescriptor(ControlElement, value,title));
        }
    }
}
