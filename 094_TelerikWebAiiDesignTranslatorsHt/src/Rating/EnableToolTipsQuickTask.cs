/*
 * Offers a one-click check of a RadRating's tooltip setting. Initialize reads EnableToolTips from
 * the live control once, and both DisplayMessage and GetTask use that snapshot, so the shown text
 * always matches the EnableToolTipsVerificationDescriptor that is created. Initialize has to run
 * before the other two, or they see the default false.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using ArtOfTest.WebAii.ObjectModel;

    public class EnableToolTipsQuickTask : RadControlIsOrIsNotQuickTask 
    {
        private bool enableToolTips;

        protected override string DisplayMessage
        {
            get { return string.Format("tooltip {0} enabled.", this.enableToolTips ? "is" : "is not"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new EnableToolTipsVerificationDescriptor(ControlElement, this.enableToolTips);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadRating rating = this.ControlElement.As<RadRating>();
            // This is a snapshot, so later changes on the page are not picked up by this task.
            this.enableToolTips = rating.EnableToolTips;

            return true;
        }
    }
}
