/*
 * Builds a quick check of whether a RadRating is read-only. Initialize takes a snapshot of
 * ReadOnly from the live control. DisplayMessage and GetTask both use that snapshot, so the
 * message matches the ReadOnlyVerificationDescriptor that is created.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rating
{
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class ReadOnlyQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool readOnly;

        protected override string DisplayMessage
        {
            get { return string.Format("{0} ReadOnly.", this.readOnly ? "is" : "is not"); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ReadOnlyVerificationDescriptor(ControlElement, readOnly);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            
            RadRating rating = this.ControlElement.As<RadRating>();
            // Until Initialize runs the field is false, so the message would read "is not
            // ReadOnly." regardless of the control.
            this.readOnly = rating.ReadOnly;

            return true; 
        }
    }
}
