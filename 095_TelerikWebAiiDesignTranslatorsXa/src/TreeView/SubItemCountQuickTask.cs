/*
 * Quick task that records how many child nodes an expanded tree view item shows. Initialize
 * refuses collapsed items, then keeps the item's text for the description and stores
 * NodeElements.Count under the "radtreeviewitem" tag. GetTask builds a
 * TreeViewItemIntegerPropertyVerification over the same count path, labelled with the item's text.
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;  using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    public class SubItemCountQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Set only by a successful Initialize and used only in the description. It stays null
        /// until then, which formats as an empty name.
        /// </summary>
        private string itemText;

        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                // For example, an item with the text Root gives "'Root' sub item count".
                return string.Format("'{0}' sub item count", itemText);
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            return new TreeViewItemIntegerPropertyVerification(this.ControlElement, Value, "NodeElements.Count", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadTreeViewItem item = element.CastAs<IRadTreeViewItem>();

            // A collapsed item makes the task unavailable. Nothing is stored in this case, so
            // itemText and Value keep whatever a previous run left.
            if (!item.IsExpanded)
            {
                return false;
            }

            itemText = item.ItemText;
            // For example, an expanded item with three child nodes stores 3, and the verification
            // later expects NodeElements.Count to equal 3.
            int value = item.NodeElements.Count;

            this.Initialize("radtreeviewitem", element, value);
            return true;
        }

        #endregion
    }
}
