/*
 * Offers a quick is/is-not check of whether a tree list view item is an alternate row. Initialize
 * records IsAlternate and the item's index. GetTask builds an item verification whose description
 * starts with that index in quotes.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ItemIsAlternateQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Index of the item when Initialize ran. It stays 0 until then, so a fresh instance
        /// describes its item as '0'.
        /// </summary>
        private int itemIndex;

        protected override string DescriptionStart
        {
            get
            {
                // An item at index 4 gives '4'.
                return string.Format("'{0}'", this.itemIndex);
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "alternate";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsAlternate", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadTreeListViewItem>();
            var value = radItem.IsAlternate;
            this.itemIndex = radItem.ItemIndex;
            this.Initialize("radtreelistviewitem", xamlElement, value);

            return true;
        }
    }
}
