/*
 * Lets the recorder find bubble series elements inside the chart panel and offers color, type and
 * radius checks for them, while recording no actions. Locators matches the bubble tag through one
 * expression that is built on its first read and then cached. ParentLocators names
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

    public class ChartSeriesBubbleTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// A lazily filled cache for Locators that is null until the first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f =
                        new XamlFindExpression("XamlTagBase=bubble");
                    this.findExpressions = new XamlFindExpression[] {f};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            // The series type comes from the imported Charting.Series namespace.
            get { return typeof(ChartSeriesBubble); }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(ChartPanelTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // Three checks are returned; unlike the bar and area series, there is no label text
            // check, and a radius check takes the place of a size check.
            return new Type[]
                       {
                           typeof (BubbleSeriesColorVerification), typeof (BubbleSeriesTypeVerification),
                           typeof (BubbleSeriesRadiusVerification)
                       };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter is set to null and false is returned, so no action is ever
            // recorded here.
            recordedDescriptor = null;

            return false;
        }

      
    }
}
