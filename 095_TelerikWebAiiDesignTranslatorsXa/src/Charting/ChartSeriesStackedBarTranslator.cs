/*
 * Describes stacked bar series to the recording and verification tooling. Elements tagged
 * stackedbar are matched, mapped to ChartSeriesStackedBar and located under the chart panel
 * translator. The series is offered four verification types, covering color, series type,
 * dimensions and label text. Captured commands are never translated into recorded steps.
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
    public class ChartSeriesStackedBarTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Holds the cached locator array, which stays null until Locators is first read.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
            // On the first read this builds and stores a single stackedbar expression. Later reads
            // skip construction because the field is no longer null.
            return findExpressions ??
                   (findExpressions = new[]{new XamlFindExpression("XamlTagBase=stackedbar")});
        }
    }

    /// <summary>
    /// Gets the control type.
    /// </summary>
    public override Type ControlType
    {
        get
        {
            return typeof(ChartSeriesStackedBar);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // The chart panel translator is the parent shared by every series translator in these
        // files, so all series are resolved within the panel.
        return new Type[] {
                                 typeof(ChartPanelTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // Unlike the other series translators here, this list includes a dimensions check
        // alongside color, type and label text.
        return new Type[]{typeof(StackedBarSeriesColorVerification),
                          typeof(StackedBarSeriesTypeVerification),
                          typeof(StackedBarSeriesDimensionsVerification),
                          typeof(StackedBarSeriesLabelTextVerification)
                          };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // Null and false together report that this translator does not handle the command.
        recordedDescriptor = null;
        return false;
    }
}
}
