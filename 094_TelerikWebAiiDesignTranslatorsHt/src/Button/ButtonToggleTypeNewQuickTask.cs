using System;
using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// Verifies the toggle type of RadButton.
    /// </summary>
    public class ButtonToggleTypeNewQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Captured in Initialize; GetTask passes this value, so the check expects the toggle type
        /// seen at that moment.
        /// </summary>
        private RadButtonControlToggleType toggleType;

        /// <summary>
        /// Gets the Display message.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadButtonToggle Type is: '{0}'", toggleType.ToString());
            }
        }

        /// <summary>
        /// Initializes the Quick Task.
        /// </summary>
        /// <param name="currentElement">The current Element.</param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {            
            // Passes "RadButton" to the base along with the element; the base result is not
            // checked here.
            base.Initialize(currentElement, "RadButton");
            RadButton buttonControl = this.ControlElement.As<RadButton>();

            // None is captured too and still returns true, so even a non-toggling button offers
            // this check, unlike the selected index task.
            this.toggleType = buttonControl.ButtonToggleType;
            return true;
        }

        /// <summary>
        /// Gets the automation descriptors that simulate the Quick Task.
        /// <para>Quick tasks generate 1 or many descriptors.</para>
        /// </summary>
        /// <returns>List of AutomationDescriptors.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new ButtonToggleTypeNewVerificationDescriptor(this.ControlElement, toggleType);
        }
    }
}
