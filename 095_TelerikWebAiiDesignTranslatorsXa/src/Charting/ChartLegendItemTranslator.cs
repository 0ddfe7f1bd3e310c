/*
 * Describes chart legend items to the recording and verification tooling. Elements whose
 * XamlTagBase is chartlegenditem are matched and mapped to the ChartLegendItem control type. They
 * are located under the legend translator and offered a color check and a text check. No captured
 * command on a legend item is ever turned into a recorded step.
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
    public class ChartLegendItemTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Cache for Locators. It stays null until the getter first runs, then holds the same
    /// one-element array for the life of the instance.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
            // The ??= pattern builds the array only on the first read, so two reads return the
            // identical array instance.
            return findExpressions ??
                   (findExpressions = new[]{new XamlFindExpression("XamlTagBase=chartlegenditem")});
        }
    }

    /// <summary>
    /// Gets the control type.
    /// </summary>
    public override Type ControlType
    {
        get
        {
            return typeof(ChartLegendItem);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // A new array is built on every read rather than cached as in Locators, so each caller
        // gets its own copy.
        return new Type[] {
                                 typeof(ChartLegendTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // Two verification types are returned in this order, color first and then text.
        return new Type[]
        {
            typeof(LegendItemColorVerification),
            typeof(LegendItemTextVerification)   
        };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // The out parameter must be assigned before returning. Null together with false reports
        // that this translator produced no descriptor for the command.
        recordedDescriptor = null;
        return false;
    }
}
}
