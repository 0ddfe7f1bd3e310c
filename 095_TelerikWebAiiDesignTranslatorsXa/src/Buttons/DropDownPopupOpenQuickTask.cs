/*
 * Offers a quick task that checks whether a RadDropDownButton's popup is or is not open.
 * Initialize reads the element's current IsPopupOpen state and passes it, with the
 * "raddropdownbutton" tag, to the base Initialize. GetTask then builds a
 * DropDownIsOrIsNotVerification from the stored element and value, so Initialize must run before
 * GetTask.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Buttons
{
    public class DropDownPopupOpenQuickTask : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlIsOrIsNotQuickTask
    {
        protected override string DescriptionStart
        {
            get 
            {
                return "popup";
            }
        }

        protected override string PropertyDescription
        {
            get
            {
                return "open";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsPopupOpen" is the name the verification uses to read the live value, while
            // DescriptionStart and PropertyDescription supply the step's wording, "popup" and
            // "open".
            return new DropDownIsOrIsNotVerification(ControlElement, Value, "IsPopupOpen", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The cast throws InvalidCastException if the target is not a FrameworkElement.
            FrameworkElement fe = (FrameworkElement)currentElement;
            bool value = fe.CastAs<IRadDropDownButton>().IsPopupOpen;
            Initialize("raddropdownbutton", fe, value);
            return true;
        }
    }
}
