/*
 * Offers a quick check of the TreeListItems count of a tree list view. Initialize reads it from
 * the view itself, and GetTask wraps it in a tree list view integer verification.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class RootItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "root item count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Same path as SubItemCountQuickTask, but this one verifies it on the tree list view
            // rather than on an item.
            return new TreeListViewIntegerPropertyVerification(this.ControlElement, this.Value, "TreeListItems.Count", PropertyDescription);
        }
        
        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadTreeListView>();
            var value = radItem.TreeListItems.Count;
            this.Initialize("radtreelistview", xamlElement, value);

            return true;
        }
    }
}
