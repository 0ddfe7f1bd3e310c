/*
 * Lets the recorder find chart area elements inside a chart and offers a series item label count
 * check on them, while recording no actions. Locators builds one find expression on the chartarea
 * tag the first time it is read and caches it. ParentLocators names ChartTranslator as the
 * enclosing translator, and TranslateCommand declines every captured command.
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

    public class ChartAreaTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Stays null until Locators first runs; after that, the same cached array is returned on
        /// every read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                if (this.findExpressions == null)
                {
                    XamlFindExpression f =
                        new XamlFindExpression("XamlTagBase=chartarea");
                    this.findExpressions = new XamlFindExpression[] {f};
                }

                return this.findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(Telerik.WebAii.Controls.Xaml.ChartArea); }
        }

        public override Type[] ParentLocators
        {
            // A new one-element array is built on each read.
            get { return new Type[] { typeof(ChartTranslator) }; }
        }

        public Type[] GetVerifications()
        {
            return new Type[] { typeof(SeriesItemLabelCountVerification) };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be assigned even when the command is declined, so it is set
            // to null, and false reports that no descriptor was produced.
            recordedDescriptor = null;

            return false;
        }

      
    }
}
