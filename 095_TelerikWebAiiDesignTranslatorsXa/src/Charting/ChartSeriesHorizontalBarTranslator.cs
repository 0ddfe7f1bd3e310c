/*
 * Maps elements found by the horizontalbar tag expression to the ChartSeriesHorizontalBar wrapper,
 * with ChartPanelTranslator as the sole direct parent, and lists four verification types for it.
 * The locator array is created once on first access and reused, whereas ParentLocators and
 * GetVerifications allocate new arrays per call. No captured command is translated into an action,
 * so the class serves element identification and verification only.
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
    public class ChartSeriesHorizontalBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Cache for Locators; null means the array has not been built yet.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Only the first read allocates; each later read returns this same instance, so
                // its contents are shared by every caller.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=horizontalbar"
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
                // The wrapper type this translator stands for, distinct from the ones returned by
                // the horizontal range bar and horizontal stacked bar translators.
                return typeof(ChartSeriesHorizontalBar);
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
            // Color, dimensions, type and label text verifications, in that order, in a new array
            // each time.
            return new Type[]
            {
                typeof(HorizontalBarSeriesColorVerification),
                typeof(HorizontalBarSeriesDimensionsVerification),
                typeof(HorizontalBarSeriesTypeVerification),
                typeof(HorizontalBarSeriesLabelTextVerification)
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The language requires the out parameter to be assigned before return; null plus
            // false signals that nothing was recorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
