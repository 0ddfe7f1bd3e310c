/*
 * Describes stacked line series to the recording and verification tooling. Elements tagged
 * stackedline are matched, mapped to ChartSeriesStackedLine and located under the chart panel
 * translator. The series is offered color, series-type and label-text verifications.
 * TranslateCommand declines every command, so this series yields checks but no recorded actions.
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
    public class ChartSeriesStackedLineTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Lazily filled cache for Locators, which is null until first access.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
            // Only the tag is matched here, and no hierarchy constraint is attached, unlike the
            // step line locator.
            return findExpressions ??
                   (findExpressions = new[]{new XamlFindExpression("XamlTagBase=stackedline")});
        }
    }

    /// <summary>
    /// Gets the control type.
    /// </summary>
    public override Type ControlType
    {
        get
        {
            return typeof(ChartSeriesStackedLine);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // A fresh one-element array is returned on each read instead of being cached as Locators
        // does.
        return new Type[] {
                                 typeof(ChartPanelTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // These are three entries, one fewer than stacked bar, because no dimensions check is
        // included.
        return new Type[]{typeof(StackedLineSeriesColorVerification),
                          typeof(StackedLineSeriesTypeVerification),
                          typeof(StackedLineSeriesLabelTextVerification)
                          };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // The out value must be set before returning false. No descriptor is produced for any
        // command.
        recordedDescriptor = null;
        return false;
    }
}
}
