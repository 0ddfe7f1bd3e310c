/*
 * Maps elements found by the rangebar tag expression to the ChartSeriesRangeBar wrapper, names
 * ChartPanelTranslator as its direct parent, and exposes four verification types. The
 * find-expression array is built once on first access and reused afterwards, while ParentLocators
 * and GetVerifications build a new array on every call. No captured command is ever translated, so
 * recording yields no actions from this class; it only locates the series and offers checks.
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
    public class ChartSeriesRangeBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Caches the locator array; remains null until Locators is read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Only the first read allocates, so every caller after that receives the same
                // array object.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=rangebar"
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
                // The vertical range bar wrapper, as opposed to the one bound by the horizontal
                // range bar translator.
                return typeof(ChartSeriesRangeBar);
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
            // Color, label text, type and dimensions verifications, in that order, freshly
            // allocated each time.
            return new Type[]
            {
                typeof(RangeBarSeriesColorVerification),
                typeof(RangeBarSeriesLabelTextVerification),
                typeof(RangeBarSeriesTypeVerification),
                typeof(RangeBarSeriesDimensionsVerification)
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Assigning the out parameter is mandatory; null with false records nothing for the
            // command.
            recordedDescriptor = null;
            return false;
        }
    }
}
