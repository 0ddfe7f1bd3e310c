/*
 * Locates the RadSocialShare container itself: a div whose class contains RadSocialShare.
 * Per-button translators name this translator as their parent locator. It records no actions of
 * its own and offers verifications for visibility, the main-buttons count, the URL to share and
 * the title to share.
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
    public class RadSocialShareTranslator : RadControlLocator, IVerificationProvider, IActionTranslator
    {
        /// <summary>
        /// Holds a single expression, built on the first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;
        
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // No hierarchy constraint is used here. Because class=~ is a partial match, a
                    // div with additional classes still counts.
                    HtmlFindExpression childExpression = new HtmlFindExpression("class=~RadSocialShare", "TagName=div");
                    findExpressions = new HtmlFindExpression[] { childExpression };
                }

                return findExpressions;
            }
        }
     
        public override Type ControlType
        {
            get
            {
                return typeof(RadSocialShare);
            }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {

            // Every captured command is declined here: the descriptor stays null and the method
            // returns false.
            recordedDescriptor = null;
            return false;
        }

        #region translator group verifications

        /// <summary>
        /// The URL and title descriptors in this list read UrlToShare and TitleToShare from the
        /// RadSocialShare control.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] {
                                typeof(SocialShareVisibleVerificationDescriptor), 
                                typeof(SocialShareMainButtonsCountDescriptor),
                                typeof(SocialShareUrlToShareVerificationDescriptor),
                                typeof(SocialShareTitleToShareVerificationDescriptor)
                               };
        }

        #endregion

        #region translator group actions
        /// <summary>
        /// Lists SocialShareClickAction as the control's action type, although TranslateCommand
        /// above creates no action itself.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get { return new Type[] { typeof(SocialShareClickAction) }; }
        }
        #endregion

    }

}
