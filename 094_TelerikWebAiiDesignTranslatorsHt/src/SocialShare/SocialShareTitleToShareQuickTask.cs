/*
 * Reads a RadSocialShare control's TitleToShare when the quick task is initialized and shows it in
 * DisplayMessage. It then turns that title into a SocialShareTitleToShareVerificationDescriptor,
 * with the title as the expected value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{ 
    public class SocialShareTitleToShareQuickTask : RadControlQuickTask
    {
        private string socialShareTitleToShare;

        protected override string DisplayMessage
        {
            get
            {
                // A null or empty title gives "there is no Title to share."; a title of "News"
                // gives " Title to share is 'News'.", including the leading space.
                if (!string.IsNullOrEmpty(socialShareTitleToShare))
                    return string.Format(" Title to share is '{0}'.", socialShareTitleToShare);
                return "there is no Title to share.";
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // This call runs before ControlElement is read on the next line. Initialize returns
            // true without checking what the base returns.
            base.Initialize(currentElement);
            RadSocialShare socialShare = ControlElement.As<RadSocialShare>();
            socialShareTitleToShare = socialShare.TitleToShare;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Uses the title captured in Initialize, so later changes to the control are not
            // picked up here.
            return new SocialShareTitleToShareVerificationDescriptor(ControlElement, socialShareTitleToShare);
        }
    }

}
