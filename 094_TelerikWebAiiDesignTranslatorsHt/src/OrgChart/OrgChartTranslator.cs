/*
 * Recognizes the org chart control as a whole: div elements matched by the RadOrgChart class
 * expression, wrapped as RadOrgChart. It records no actions itself, since TranslateCommand rejects
 * every command and ControlActionTypes is empty; node and item interaction is picked up by
 * OrgChartNodeTranslator and OrgChartGroupItemTranslator, which sit beneath it. The only
 * verification it offers compares the chart's Items.Count.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    public class OrgChartTranslator : RadControlLocator, IActionTranslator,
                                           IVerificationProvider
    {
        #region Members

        /// <summary>
        /// Cached locator array, created on first read of Locators and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        #endregion

        #region IControlLocator Implementation - Overriden

        #region ControlLocators Abstract Overrides

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // A single expression: the two-word class value shown, written with the ~
                    // operator, plus tag name div.
                    HtmlFindExpression f1 =
                        new HtmlFindExpression(
                            new string[]
                                {
                                    "class=~RadOrgChart RadOrgChart",
                                    "tagname=div"
                                }
                        );

                    findExpressions = new HtmlFindExpression[] { f1 };
                }

                return findExpressions;
            }
        }

        #endregion

        #region IControlLocator Abstract Overrides

        public override Type ControlType
        {
            get { return typeof(RadOrgChart); }
        }


        #endregion

        #region IDescriptorTranslator Abstract Overrides

        /// <summary>
        /// Always returns false with a null descriptor, so nothing captured on the chart element
        /// itself becomes a step.
        /// </summary>
        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            recordedDescriptor = null;

            return false;
        }

        #endregion

        #region IVerification Implementation

        /// <summary>
        /// Returns the verification types supported by this translator.
        /// </summary>
        /// <returns></returns>
        public Type[] GetVerifications()
        {
            return new Type[]
                       {
                            typeof (OrgChartItemCountVerificationDescriptor)
                       };
        }

        #endregion

        #endregion

        #region ControlActions

        #region ControlActionTypes Abstract Overrides

        /// <summary>
        /// Empty, in line with TranslateCommand never recording an action.
        /// </summary>
        public override Type[] ControlActionTypes
        {
            get
            {
                return
                    new Type[]
                        {
                        };
            }
        }

        #endregion

        #endregion

    }
}
