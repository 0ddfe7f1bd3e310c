/*
 * Records whether the SocialShareLinkedIn button is visible when the quick task is initialized and
 * builds a visibility verification descriptor expecting that same state. DisplayMessage and
 * GetTask both read the recorded flag, so Initialize must come first.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class SocialShareLinkedInVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {

        /// <summary>
        /// Defaults to false, so before Initialize the message reads 'LinkedIn button is not
        /// visible.'
        /// </summary>
        bool isVisible;

        #region Properties
       
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("LinkedIn button {0} visible.", isVisible ? "is" : "is not");
            }
        }
        #endregion

        #region Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            SocialShareLinkedIn control = ControlElement.As<SocialShareLinkedIn>();

            this.isVisible = control.IsVisible();

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SocialShareLinkedInVisibleVerificationDescriptor(ControlElement, this.isVisible);
        }
        #endregion
    }
}
