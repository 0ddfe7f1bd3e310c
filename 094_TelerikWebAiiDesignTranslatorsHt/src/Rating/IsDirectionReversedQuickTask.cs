/*
 * Builds a quick check of whether a RadRating's direction is reversed. Initialize takes a snapshot
 * of IsDirectionReversed from the live control. DisplayMessage and GetTask both read that
 * snapshot, so the text shown matches the IsDirectionReversedVerificationDescriptor that GetTask
 * creates.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using ArtOfTest.WebAii.ObjectModel;

    public class IsDirectionReversedQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isDirectionReversed;

        protected override string DisplayMessage
        {
            get { return string.Format("direction {0} reversed.", this.isDirectionReversed ? "is" : "is not"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new IsDirectionReversedVerificationDescriptor(ControlElement, this.isDirectionReversed);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            
            RadRating rating = this.ControlElement.As<RadRating>();
            // Until this runs the field stays false, so DisplayMessage would read "direction is
            // not reversed." whatever the control's state is.
            this.isDirectionReversed = rating.IsDirectionReversed;

            return true; 
        }
    }
}
