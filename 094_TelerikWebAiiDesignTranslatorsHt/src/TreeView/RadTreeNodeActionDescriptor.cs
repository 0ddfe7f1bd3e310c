/*
 * Holds one action on a RadTreeNode, chosen by ActionType, and can both replay it and turn it into
 * code. Execute converts the control element to a RadTreeNode and calls the method that matches
 * ActionType. ToCode emits a call to the method of the same name, so the two switches must change
 * together whenever an action type is added. Text and NavigateUrl feed only the Description shown
 * in the editor; neither Execute nor ToCode reads them. Every property setter raises a change
 * notification named after its property.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.TreeView
{
    /// <summary>
    /// RadTreeNode action descriptor.
    /// </summary>
    [ Serializable()]
    [ DataContract(Name="RadTreeNodeActionDescriptor" , Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTreeView")]
    public class RadTreeNodeActionDescriptor : RadControlAction
    {
        #region Fields
        /// <summary>
        /// Chooses which node method Execute calls and which method ToCode emits.
        /// </summary>
        TreeNodeActionType action;
        string nodeText;
        /// <summary>
        /// Set only by the four-argument constructor; otherwise it stays null. It appears only in
        /// the description of Navigate steps.
        /// </summary>
        string navigateUrl;
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new tree node action descriptor.
        /// </summary>
        /// <param name="testTreeNode">The tree node element.</param>
        /// <param name="actionType">The action to perform on the node.</param>
        /// <param name="text">The node text.</param>
        public RadTreeNodeActionDescriptor(Element testTreeNode, TreeNodeActionType actionType, string text)
            : base("RadTreeNode", testTreeNode)
        {
            this.action = actionType;
            this.nodeText = text;
            // Registers RadTreeNode as the custom type of the control target; the four-argument
            // constructor does the same.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNode));
        }

        /// <summary>
        /// Same as the three-argument constructor, but also stores the navigate URL for display.
        /// </summary>
        public RadTreeNodeActionDescriptor(Element testTreeNode, TreeNodeActionType actionType, string text, string navigateUrl)
            : base("RadTreeNode", testTreeNode)
        {
            this.action = actionType;
            this.nodeText = text;
            this.navigateUrl = navigateUrl;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeNode));
        }

        /// <summary>
        /// Create a new RadTreeNodeActionDescriptor.
        /// </summary>
        public RadTreeNodeActionDescriptor()
        {
        }
        #endregion

        /// <summary>
        /// Changing ActionType alone changes what Execute runs and ToCode emits; Text and
        /// NavigateUrl are not updated to match.
        /// </summary>
        [Category("Behavior"),
        PrimaryProperty,
        DataMember,
        Description("Tree node action type.")]
        public TreeNodeActionType ActionType
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
                // The string must match the property name so that change listeners pick it up.
                this.OnPropertyChanged("ActionType");
            }
        }

        [Description("Get or set the tree node text: available for vizualization only"),
        DataDriven,
        DataMember,
        Category("Behavior")]
        public string Text
        {
            get
            {
                return nodeText;
            }
            set
            {
                nodeText = value;
                this.OnPropertyChanged("Text");
            }
        }

        [Description("Navigate url of the node: available for vizualization only"),
        DataDriven,
        DataMember,
        Category("Behavior")]
        public string NavigateUrl
        {
            get
            {
                return navigateUrl;
            }
            set
            {
                navigateUrl = value;
                OnPropertyChanged("NavigateUrl");
            }
        }
        
        #region ActionDescriptor overrides
        /// <summary>Gets the descriptor's description.</summary>
        /// <remarks>This string is used to display the descriptor in GUI fields
        /// (such as the Web Test Editor).</remarks>
        protected override string Description
        {
            get
            {
                // Only Navigate steps show the URL. For example, text 'Home' with URL '/home'
                // reads "'Home' action -> 'Navigate' to '/home'", while Expand reads "'Home'
                // action -> 'Expand'".
                if (ActionType == TreeNodeActionType.Navigate)
                {
                    return string.Format("'{0}' action -> '{1}' to '{2}'", Text, ActionType.ToString(), NavigateUrl);
                }
                return string.Format("'{0}' action -> '{1}'", Text, ActionType.ToString());
            }
        }

        /// <summary>Execute the node action.</summary>
        /// <param name="browser">The browser instance to execute against.</param>
        public override void Execute(Browser browser)
        {
            // The step acts on ControlElement, not on any node found by Text, so editing Text does
            // not retarget it.
            RadTreeNode node = ControlElement.As<RadTreeNode>();
            // Each case calls the RadTreeNode method of the same name with no arguments.
            switch (this.ActionType)
            {
                case TreeNodeActionType.Expand:
                    node.Expand();
                    break;
                case TreeNodeActionType.Collapse:
                    node.Collapse();
                    break;
                case TreeNodeActionType.Check:
                    node.Check();
                    break;
                case TreeNodeActionType.Uncheck:
                    node.Uncheck();
                    break;
                case TreeNodeActionType.Select:
                    node.Select();
                    break;
                case TreeNodeActionType.Click:
                    node.Click();
                    break;
                case TreeNodeActionType.ShowContextMenu:
                    node.ShowContextMenu();
                    break;
                case TreeNodeActionType.Navigate:
                    node.Navigate();
                    break;
                case TreeNodeActionType.DoubleClick:
                    break;
            };
        }

        /// <summary>Generate code that represents this descriptor.</summary>
        /// <remarks>ActionDescriptors should always override this method,
        /// so that a code generator (such as the WebTestGenerator) can interpret 
        /// the descriptor and will know which members to include in the generated 
        /// output.</remarks>
        public override void ToCode()
        {
            // Base output is written first, so the emitted node call follows it.
            base.ToCode();

            switch (this.ActionType)
            {
                case TreeNodeActionType.Expand:
                    // "RadTreeNode" is the same name passed to the base constructor. Each case
                    // emits the method that the matching Execute case calls, e.g. Expand emits
                    // Expand().
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "Expand");
                    break;
                case TreeNodeActionType.Collapse:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "Collapse");
                    break;
                case TreeNodeActionType.Check:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "Check");
                    break;
                case TreeNodeActionType.Uncheck:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "Uncheck");
                    break;
                case TreeNodeActionType.Select:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "Select");
                    break;
                case TreeNodeActionType.Click:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "Click");
                    break;
                case TreeNodeActionType.ShowContextMenu:
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "ShowContextMenu");
                    break;
                case TreeNodeActionType.Navigate:
                    // Navigate is emitted without a URL, matching Execute, which calls Navigate()
                    // with no argument.
                    InvokeMethod("RadTreeNode", typeof(RadTreeNode), true, "Navigate");
                    break;
                case TreeNodeActionType.DoubleClick:
                    break;
            };
        }
        #endregion
    }
}
