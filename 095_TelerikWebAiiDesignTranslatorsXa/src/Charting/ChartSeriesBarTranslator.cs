/*
 * Lets the recorder find bar series elements inside the chart panel and offers color, label text,
 * type and dimension checks for them, while recording no actions. Locators matches the bar tag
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

    public class ChartSeriesBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Null until Locators first builds it; after that, the same array is returned on every
        /// read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f =
                        new XamlFindExpression("XamlTagBase=bar");
                    this.findExpressions = new XamlFindExpression[] {f};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            // The series type comes from the imported Charting.Series namespace.
            get { return typeof(ChartSeriesBar); }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(ChartPanelTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // Bar series get a dimensions check where area series get a start/end point check; the
            // other three checks follow the same pattern.
            return new Type[]
                       {
                           typeof (BarSeriesColorVerification), typeof (BarSeriesLabelTextVerification),
                           typeof (BarSeriesTypeVerification), typeof (BarSeriesDimensionsVerification)
                       };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Declines every captured command by leaving the descriptor null and returning false.
            recordedDescriptor = null;

            return false;
        }

      
    }
}
