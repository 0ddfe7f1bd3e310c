/*
 * Locates scatter items, tag base 'scatteritem', under scatter sparklines only, and offers color
 * and dimensions verifications for them. It uses the same control type as
 * SparklineIndicatorItemTranslator and differs from it in tag and parent locator. TranslateCommand
 * turns no captured command into an action.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Sparklines
{
    public class SparklineScatterItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The array is built on the first read and returned unchanged afterward.
                if (findExpressions == null)
                {
                    XamlFindExpression xfel = new XamlFindExpression("XamlTagBase=scatteritem");
                    findExpressions = new XamlFindExpression[] { xfel };
                }

                return findExpressions;
            }
        }

        public override Type ControlType
        {
            get { return typeof(RadSparklineIndicatorItem); }
        }

        public override Type[] ParentLocators
        {
            get
            {
                // ScatterSparklineTranslator is the only parent, unlike the area and linear
                // parents of the indicator item translator.
                return new Type[] { typeof(ScatterSparklineTranslator) };
            }
        }

        public Type[] GetVerifications()
        {
            return new Type[] { 
                typeof(ScatterItemColorVerification),
                typeof(ScatterItemDimensionsVerification)
            };
        }

        public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
        {
            // Nothing is recorded: every command gets false and a null descriptor.
            recordedDescriptor = null;
            return false;
        }
    }
}
