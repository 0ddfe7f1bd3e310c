/*
 * Builds a quick check of a RadRating's item count. Initialize takes a snapshot of ItemCount from
 * the live control. DisplayMessage shows that number, and GetTask passes the same number to a new
 * ItemCountVerificationDescriptor as the expected count.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class ItemCountQuickTask : RadControlQuickTask
    {
        private int itemCount;

        protected override string DisplayMessage
        {
            get { return string.Format("RadRating has '{0}' items.", this.itemCount); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            
            RadRating rating = ControlElement.As<RadRating>();
            // Before this runs the field is 0, so the message would read "RadRating has '0'
            // items.".
            this.itemCount = rating.ItemCount;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new ItemCountVerificationDescriptor(ControlElement, this.itemCount);
        }
    }
}
