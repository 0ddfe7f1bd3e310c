/*
 * Describes StackedSplineArea100 series to the recording and verification tooling. Elements tagged
 * stackedsplinearea100 are matched, mapped to ChartSeriesStackedSplineArea100 and located under
 * the chart panel translator. They are offered label-text, series-type and start/end point
 * property verifications. No captured command is turned into a recorded step, so this translator
 * only locates the series and lists its checks.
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
    public class ChartSeriesStackedSplineArea100Translator : RadControlActionTranslatorBase, IVerificationProvider
    {
        /// <summary>
        /// Cache for Locators. It is assigned once on the first read and reused afterwards.
        /// </summary>
        private IFindExpression[] findExpressions;

        /// <summary>
        /// Gets the find expressions to locate this control.
        /// </summary>
        public override IFindExpression[] Locators
        {
            get
            {
                // The expression is built on the first read only, and it matches elements whose
                // XamlTagBase is stackedsplinearea100.
                return findExpressions ??
                       (findExpressions = new[] { new XamlFindExpression("XamlTagBase=stackedsplinearea100") });
            }
        }

        /// <summary>
        /// Gets the control type.
        /// </summary>
        public override Type ControlType
        {
            get
            {
                return typeof(ChartSeriesStackedSplineArea100);
            }
        }

        /// <summary>
        /// Gets the native parent type
        /// </summary>
        public override Type[] ParentLocators
        {
            get
            {
                // A new array is returned on each read, and the chart panel translator is the only
                // parent type given.
                return new Type[] {
                                 typeof(ChartPanelTranslator)
                             };
            }
        }

        public Type[] GetVerifications()
        {
            // Unlike the stacked bar and stacked line lists, this list has no color check. Its
            // third entry verifies start and end point properties.
            return new Type[]{typeof(StackedSplineArea100SeriesLabelTextVerification),
                          typeof(StackedSplineArea100SeriesTypeVerification),
                          typeof(StackedSplineArea100SeriesStartEndPointPropertyVerification) 
                          };
        }

        public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
        {
            // Null plus false means this translator never yields a recorded descriptor.
            recordedDescriptor = null;
            return false;
        }
    }
}
