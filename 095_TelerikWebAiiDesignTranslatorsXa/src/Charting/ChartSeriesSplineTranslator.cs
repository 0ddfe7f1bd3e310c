/*
 * Binds elements matched by the spline tag expression to the ChartSeriesSpline wrapper, under
 * ChartPanelTranslator as the direct parent, and lists three verification types. Locators builds
 * its array once and caches it in a field, while ParentLocators and GetVerifications return newly
 * created arrays. TranslateCommand never produces a recorded action, so the class only finds the
 * series and offers verifications for it.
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
    public class ChartSeriesSplineTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        #region Locators

        /// <summary>
        /// Lazily filled cache for Locators; null until first read.
        /// </summary>
        private IFindExpression[] findExpressions;

        public override IFindExpression[] Locators
        {
            get
            {
                // Only the first read constructs the array, so all later readers share one
                // instance.
                if (findExpressions == null)
                {
                    // Matches the tag value spline; spline area and spline range elements are
                    // bound by their own translators with other tag values.
                    findExpressions = new XamlFindExpression[]
                    {
                        new XamlFindExpression
                        ( 
                            "XamlTagBase=spline"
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
                return typeof(ChartSeriesSpline);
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
            // Label text, type and start/end point property verifications, the same set the spline
            // area translator offers, in a new array per call.
            return new Type[]
            {
                typeof(SplineSeriesLabelTextVerification),
                typeof(SplineSeriesTypeVerification),
                typeof(SplineSeriesStartEndPointPropertyVerification),
            };
        }

        #endregion
        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter must be set before return; null with false records nothing.
            recordedDescriptor = null;
            return false;
        }
    }
}
