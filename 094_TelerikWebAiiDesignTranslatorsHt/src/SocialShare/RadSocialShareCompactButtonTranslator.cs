namespace Telerik.WebAii.Design.Translators.Html.SocialShare
{
    using System;

    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Translation;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;

    /// <summary>
    /// Provides a translator for the RadSocialShare compact button.
    /// </summary>  
    public class RadSocialShareCompactButtonTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        #region Fields

        private IFindExpression[] findExpressions;

        #endregion

        #region Overriden methods

        /// <summary>
        /// The possible element location expressions.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // Built on first access and cached, so every call returns the same array.
                if (this.findExpressions == null)
                {
                    HtmlFindExpression expression1 = new HtmlFindExpression("TagName=a");
                    // This constraint matches a span whose class contains "sshIcon
                    // sshCompactButton".
                    HtmlFindExpression constraint1 = new HtmlFindExpression("class=~sshIcon sshCompactButton", "TagName=span");
                    // The span must sit at hierarchy level 1 relative to the anchor.
                    HierarchyConstraint constraint = new HierarchyConstraint(constraint1, 1);
                    expression1.AddHierarchyConstraint(constraint);
                    this.findExpressions = new HtmlFindExpression[] { expression1 };
                }

                return this.findExpressions;
            }
        }

        /// <summary>
        /// The parent translator types.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // This translator applies only beneath a RadSocialShareTranslator match.
                return new Type[] { typeof(RadSocialShareTranslator) };
            }
        }

        /// <summary>
        /// The target SocialShareCompactButton control type.
        /// </summary>
        public override Type ControlType
        {
            get { return typeof(SocialShareCompactButton); }
        }

        /// <summary>
        /// Generates a RadSocialShareCompactButtonTranslator element press action.
        /// </summary>
        /// <param name="translatorLocatorElement">The RadSocialShareCompactButtonTranslator control.</param>
        /// <param name="command">The captured command.</param>
        /// <param name="recordedDescriptor">The generated RadSocialShareCompactButtonTranslator descriptor.</param>
        /// <returns>True if a descriptor was generated, False otherwise.</returns>
        public override bool TranslateCommand(
            Element translatorLocatorElement,
            HtmlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // recordedDescriptor stays null on every path that returns false.
            recordedDescriptor = null;
            SocialShareButton buttonName = SocialShareButton.Twitter;
            Element element = (Element)command.Element;
            string propertyCssClass = element.CssClassAttributeValue;

            // Check for left clicks
            if (command.BrowserCommandType == BrowserCommandType.Click)
            {
                // Strips the "sshIcon ssh" prefix to get the enum name. For example, "sshIcon
                // sshTwitter" becomes "Twitter". A null class value throws here.
                string nameExtracted = propertyCssClass.Replace("sshIcon ssh", string.Empty);
                // Enum.Parse is case-sensitive and throws ArgumentException when the remaining
                // text is not exactly one SocialShareButton name, such as when extra classes are
                // present.
                buttonName = (SocialShareButton)Enum.Parse(typeof(SocialShareButton), nameExtracted);
                recordedDescriptor = new SocialShareClickAction(translatorLocatorElement, buttonName);
                return true;
            }
            // no verifications or translations
            return false;
        }

        /// <summary>
        /// Gets a list of supported verification descriptors.
        /// </summary>
        public Type[] GetVerifications()
        {
            // These are the verifications offered for a compact button.
            return new Type[] {  typeof(SocialShareCompactButtonVisibleVerificationDescriptor),
                                 typeof(SocialShareCompactButtonTextVerificationDescriptor), };
        }

        /// <summary>
        /// An array of action descriptors which are supported by this translator.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            // SocialShareClickAction is the only action this translator produces.
            get { return new Type[] { typeof(SocialShareClickAction) }; }
        }

        #endregion

    }
}
