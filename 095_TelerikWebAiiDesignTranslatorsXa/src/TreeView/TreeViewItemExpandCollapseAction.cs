/*
 * Recorded actions on RadTreeView items: one expands or collapses an item, the other selects it.
 * Each action stores the item's text, and the expand/collapse action also stores an action type,
 * for display and serialization. At playback, each action casts ControlElement to IRadTreeViewItem
 * and calls a single method on it. ToCode passes that same method name, so generated code and
 * playback stay in step. The DataContract and DataMember names fix the serialized shape regardless
 * of the class and property names.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using ArtOfTest.Common.Design;
    using ArtOfTest.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Design;

    /// <summary>
    /// The contract name differs from the class name; keep it unchanged when renaming the class so
    /// saved actions still deserialize.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadTreeViewItemExpandCollapseAction")]
    public class TreeViewItemExpandCollapseAction : RadControlActionDescriptor
    {
        private string text;

        private ExpandCollapseActionType actionType;

        /// <summary>
        /// Leaves text null and actionType at its enum default; the public setters fill them
        /// afterwards.
        /// </summary>
        public TreeViewItemExpandCollapseAction()
        { }

        public TreeViewItemExpandCollapseAction(
            FrameworkElement target,
            string itemText,
            ExpandCollapseActionType actionType)
            : base("radtreeviewitem", typeof(IRadTreeViewItem), target)
        {
            this.text = itemText;
            this.actionType = actionType;
        }

        [ReadOnly(true)]
        [Category("Execution")]
        [DataMember(Name = "ItemText")]
        [Description("The text of the item to expand/collapse.")]
        public string ItemText
        {
            get { return this.text; }
            set { this.text = value; }
        }

        [ReadOnly(true)]
        [Category("Execution")]
        [DataMember(Name = "ActionType")]
        [Description("The action type.")]
        public ExpandCollapseActionType ActionType
        {
            get { return this.actionType; }
            set { this.actionType = value; }
        }
        

        protected override string Description
        {
            // For ItemText "Root" and ActionType Expand this gives "'Root' 'Expand' action.".
            get { return string.Format("'{0}' '{1}' action.", ItemText, ActionType.ToString()); }
        }
        

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            IRadTreeViewItem item = ControlElement.CastAs<IRadTreeViewItem>();
            // Toggle flips the current state without reading ActionType. Playback therefore
            // repeats the recorded expand or collapse only when the item starts in the state it
            // had at recording.
            item.Toggle();  
        }

        public override void ToCode()
        {
            // Uses the same method name that Execute calls.
            ToCodeTargetInvokeMethod("Toggle");
        }
    }

    [Serializable]
    [DataContract(Name = "RadTreeViewItemSelectAction")]
    public class TreeViewItemSelectAction : RadControlActionDescriptor
    {
        private string text;

        /// <summary>
        /// Leaves text null; ItemText is filled through its setter.
        /// </summary>
        public TreeViewItemSelectAction()
        { }

        public TreeViewItemSelectAction(
            FrameworkElement target,
            string itemText)
            : base("radtreeviewitem", typeof(IRadTreeViewItem), target)
        {
            this.text = itemText;
        }

        [ReadOnly(true)]
        [Category("Execution")]
        [DataMember(Name = "ItemText")]
        [Description("The text of the item to select.")]
        public string ItemText
        {
            get { return this.text; }
            set { this.text = value; }
        }
        
        protected override string Description
        {
            // For ItemText "Root" this gives "item 'Root' select action.".
            get { return string.Format("item '{0}' select action.", ItemText); }
        }
        

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            IRadTreeViewItem item = ControlElement.CastAs<IRadTreeViewItem>();
            item.Select();
        }

        public override void ToCode()
        {
            // Matches the Select call made by Execute.
            ToCodeTargetInvokeMethod("Select");
        }
    }
}
