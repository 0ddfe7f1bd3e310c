/*
 * Reads UrlToShare from the RadSocialShare control when the quick task is initialized and passes
 * it to a verification descriptor as the expected URL. Initialize has to precede GetTask and
 * DisplayMessage, which both read the captured field.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    public class SocialShareUrlToShareQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Null until Initialize assigns it.
        /// </summary>
        string socialShareUrlToShare;

        #region Properties
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty both show 'there is no Url to share.'; a URL u yields " Url to
                // share is 'u'." with a leading space.
                if (!string.IsNullOrEmpty(this.socialShareUrlToShare))
                {
                    return string.Format(" Url to share is '{0}'.", this.socialShareUrlToShare);
                }
                else
                {
                    return "there is no Url to share.";
                }
            }
        }
        #endregion

        #region Methods

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadSocialShare control = ControlElement.As<RadSocialShare>();

            this.socialShareUrlToShare = control.UrlToShare;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new SocialShareUrlToShareVerificationDescriptor(ControlElement, this.socialShareUrlToShare);
        }

        #endregion
    }
}
