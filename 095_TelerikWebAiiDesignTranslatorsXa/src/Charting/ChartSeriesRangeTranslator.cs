/*
 * Associates elements matched by the range tag expression with the ChartSeriesRange wrapper, under
 * ChartPanelTranslator, and offers only two verification types. The locator array is allocated on
 * first read and cached, while the parent and verification arrays are rebuilt on each request.
 * TranslateCommand always returns false with a null descriptor, so this translator contributes
 * identification and checks but no recorded actions.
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
    public class ChartSeriesRangeTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Null until the first Locators read, then the cached array.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // The null check limits construction to one time per instance; later reads share
                // the array.
                if (findExpressions == null)
                {
                    // Matches the tag value range; the range bar and spline range series use their
                    // own translators with other tag values.
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=range"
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
                return typeof(ChartSeriesRange);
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
            // Just type and dimensions checks, with no color or label text verification, in a new
            // array each call.
            return new Type[]
            {
                typeof(RangeSeriesTypeVerification),
                typeof(RangeSeriesDimensionsVerification)
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be given a value; null plus false means the command is not
            // recorded.
            recordedDescriptor = null;
            return false;
        }
    }
}
