using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// Verifies the type of RadButton.
    /// </summary>
    public class ButtonTypeNewQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Captured in Initialize; GetTask passes this value, so the check expects the type seen at
        /// that moment.
        /// </summary>
        private RadButtonControlType type;

        /// <summary>
        /// Gets the Display message.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadButtonType is: '{0}'", type.ToString());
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

            this.type = buttonControl.ButtonType;
            // Always true, so every button type yields a task, unlike the text and URL checks that
            // reject empty values.
            return true;
        }

        /// <summary>
        /// Gets the automation descriptors that simulate the Quick Task.
        /// <para>Quick tasks generate 1 or many descriptors.</para>
        /// </summary>
        /// <returns>List of AutomationDescriptors.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new ButtonTypeNewVerificationDescriptor(this.ControlElement, type);
        }
    }
}
