/*
 * Offers a quick check of the TreeListItems count of a single tree list view item. Initialize
 * reads it from the live item as the value, and GetTask wraps it in an item integer verification
 * on the same path.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class SubItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "sub item count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemIntegerPropertyVerification(this.ControlElement, this.Value, "TreeListItems.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // This casts to the item type rather than the view, which is what separates this count
            // from the one RootItemCountQuickTask takes.
            var radItem = xamlElement.CastAs<RadTreeListViewItem>();
            var value = radItem.TreeListItems.Count;
            this.Initialize("radtreelistviewitem", xamlElement, value);

            return true;
        }
    }
}
