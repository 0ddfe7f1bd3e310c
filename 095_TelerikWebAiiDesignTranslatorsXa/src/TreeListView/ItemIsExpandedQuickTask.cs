/*
 * Offers a quick is/is-not check of whether a tree list view item is expanded. Initialize captures
 * IsExpanded and the item's index, and GetTask turns them into an item verification.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ItemIsExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private int index;

        protected override string DescriptionStart
        {
            get
            {
                return string.Format("'{0}'", this.index);
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "expanded";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsExpanded", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadTreeListViewItem>();
            var value = radItem.IsExpanded;
            // The index only labels the verification through DescriptionStart. It is copied at
            // this moment, so for an item at index 2 the description starts with '2' even if the
            // item later moves.
            this.index = radItem.ItemIndex;
            this.Initialize("radtreelistviewitem", xamlElement, value);

            return true;
        }
    }
}
