/*
 * Locates RadHtmlChart elements, which are div elements with class k-chart, and maps them to the
 * RadHtmlChart control type. It declines every captured command, so no actions are recorded. It
 * does list the descriptor types from which chart verification steps can be built. The locator
 * array is built once on first access and then reused.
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
    public class RadHtmlChartTranslator : Telerik.WebAii.Design.Translators.Html.Common.RadControlLocator, IVerificationProvider, IActionTranslator
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Built lazily on the first access; later calls return the same array instance.
                if (findExpressions == null)
                {
                    // The expression combines two conditions: the class k-chart and the tag name
                    // div.
                    HtmlFindExpression chart = new
                        HtmlFindExpression(new string[] { "class=k-chart", "TagName=div" });
                    findExpressions = new HtmlFindExpression[] { chart };
                }
                return findExpressions;

            }
        }

        public override Type ControlType
        {
            get { return typeof(RadHtmlChart); }
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.ObjectModel.Element translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.HtmlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Every captured command is declined: the out descriptor is null and the result is
            // false.
            recordedDescriptor = null;
            return false;
        }

        public Type[] GetVerifications()
        {
            // Nine descriptor types are returned, and a new chart verification is returned by this
            // provider only once its type is listed here.
            return new Type[] 
             { 
                typeof(HtmlChartVisibleVerificationDescriptor),                 
                typeof(HtmlChartAnimationVerificationDescriptor),
                typeof(HtmlChartHeightDescriptor),
                typeof(HtmlChartWidthDescriptor),
                typeof(HtmlChartTitleVerificationDescriptor),      
                typeof(HtmlChartXAxisTitleVerificationDescriptor),         
                typeof(HtmlChartYAxisTitleVerificationDescriptor),
                typeof(HtmlChartSeriesNumberDescriptor),
                typeof(HtmlChartTypeIsOrIsNotVerificationDescriptor)
            };
        }

        public override Type[] ControlActionTypes
        {
            // An empty array: the chart exposes no control actions.
            get { return new Type[] { }; }
        }
    }
}
