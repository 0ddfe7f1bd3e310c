using System.Collections.Generic;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// Verifies the Url of RadButton control.
    /// </summary>
    public class ButtonUrlQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Set only in Initialize; GetTask and DisplayMessage use this captured value, not a fresh
        /// read.
        /// </summary>
        private string buttonUrl;

        /// <summary>
        /// Gets the Display message.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadButton NavigateUrl is '{0}'.", this.buttonUrl);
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
            this.buttonUrl = buttonControl.NavigateUrl;

            // Null and empty NavigateUrl both give false, so a true result always means a URL is
            // held for the check.
            if (string.IsNullOrEmpty(this.buttonUrl))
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
            // The URL is compared as captured at Initialize; a later change on the page is not
            // picked up here.
            return new UrlVerificationDescriptor(this.buttonUrl);
        }
    }
}
