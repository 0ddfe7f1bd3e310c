/*
 * Describes the chart legend to the recording and verification tooling. Elements tagged
 * chartlegend are matched and mapped to ChartLegend, and they are nested under the chart
 * translator. The legend is offered a header-text check and an items-count check. Every captured
 * command is declined, so the legend contributes verifications but no recorded actions.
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
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    public class ChartLegendTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Built lazily by Locators. Once set, the same instance is returned on every later read.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
            // The right-hand side runs only while the field is null. Afterwards the stored single
            // chartlegend expression is returned directly.
            return findExpressions ??
                   (findExpressions = new[]{new XamlFindExpression("XamlTagBase=chartlegend")});
        }
    }

    /// <summary>
    /// Gets the control type.
    /// </summary>
    public override Type ControlType
    {
        get
        {
            return typeof(ChartLegend);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // The chart translator is named as parent here. ChartLegendItemTranslator in turn names
        // this type as its parent, which forms a chart, legend, legend item chain.
        return new Type[] {
                                 typeof(ChartTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // The two entries cover the header text and the number of items in the legend.
        return new Type[]
        {
            typeof(LegendHeaderTextVerification),
            typeof(LegendItemsCountVerification)
        };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // Assigning null satisfies the out contract, and false means no descriptor was produced.
        recordedDescriptor = null;
        return false;
    }
}
}
