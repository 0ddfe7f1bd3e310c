/*
 * Lets the recorder find horizontal grid lines inside a chart area and offers a horizontal
 * gridline color check, while recording no actions. Locators matches the horizontalgridline2d tag
 * and builds that single expression on its first read, then caches it. ParentLocators names
 * ChartAreaTranslator, and TranslateCommand declines every command with a null descriptor.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.Translation.Silverlight;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;

    public class ChartHorizontalGridlinesTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// A lazily filled cache for Locators that stays null until the first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f =
                        new XamlFindExpression("XamlTagBase=horizontalgridline2d");
                    this.findExpressions = new XamlFindExpression[] {f};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Xaml.ChartHorizontalGridLines); }
        }

        public override Type[] ParentLocators
        {
            // Places this translator under the chart area translator, which in turn names the
            // chart translator as its parent.
            get { return new Type[] { typeof(ChartAreaTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(HorizontalGridlineColorVerification) };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter is assigned before returning false, because C# requires it on
            // every path.
            recordedDescriptor = null;

            return false;
        }

       
    }
}
