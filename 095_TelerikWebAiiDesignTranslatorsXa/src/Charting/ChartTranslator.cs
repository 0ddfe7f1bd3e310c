/*
 * Describes the chart itself to the recording and verification tooling. Elements tagged radchart
 * are matched and mapped to RadChart. The title and legend translators name this type as their
 * parent. The chart offers no verifications of its own and declines every captured command.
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
    public class ChartTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Lazily built cache for Locators, which is null until the first read.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
            // The radchart expression is created once, and every later read returns the stored
            // array.
            return findExpressions ??
                   (findExpressions = new[]{new XamlFindExpression("XamlTagBase=radchart")});
        }
    }

    /// <summary>
    /// Gets the control type.
    /// </summary>
    public override Type ControlType
    {
        get
        {
            // No ParentLocators override appears in this class, so whatever the base class
            // supplies applies to the chart.
            return typeof(RadChart);
        }
    }

    public Type[] GetVerifications()
    {
        // A zero-length array is returned rather than null, so callers that iterate it simply find
        // no verifications.
        return new Type[]{};
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // Null and false together report that the command was not translated here.
        recordedDescriptor = null;
        return false;
    }
}
}
