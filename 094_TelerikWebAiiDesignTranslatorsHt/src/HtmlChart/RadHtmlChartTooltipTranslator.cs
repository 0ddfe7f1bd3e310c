/*
 * Locates chart tooltips, which are div elements with class k-tooltip, and maps them to the
 * HtmlChartTooltip control type, with RadHtmlChartTranslator as parent locator. It declines every
 * captured command, so no actions are recorded, and it offers one verification, the tooltip text.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Properties;

namespace Telerik.WebAii.Design.Translators.Html.HtmlChart
{
    public class RadHtmlChartTooltipTranslator : Telerik.WebAii.Design.Translators.Html.Common.RadControlLocator, IVerificationProvider, IActionTranslator
    {
        /// <summary>
        /// Holds the locator array; it is built on the first read of Locators and reused
        /// afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (findExpressions == null)
                {
                    // The expression combines two conditions: the class k-tooltip and the tag name
                    // div.
                    HtmlFindExpression tooltip = new
                        HtmlFindExpression(new string[] { "class=k-tooltip", "TagName=div" });
                    findExpressions = new HtmlFindExpression[] { tooltip };
                }
                return findExpressions;
            }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // A new array is built on each call, naming RadHtmlChartTranslator as the parent
                // locator.
                return new Type[] { typeof(RadHtmlChartTranslator) };
            }
        }

        public override Type ControlType
        {
            get { return typeof(HtmlChartTooltip); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Every captured command is declined: the out descriptor is set to null and false is
            // returned.
            recordedDescriptor = null;
            return false;
        }

        public Type[] GetVerifications()
        {
            // Only the tooltip text verification is offered for this element.
            return new Type[] 
             { 
                typeof(HtmlChartTooltipTextVerificationDescriptor),
             
            };
        }

        public override Type[] ControlActionTypes
        {
            // An empty array: the tooltip exposes no control actions.
            get { return new Type[] { }; }
        }
    }
}
