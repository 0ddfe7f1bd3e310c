/*
 * Recognises RadHtmlPlaceholder controls so the designer can attach verifications to them, without
 * recording any actions. Locators matches the XamlTagBase "radhtmlplaceholder" and caches the
 * array after the first read. GetVerifications offers only
 * HtmlPlaceholderStringPropertyVerification.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.HtmlPlaceholder
{
    public class HtmlPlaceholderTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Locator cache, null until Locators is first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if(findExpressions == null)
                {
                    XamlFindExpression translatorLocator = new XamlFindExpression("XamlTagBase=radhtmlplaceholder");

                    findExpressions = new XamlFindExpression[] { translatorLocator };
                }
                return findExpressions;
            }
        }

        //Needed when creating an action
        public override Type ControlType
        {
            // Uses the concrete RadHtmlPlaceholder type, whereas the expander and progress bar
            // translators return interfaces.
            get { return typeof(RadHtmlPlaceholder); }
        }
        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(HtmlPlaceholderStringPropertyVerification)};
        }
		#endregion

        #region Commands Support
        /// <summary>
        /// Every captured command is declined: the descriptor stays null and false is returned, so
        /// clicks on the control record nothing through this translator.
        /// </summary>
        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }
		#endregion
    }
}
