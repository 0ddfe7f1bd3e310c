/*
 * Lets the recorder find candlestick series elements inside the chart panel and offers color, type
 * and dimension checks for them, while recording no actions. Locators matches the candlestick tag
 * through one expression that is built on its first read and then cached. ParentLocators names
 * ChartPanelTranslator, and TranslateCommand declines every command.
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
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    public class ChartSeriesCandleStickTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Stays null until Locators first runs, then holds the single cached expression.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f =
                        new XamlFindExpression("XamlTagBase=candlestick");
                    this.findExpressions = new XamlFindExpression[] {f};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            // The series type comes from the imported Charting.Series namespace.
            get { return typeof(ChartSeriesCandleStick); }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(ChartPanelTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // Three verification types are returned; like the bubble series, there is no label
            // text check.
            return new Type[]
                       {
                           typeof (CandleStickSeriesColorVerification), typeof (CandleStickSeriesTypeVerification),
                           typeof (CandleStickSeriesDimensionsVerification)
                       };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The required out parameter is assigned to null before false reports that no
            // descriptor was produced.
            recordedDescriptor = null;

            return false;
        }

     
    }
}
