/*
 * Records and replays ungrouping a grid view by closing one item in its group panel. The
 * constructor stores the item's index, which is exposed for serialization and display, and Execute
 * closes the targeted item on replay. ToCode emits a call to the same Close method.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml.GridView.GroupPanel;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
    public class UngroupButtonClick : RadControlActionDescriptor
    {
        /// <summary>
        /// Backing field for RowIndex; set only by the second constructor or the property setter.
        /// </summary>
        private int index;

        public UngroupButtonClick()
        { }

        /// <summary>
        /// Passes the tag string and IGridViewGroupPanelItem type to the base with the target
        /// element, then keeps the index.
        /// </summary>
        public UngroupButtonClick(FrameworkElement target, int index)
            : base("gridviewgrouppanelitem", typeof(IGridViewGroupPanelItem), target)
        {
            this.index = index;
        }

        /// <summary>
        /// Serialized under the name GroupPanelItemIndex; ReadOnly(true) stops edits in the
        /// property grid, but code can still set it.
        /// </summary>
        [DataMember(Name = "GroupPanelItemIndex")]
        [Description("The index of the group panel item to close.")]
        [ReadOnly(true)]
        [Category("Execution")]
        public int RowIndex
        {
            get { return index; }
            set { index = value; }
        }

        protected override string Description
        {
            // Example: an index of 2 gives "ungroup by '2'."
            get { return string.Format("ungroup by '{0}'.", RowIndex); }
        }

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            // Acts on the stored target element, not on the index; the index is only used for
            // display and serialization.
            ControlElement.CastAs<IGridViewGroupPanelItem>().Close();
        }

        public override void ToCode()
        {
            ToCodeTargetInvokeMethod("Close");
        }
    }
}
