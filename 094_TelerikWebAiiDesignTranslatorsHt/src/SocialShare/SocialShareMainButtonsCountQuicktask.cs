/*
 * Reads MainButtonsCount from the RadSocialShare control at initialization and builds a count
 * verification descriptor expecting that number. DisplayMessage shows the same value, e.g. a count
 * of 4 gives "RadSocialShare  Main Buttons count is '4'." with the doubled space kept.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class SocialShareMainButtonsCountQuicktask : RadControlQuickTask
    {
        /// <summary>
        /// Stays 0 until Initialize runs, so a descriptor built earlier would expect zero buttons.
        /// </summary>
        int mainButtonsCount;
        #region Properties
       
        protected override string DisplayMessage
        {
            get { return string.Format("RadSocialShare  Main Buttons count is '{0}'.", mainButtonsCount); }
        }

        #endregion

        #region Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSocialShare control = ControlElement.As<RadSocialShare>();

            // Captured once as a plain int; later changes to the page do not alter the expected
            // count.
            this.mainButtonsCount = control.MainButtonsCount;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SocialShareMainButtonsCountDescriptor(ControlElement, this.mainButtonsCount);
        }

        #endregion
    }
}
