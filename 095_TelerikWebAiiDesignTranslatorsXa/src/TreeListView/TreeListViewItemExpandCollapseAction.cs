using System;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// Records Expand/Collapse action on RadTreeListViewItem.
    /// </summary>
    [DataContract(Name = "RadTreeListViewItemExpandCollapseAction")]
    [Serializable]
    public class TreeListViewItemExpandCollapseAction : Common.RadControlActionDescriptor
    {
        /// <summary>
        /// Used only for the description and serialization; the item is found through the recorded
        /// target.
        /// </summary>
        int index;
        ExpandCollapseActionType actionType;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TreeListViewItemExpandCollapseAction()
        {
        }

        /// <summary>
        /// Constructs an instance of the action with its properties.
        /// </summary>
        /// <param name="target">The target of the action.</param>
        /// <param name="index">The index of the RadTreeListViewItem to expand / collapse.</param>
        /// <param name="actionType">The action type - Expand of Collapse.</param>
        public TreeListViewItemExpandCollapseAction(FrameworkElement target, int index, ExpandCollapseActionType actionType)
            : base("radtreelistviewitem", typeof(RadTreeListViewItem), target)
        {
            this.index = index;
            this.actionType = actionType;
        }

        /// <summary>
        /// Gets or sets the index of the RadTreeListViewItem.
        /// </summary>
        [DataMember(Name = "ItemIndex")]
        [Category("Execution")]
        [Description("The index of the item to expand or collapse.")]
        [ReadOnly(true)]
        public int ItemIndex
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Gets or sets the action type - Expand or Collapse.
        /// </summary>
        [DataMember(Name = "ActionType")]
        [Category("Execution")]
        [Description("The action type."), ReadOnly(true)]
        public ExpandCollapseActionType ActionType
        {
            get { return actionType; }
            set { actionType = value; }
        }

        /// <summary>
        /// Gets the description of the action.
        /// </summary>
        protected override string Description
        {
            // Example: index 3 with Expand reads "'3' 'Expand' action.".
            get { return string.Format(@"'{0}' '{1}' action.", ItemIndex, ActionType.ToString()); }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="appHost">Host Application</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            RadTreeListViewItem item = ControlElement.CastAs<RadTreeListViewItem>();
            // Toggle ignores ActionType, so replay gives the recorded result only if the item
            // starts in the state it had when recorded.
            item.Toggle();
        }

        /// <summary>
        /// Converts the action to its string form.
        /// </summary>
        /// <returns>The action in string form.</returns>
        public override void ToCode()
        {
            // The generated code toggles too, without regard to ActionType.
            ToCodeTargetInvokeMethod("Toggle");
        }
    }
}
