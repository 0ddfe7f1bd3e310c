/*
 * Quick task that offers the "closes / doesn't close on escape" check for a drop-down button.
 * Initialize reads the live CloseOnEscape flag and stores it with the element, and GetTask turns
 * the stored element and value into a DropDownClosesOnEscapeVerification.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class DropDownClosesOnEscapeQuickTask : RadControlIsOrIsNotQuickTask
    {
        protected override string Description
        {
            get
            {
                // A positive value reads "closes on escape." and any other reads "doesn't close on
                // escape.", the same wording the verification uses.
                string description = IsPositiveValue ? "closes" : "doesn't close";
                return string.Format("{0} on escape.", description);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownClosesOnEscapeVerification(ControlElement, Value);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The element is cast to a drop-down button without a check, and the method returns
            // true once the flag is read.
            var element = (FrameworkElement)currentElement;
            var closesOnEscape = element.CastAs<IRadDropDownButton>().CloseOnEscape;
            this.Initialize("raddropdownbutton", element, closesOnEscape);
            return true;
        }
    }
}
