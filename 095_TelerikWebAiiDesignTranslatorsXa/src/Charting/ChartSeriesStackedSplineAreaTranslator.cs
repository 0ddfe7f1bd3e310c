/*
 * Describes stacked spline area series to the recording and verification tooling. Elements tagged
 * stackedsplinearea are matched, mapped to ChartSeriesStackedSplineArea and located under the
 * chart panel translator. They are offered label-text, series-type and start/end point property
 * verifications. Captured commands are always declined, so the series supports verification but
 * produces no recorded actions.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Charting;
using Telerik.WebAii.Controls.Xaml.Charting;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class ChartSeriesStackedSplineAreaTranslator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Backing field for Locators, which stays null until the getter first runs.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the find expressions to locate this control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The ?? assignment creates the single stackedsplinearea expression on the first
                // read. Every later read returns that same array.
                return findExpressions ??
                       (findExpressions = new[] { new XamlFindExpression("XamlTagBase=stackedsplinearea") });
            }
        }

        /// <summary>
        /// Gets the control type.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(ChartSeriesStackedSplineArea);
            }
        }

        /// <summary>
        /// Gets the native parent type
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // A one-element array naming the chart panel translator is built fresh on each
                // read.
                return new Type[] {
                                 typeof(ChartPanelTranslator)
                             };
            }
        }

        public Type[] GetVerifications()
        {
            // The checks mirror the StackedSplineArea100 list entry for entry: label text, series
            // type, then start and end point properties.
            return new Type[]{typeof(StackedSplineAreaSeriesLabelTextVerification),
                          typeof(StackedSplineAreaSeriesTypeVerification),
                          typeof(StackedSplineAreaSeriesStartEndPointPropertyVerification) 
                          };
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // The out parameter is cleared and false is returned, so no command is recorded
            // through this translator.
            recordedDescriptor = null;
            return false;
        }
    }
}
