/*
 * Reads a RadButton's button type during Initialize, shows it in the display message, and builds a
 * verification descriptor that checks against that captured value.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    public class ButtonTypeQuickTask : Common.RadControlQuickTask
    {
        /// <summary>
        /// Set only by Initialize; before that it holds the enum's default (zero) value.
        /// </summary>
        private Telerik.WebAii.Controls.Html.RadButtonControlType currentButtonType;

        protected override string DisplayMessage
        {
            get { return String.Format("RadButton type is '{0}'", currentButtonType.ToString()); }
        }
        
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            // Get the actual C# object on which all of the automation is based
            Telerik.WebAii.Controls.Html.RadButton radButton = ControlElement.As<Telerik.WebAii.Controls.Html.RadButton>();

            // Store it's current value
            this.currentButtonType = radButton.ButtonType;

            // Always reports success; the read value is not checked.
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Uses the type stored at Initialize time, not the button's state when GetTask is
            // called.
            return new ButtonTypeNewVerificationDescriptor(this.ControlElement, this.currentButtonType);
        }
    }
}
