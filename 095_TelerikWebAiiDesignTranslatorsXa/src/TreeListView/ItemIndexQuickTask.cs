/*
 * Offers a quick check of a tree list view item's ItemIndex. Initialize captures the index the
 * item has now as the value, and GetTask builds an item integer verification on the ItemIndex
 * property from it.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "item index";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemIntegerPropertyVerification(this.ControlElement, this.Value, "ItemIndex", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Throws InvalidCastException if the target is not a Silverlight framework element;
            // otherwise returns true.
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadTreeListViewItem>();
            var value = radItem.ItemIndex;
            this.Initialize("radtreelistviewitem", xamlElement, value);

            return true;
        }
    }
}
