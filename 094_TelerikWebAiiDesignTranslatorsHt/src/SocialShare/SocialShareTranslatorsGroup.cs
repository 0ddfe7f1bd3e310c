/*
 * Bundles the SocialShare translators into one group for the recorder, together with its icon and
 * a table that maps server-side control type names to test-framework control types. LoadLocators
 * registers the container translator and fourteen button translators, fifteen in all.
 */
using System.Collections.Generic;
using System.Drawing;
using Telerik.WebAii.Design.Translators.Html.Properties;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    /// <summary>
    /// Control locators group implementation for the SocialShare control.
    /// </summary>
    public class SocialShareTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Created on the first read of TypeMappings and reused afterwards.
        /// </summary>
        private Dictionary<string, string> mappings;

        public override Image IdentifyIcon
        {
            get { return Resources.SocialShare; }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                if (mappings == null)
                {
                    // Only two entries exist: the container and the Facebook button.
                    // Dictionary.Add would throw on a repeated key; the null check means the
                    // entries are added only once.
                    mappings = new Dictionary<string, string>();
                    mappings.Add("Telerik.Web.UI.Translators.RadSocialShare.RadSocialShareHtmlControl", "Telerik.WebAii.Controls.Html.RadSocialShare");
                    mappings.Add("Telerik.Web.UI.Translators.RadSocialShare.RadSocialShareFacebookHtmlControl", "Telerik.WebAii.Controls.Html.SocialShareFacebook");
                }
                return mappings;
            }
        }

        public override void LoadLocators()
        {
            // The container translator is added before button translators, such as Facebook,
            // Twitter and Blogger, that name it in ParentLocators.
            this.Translators.Add(new RadSocialShareTranslator());
            this.Translators.Add(new RadSocialShareFacebookTranslator());
            this.Translators.Add(new RadSocialShareTweeterTranslator());
            this.Translators.Add(new RadSocialShareBloggerTranslator());
            this.Translators.Add(new RadSocialShareDeliciousTranslator());
            this.Translators.Add(new RadSocialShareDiggTranslator());
            this.Translators.Add(new RadSocialShareGoogleBookmarksTranslator());
            this.Translators.Add(new RadSocialShareLinkedInTranslator());
            this.Translators.Add(new RadSocialShareMySpaceTranslator());
            this.Translators.Add(new RadSocialShareRedditTranslator());
            this.Translators.Add(new RadSocialShareStumbleUponTranslator());
            this.Translators.Add(new RadSocialShareTumblrTranslator());
            this.Translators.Add(new RadSocialShareMailToTranslator());
            this.Translators.Add(new RadSocialShareSendEmailTranslator());
            this.Translators.Add(new RadSocialShareCompactButtonTranslator());
        }
    }
}
