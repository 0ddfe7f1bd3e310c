/*
 * Captures the RadSocialShare control's visibility at initialization and turns it into a
 * visibility verification descriptor, with DisplayMessage giving 'control is visible.' or 'control
 * is not visible.' from the same flag. Initialize must run before GetTask or DisplayMessage.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class SocialShareVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Defaults to false until Initialize sets it.
        /// </summary>
        bool isVisible;

        #region Properties
       
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("control {0} visible.", isVisible ? "is" : "is not");
            }
        }
        #endregion

        #region Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSocialShare control = ControlElement.As<RadSocialShare>();
           
            // Reads the Visible property of the whole control, whereas the per-button tasks call
            // IsVisible() on each button.
            this.isVisible = control.Visible;
          
            // Reports success for both states; the captured visibility decides the expectation.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SocialShareVisibleVerificationDescriptor(ControlElement, this.isVisible);
        }
        #endregion
    }
}
