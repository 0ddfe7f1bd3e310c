/*
 * Links elements matched by the horizontalstackedbar tag expression to the
 * ChartSeriesHorizontalStackedBar wrapper, registers ChartPanelTranslator as the single direct
 * parent, and returns four verification types. Its locator array is built lazily and stored,
 * whereas the parent and verification lists are new arrays each time they are requested.
 * TranslateCommand declines every captured command, so no action is recorded through this class
 * and its role is limited to finding the series and checking it.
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
    public class ChartSeriesHorizontalStackedBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Stores the locator array once built; null means Locators has not been read yet.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Creating the array only on the first read means every later caller receives the
                // very same object.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=horizontalstackedbar"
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
                // The wrapper type bound to this translator, distinct from the 100-percent
                // horizontal stacked bar wrapper.
                return typeof(ChartSeriesHorizontalStackedBar);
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
            // Color, type, dimensions and label text verifications, in that order, in a newly
            // allocated array.
            return new Type[]
            {
                typeof(HorizontalStackedBarSeriesColorVerification),
                typeof(HorizontalStackedBarSeriesTypeVerification),
                typeof(HorizontalStackedBarSeriesDimensionsVerification),
                typeof(HorizontalStackedBarSeriesLabelTextVerification)
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // An out argument must be assigned before the method exits; null and false together
            // mean nothing is recorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
