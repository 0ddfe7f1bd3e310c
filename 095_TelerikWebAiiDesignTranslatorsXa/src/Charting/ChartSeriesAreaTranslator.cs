/*
 * Lets the recorder find area series elements inside the chart panel and offers color, label text,
 * type and start/end point checks for them, while recording no actions. Locators matches the area
 * tag through one expression that is built on its first read and then cached. ParentLocators names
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

    public class ChartSeriesAreaTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// A cache for Locators, filled on the first read and kept afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f =
                        new XamlFindExpression("XamlTagBase=area");
                    this.findExpressions = new XamlFindExpression[] {f};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            // ChartSeriesArea comes from the imported Charting.Series namespace, unlike the chart
            // area types, which are written out with Telerik.WebAii.Controls.Xaml.
            get { return typeof(ChartSeriesArea); }
        }

        public override Type[] ParentLocators
        {
            get { return new Type[] { typeof(ChartPanelTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            // Returns four verification types; each entry is a Type, not an instance.
            return new Type[]
                       {
                           typeof (AreaSeriesColorVerification), typeof (AreaSeriesLabelTextVerification),
                           typeof (AreaSeriesTypeVerification), typeof (AreaSeriesStartEndPointPropertyVerification)
                       };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The required out parameter is assigned before false reports that nothing was
            // recorded.
            recordedDescriptor = null;

            return false;
        }

      

    }
}
