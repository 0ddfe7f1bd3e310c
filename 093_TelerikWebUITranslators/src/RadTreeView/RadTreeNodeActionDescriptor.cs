/*
 * Records and replays one action on a RadTreeView node. The constructor stores the action type and
 * the node text, and both are exposed as data members so they travel with the serialized
 * descriptor. Execute wraps the element as a RadTreeNodeHtmlControl and calls the method that
 * matches ActionType. ToCode emits a call to the method of the same name through InvokeMethod.
 * When an action type is added, both switches must be extended together.
 */
using System;

using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadTreeView
{
    [Serializable]
    [DataContract(Name = "RadTreeNodeActionDescriptor")]                
    public class RadTreeNodeActionDescriptor : RadControlAction
    {
        private TreeNodeActionType action;
        /// <summary>
        /// Used only for the Description text; Execute and ToCode find the node through
        /// ControlElement, not by this text.
        /// </summary>
        private string nodeText;

        /// <summary>
        /// "RadTreeNode" is the control name given to the base, and ToCode passes the same name to
        /// each InvokeMethod call.
        /// </summary>
        public RadTreeNodeActionDescriptor(Element testTreeNode, TreeNodeActionType actionType, string text)
            : base("RadTreeNode", testTreeNode)
        {
            this.action = actionType;
            nodeText = text;
        }

        /// <summary>
        /// Leaves action at the enum default and nodeText null until the properties are set.
        /// </summary>
        public RadTreeNodeActionDescriptor ()
        {
        }

        [DataMember]
        [Description("Tree node action type.")]
        [Category("Behavior")]
        public TreeNodeActionType ActionType { get { return this.action; } set { this.action = value; OnPropertyChanged("ActionType"); } }

        [Description("Get or set the tree node text")]
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataDriven]
        [DataMember]
        public string Text { get { return this.nodeText; } set { this.nodeText = value; OnPropertyChanged("Text"); } }


        protected override string Description
        {
            // With Text "Inbox" and ActionType Expand, this yields "'Inbox' action -> 'Expand'".
            get { return string.Format("'{0}' action -> '{1}'", this.Text, this.ActionType.ToString()); }
        }

        public override void Execute(Browser browser)
        {
            RadTreeNodeHtmlControl treeNode = ControlElement.As<RadTreeNodeHtmlControl>();
            // An ActionType not listed here matches no case, so nothing runs and no error is
            // raised.
            switch (this.ActionType)
            {
                case TreeNodeActionType.Expand: treeNode.Expand(); break;
                case TreeNodeActionType.Collapse: treeNode.Collapse(); break;
                case TreeNodeActionType.Check: treeNode.Check(); break;
                case TreeNodeActionType.Uncheck: treeNode.Uncheck(); break;
                case TreeNodeActionType.Select: treeNode.Select(); break;
                case TreeNodeActionType.Click: treeNode.Click(); break;
                case TreeNodeActionType.ShowContextMenu: treeNode.ShowContextMenu(); break;
            }
        }

        public override void ToCode()
        {
            // The base call comes first, before the action's method call is emitted.
            base.ToCode();
            // Each case mirrors one Execute case, so that generated code replays the same method
            // that Execute calls.
            switch (this.ActionType)
            {
                case TreeNodeActionType.Expand:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNodeHtmlControl),
                    true, "Expand");
                    break;
                case TreeNodeActionType.Collapse:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNodeHtmlControl),
                    true, "Collapse");
                    break;
                case TreeNodeActionType.Check:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNodeHtmlControl),
                    true, "Check");
                    break;
                case TreeNodeActionType.Uncheck:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNodeHtmlControl),
                    true, "Uncheck");
                    break;
                case TreeNodeActionType.Select:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNodeHtmlControl),
                    true, "Select");
                    break;
                case TreeNodeActionType.Click:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNodeHtmlControl),
                    true, "Click");
                    break;
                case TreeNodeActionType.ShowContextMenu:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNodeHtmlControl),
                    true, "ShowContextMenu");
                    break;
            }
        }
    }
}
