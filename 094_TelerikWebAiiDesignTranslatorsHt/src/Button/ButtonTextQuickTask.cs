using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// Verifies the text of RadButton control.
    /// </summary>
    public class ButtonTextQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Captured once in Initialize; GetTask and DisplayMessage reuse it without reading the
        /// button again.
        /// </summary>
        private string buttonText;

        /// <summary>
        /// Gets the Display message.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Shows the captured text in quotes, e.g. a button reading Save gives: RadButton
                // Text is 'Save'.
                return string.Format("RadButton Text is '{0}'.", this.buttonText);
            }
        }

        /// <summary>
        /// Initializes the Quick Task.
        /// </summary>
        /// <param name="currentElement">The current Element.</param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadButton buttonControl = this.ControlElement.As<RadButton>();
            this.buttonText = buttonControl.ButtonText;

            // Null and empty text both give false, so a true result always means a non-empty text
            // is held for the check.
            if (string.IsNullOrEmpty(this.buttonText))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the automation descriptors that simulate the Quick Task.
        /// <para>Quick tasks generate 1 or many descriptors.</para>
        /// </summary>
        /// <returns>List of AutomationDescriptors.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new TextVerificationDescriptor(this.ControlElement, this.buttonText);
        }
    }
}
