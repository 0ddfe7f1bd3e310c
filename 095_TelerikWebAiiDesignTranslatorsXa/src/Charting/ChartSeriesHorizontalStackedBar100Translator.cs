/*
 * Associates elements found by the horizontalstackedbar100 tag expression with the
 * ChartSeriesHorizontalStackedBar100 wrapper, places it under ChartPanelTranslator, and supplies
 * four verification types. The find-expression array is allocated on the first Locators read and
 * reused afterwards, while ParentLocators and GetVerifications return newly built arrays. No
 * command captured during recording is converted into an action descriptor, so the translator only
 * identifies the series and offers checks for it.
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
    public class ChartSeriesHorizontalStackedBar100Translator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Cached locator array; null only before the first Locators read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Allocation happens just once because later reads find the field already set and
                // return the same instance.
                if (findExpressions == null)
                {
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=horizontalstackedbar100"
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
                return typeof(ChartSeriesHorizontalStackedBar100);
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
            // Color, type, dimensions and label text verifications, returned as a new array on
            // each call.
            return new Type[]
            {
                typeof(HorizontalStackedBar100SeriesColorVerification),
                typeof(HorizontalStackedBar100SeriesTypeVerification),
                typeof(HorizontalStackedBar100SeriesDimensionsVerification),
                typeof(HorizontalStackedBar100SeriesLabelTextVerification),
            };
        }

        #endregion

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter needs a value before return; null with false means the command is
            // left unrecorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
