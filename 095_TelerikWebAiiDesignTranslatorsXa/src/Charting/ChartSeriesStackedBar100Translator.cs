/*
 * Links elements found by the stackedbar100 tag expression to the ChartSeriesStackedBar100
 * wrapper, registers ChartPanelTranslator as the direct parent, and offers four verification
 * types. Its locator array is built lazily on the first Locators read and kept, whereas the parent
 * and verification arrays are rebuilt on each request. TranslateCommand always reports false with
 * a null descriptor, so recording produces no actions from this translator.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using Telerik.WebAii.Controls.Xaml.Charting.Series;
using ArtOfTest.WebAii.Design.Translation.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using System.Windows;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class ChartSeriesStackedBar100Translator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Cache for the locator array; null before the first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Allocating only when null means every caller after the first shares one array
                // instance.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=stackedbar100"
                        )
                    };
                }

                return findExpressions;
            }
        }

        #endregion Locators

        #region ControlType

        public override Type ControlType
        {
            get
            {
                // The vertical 100-percent stacked bar wrapper, not the horizontal one bound by
                // the horizontal stacked bar 100 translator.
                return typeof(ChartSeriesStackedBar100);
            }
        }

        #endregion ControlType

        #region ParentLocators

        /// <summary>
        /// Specify an array listing the Locators of the direct 
        /// parents of this control.
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                return new Type[]
                {
                    typeof(ChartPanelTranslator)
                };
            } 
        } 

        #endregion ParentLocators

        #region IVerificationProvider Members

        public Type[] GetVerifications()
        {
            // Color, type, dimensions and label text verifications, in that order, in a freshly
            // built array.
            return new Type[]
            {
                typeof(StackedBar100SeriesColorVerification),
                typeof(StackedBar100SeriesTypeVerification),
                typeof(StackedBar100SeriesDimensionsVerification),
                typeof(StackedBar100SeriesLabelTextVerification),
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Assigning the out parameter is required; null plus false means nothing is recorded
            // for the command.
            recordedDescriptor = null;
            return false;
        }
    }
}
