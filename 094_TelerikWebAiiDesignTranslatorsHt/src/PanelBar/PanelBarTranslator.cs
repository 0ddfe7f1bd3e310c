/*
 * Locates the RadPanelBar container element and serves as the parent locator for
 * PanelBarItemTranslator. It records no actions itself and offers only the whole-bar item count
 * verification.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

using System;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    public class PanelBarTranslator 
        : RadControlLocator, IActionTranslator, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Built once and cached; a panel bar is a div whose class matches the given expression.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    HtmlFindExpression findExpression = new HtmlFindExpression(
                        "class=~RadPanelBar RadPanelBar",
                        "tagname=div");

                    findExpressions = new HtmlFindExpression[] {
                        findExpression
                    };
                }
                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get
            {
                return typeof(RadPanelBar);
            }
        }

        /// <summary>
        /// Always returns false with no descriptor, so a click is recorded as a step only when
        /// PanelBarItemTranslator handles it.
        /// </summary>
        public override bool TranslateCommand(Element translatorLocatorElement, HtmlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;
            return false;
        }


        #region IVerificationProvider Members

        /// <summary>
        /// Only the all-items or root-items count check applies to the bar itself.
        /// </summary>
        public Type[] GetVerifications()
        {
            return new Type[] { 
                typeof(PanelBarItemCountVerificationDescriptor) };
        }

        #endregion
    }
}
