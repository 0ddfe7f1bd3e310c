/*
 * Offers a quick is/is-not check of whether a tree list view item is selected. Initialize reads
 * IsSelected and the item's index from the live item, and GetTask builds an item verification
 * labelled with that index.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class ItemIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Set only by Initialize; the default 0 would make GetTask on an uninitialized instance
        /// label its item '0'.
        /// </summary>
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
                return "selected";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemIsOrIsNotVerification(this.ControlElement, this.Value, "IsSelected", DescriptionStart, PropertyDescription);
        }
        
        public override bool Initialize(ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a framework element.
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radItem = xamlElement.CastAs<RadTreeListViewItem>();
            var value = radItem.IsSelected;
            this.index = radItem.ItemIndex;
            this.Initialize("radtreelistviewitem", xamlElement, value);

            return true;
        }
    }
}
