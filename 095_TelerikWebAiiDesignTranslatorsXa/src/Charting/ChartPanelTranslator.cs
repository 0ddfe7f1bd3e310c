/*
 * Lets the recorder find the chart panel inside a chart area without offering checks or recording
 * actions. Locators matches the chartpanel tag through one cached expression, and ParentLocators
 * names ChartAreaTranslator. The area, bar, bubble and candlestick series translators all name
 * this one as their parent.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using ArtOfTest.Common.Design.Extensibility;

    public class ChartPanelTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Built once by Locators and reused on later reads.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f =
                        new XamlFindExpression("XamlTagBase=chartpanel");
                    this.findExpressions = new XamlFindExpression[] {f};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Xaml.ChartPanel); }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(ChartAreaTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // Returns an empty array rather than null, so the panel has no verifications of its
            // own.
            return new Type[0];
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Every command is declined: the descriptor is null and the result is false.
            recordedDescriptor = null;

            return false;
        }

       
    }
}
