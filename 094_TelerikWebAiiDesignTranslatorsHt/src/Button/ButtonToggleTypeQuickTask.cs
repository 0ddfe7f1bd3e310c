/*
 * Reads a RadButton's toggle type during Initialize, shows it in the display message, and builds a
 * verification descriptor that checks against that captured value.
 */
using System;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    public class ButtonToggleTypeQuickTask : Common.RadControlQuickTask
    {
        /// <summary>
        /// Set only by Initialize; before that it holds the enum's default (zero) value, which
        /// DisplayMessage and GetTask would then use.
        /// </summary>
        private Telerik.WebAii.Controls.Html.RadButtonControlToggleType currentButtonToggleType;

        protected override string DisplayMessage
        {
            get { return String.Format("RadButton toggle type is '{0}'", currentButtonToggleType.ToString()); }
        }
        
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Runs before ControlElement is read below.
            base.Initialize(currentElement);

            // Get the actual C# object on which all of the automation is based
            Telerik.WebAii.Controls.Html.RadButton radButton = ControlElement.As<Telerik.WebAii.Controls.Html.RadButton>();

            // Store it's current value
            this.currentButtonToggleType = radButton.ButtonToggleType;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // Passes the value read in Initialize rather than a fresh one, so the check expects
            // the state seen at that moment.
            return new ButtonToggleTypeNewVerificationDescriptor(this.ControlElement, this.currentButtonToggleType);
        }
    }
}
