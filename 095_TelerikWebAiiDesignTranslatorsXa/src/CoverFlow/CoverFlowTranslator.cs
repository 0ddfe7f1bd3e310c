/*
 * Identifies RadCoverFlow controls by tag during recording and lists the verifications offered for
 * the whole control: integer, double and reflection-state checks. It records no actions itself.
 * Clicks on items are handled by CoverFlowItemTranslator, which names this translator as its
 * parent locator.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Design.Translators.Xaml.CoverFlow;

namespace Telerik.WebAii.Design.Translators.Xaml.CoverFlow
{
    public class CoverFlowTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Private members

        /// <summary>
        /// Cached locator array, created on first use.
        /// </summary>
        private IFindExpression[] findExpressions;
        #endregion

        #region Public Properties

        public override IFindExpression[] Locators
        {
            get
            {
                // Built once; later calls return the same array.
                if (findExpressions == null)
                {
                    XamlFindExpression xmlFindExpression = new XamlFindExpression("XamlTagBase=radcoverflow");
                    findExpressions = new XamlFindExpression[] { xmlFindExpression };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadCoverFlow); }
        }
        #endregion

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Each type listed here is a verification the designer can attach to a matched cover
            // flow.
            return new System.Type[] { typeof(CoverFlowIntegerPropertyVerification), typeof(CoverFlowDoublePropertyVerification),
                typeof(CoverFlowReflectionEnabledVerification)};
        }
        #endregion

        #region Overriden Methods

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement,
            ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command,
            out ActionDescriptor recordedDescriptor)
        {
            // Declines every command, so no action is ever recorded against the cover flow element
            // itself.
            recordedDescriptor = null;
            return false;
        }
        #endregion
    }
}
