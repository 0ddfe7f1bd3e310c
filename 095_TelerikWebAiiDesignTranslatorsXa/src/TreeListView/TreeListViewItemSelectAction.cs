using System;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    /// <summary>
    /// Records a Select action on a RadTreeListViewItem
    /// </summary>
    [DataContract(Name = "RadTreeListViewItemSelectAction")]
    [Serializable]
    public class TreeListViewItemSelectAction : Common.RadControlActionDescriptor
    {
        /// <summary>
        /// Set from the row's ItemIndex at record time and kept for the description and
        /// serialization.
        /// </summary>
        int index;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TreeListViewItemSelectAction()
        {
        }

        /// <summary>
        /// Creates and instance of the action with its properties.
        /// </summary>
        /// <param name="target">The target of the action - the RadTreeListViewItem.</param>
        /// <param name="index">The index of the RadTreeListViewItem.</param>
        public TreeListViewItemSelectAction(FrameworkElement target, int index)
            : base("radtreelistviewitem", typeof(RadTreeListViewItem), target)
        {
            this.index = index;
        }

        /// <summary>
        /// Gets or sets the index of the item to select.
        /// </summary>
        [Category("Execution")]
        [Description("The index of the item to select.")]
        [DataMember(Name = "ItemIndex")]
        [ReadOnly(true)]
        public int ItemIndex
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Gets the description of the action.
        /// </summary>
        protected override string Description
        {
            // Example: index 4 reads "item '4' select action.".
            get { return string.Format(@"item '{0}' select action.", ItemIndex); }
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="appHost">Host Application</param>
        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            RadTreeListViewItem item = ControlElement.CastAs<RadTreeListViewItem>();
            // The item is found through the recorded target; ItemIndex is not used to find it.
            item.Select();
        }

        /// <summary>
        /// Converts the action to its string form.
        /// </summary>
        /// <returns>The action in string form.</returns>
        public override void ToCode()
        {
            ToCodeTargetInvokeMethod("Select");
        }
    }
}
