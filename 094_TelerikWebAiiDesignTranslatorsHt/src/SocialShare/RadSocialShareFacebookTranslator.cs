/*
 * Lets the recorder recognize the Facebook button of a RadSocialShare and turn clicks on it into
 * SocialShareClickAction steps. Locators matches an anchor tied to a span whose class contains
 * "sshIcon sshShareOnFacebook", and ParentLocators places that anchor under
 * RadSocialShareTranslator. TranslateCommand derives the button enum value from the clicked
 * element's CSS class. GetVerifications and ControlActionTypes list the step types the designer
 * may offer for this button.
 */
using System;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Windows.Forms;
using System.Drawing.Design;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;



namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    public class RadSocialShareFacebookTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        /// <summary>
        /// Built on the first read of Locators; later reads return the same array.
        /// </summary>
        private IFindExpression[] findExpressions;
        
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // The anchor is the element that gets located; the span only qualifies it.
                    HtmlFindExpression parentExpression = new HtmlFindExpression("TagName=a");

                    // add a hierarchy constraint so we only get elements for this radControl
                    HtmlFindExpression childExpression = new HtmlFindExpression("class=~sshIcon sshShareOnFacebook", "TagName=span");
                    // The anchor matches only when this constraint finds a span matching
                    // childExpression, with {1} as the hierarchy position argument. Because
                    // class=~ is a partial match, extra classes on the span still match.
                    HierarchyConstraint hc = new HierarchyConstraint(childExpression, new [] { 1 });
                    parentExpression.AddHierarchyConstraint(hc);

                    findExpressions = new HtmlFindExpression[] { parentExpression};
                }

                return findExpressions;
            }
        }

        /// <summary>
        /// Names RadSocialShareTranslator as the parent locator, relating this button to the
        /// located RadSocialShare container.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[] { typeof(RadSocialShareTranslator) };
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(SocialShareFacebook);
            }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {

            recordedDescriptor = null;

            SocialShareButton button = new SocialShareButton();
            // The class comes from the element the command captured, not from
            // translatorLocatorElement, so the parse below depends on what was actually clicked.
            ArtOfTest.WebAii.ObjectModel.Element element = (ArtOfTest.WebAii.ObjectModel.Element)command.Element;
            string cssclass = element.CssClassAttributeValue;

            // Only clicks are recorded; any other captured command returns false with a null
            // descriptor.
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Example: "sshIcon sshShareOnFacebook" becomes "ShareOnFacebook". If the
                // remainder is not a SocialShareButton member name, Enum.Parse throws
                // ArgumentException and no descriptor is returned.
                string formattedButtonName = cssclass.Replace("sshIcon ssh", string.Empty);
                button = (SocialShareButton)Enum.Parse(typeof(SocialShareButton), formattedButtonName);
                // The recorded step targets the located anchor and carries the parsed button
                // value.
                recordedDescriptor = new SocialShareClickAction(translatorLocatorElement, button);
                return true;
            }
            return false;
        }

        #region translator group verifications

        /// <summary>
        /// Offers a visibility check and a text check for this button.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { typeof(SocialShareFaceBookVisibleVerificationDescriptor), typeof(SocialShareFacebookTextVerificationDescriptor)};
        }

        #endregion

        #region translator group actions
        /// <summary>
        /// Click is the only action type listed for this button.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get { return new Type[] { typeof(SocialShareClickAction) }; }
        }
        #endregion

    }

}
