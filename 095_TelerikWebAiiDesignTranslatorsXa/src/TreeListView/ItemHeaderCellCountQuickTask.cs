/*
 * Offers a quick check of how many header cells a tree list view item has. Initialize reads
 * HeaderCells.Count from the live item as the value, and GetTask wraps it in an item integer
 * verification on that same path.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ItemHeaderCellCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "header cell count";
            }
        }
        
        public override AutomationDescriptor GetTask()
        {
            return new ItemIntegerPropertyVerification(this.ControlElement, this.Value, "HeaderCells.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // The element is viewed as a single item, not the whole tree list view, so the count
            // is this item's own header cells.
            var radItem = xamlElement.CastAs<RadTreeListViewItem>();
            var value = radItem.HeaderCells.Count;
            this.Initialize("radtreelistviewitem", xamlElement, value);

            return true;
        }
    }
}
