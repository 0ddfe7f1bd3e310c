/*
 * Describes the chart title to the recording and verification tooling. Elements tagged charttitle
 * are matched and mapped to ChartTitle. They are located under the chart translator and offered a
 * single text verification. Captured commands are always declined, so the title yields a check but
 * no recorded actions.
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
    public class ChartTitleTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Cache for Locators, which stays null until the getter first runs.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
            // On the first read this builds and stores a single charttitle expression. Later reads
            // return the same array.
            return findExpressions ??
                   (findExpressions = new[]{new XamlFindExpression("XamlTagBase=charttitle")});
        }
    }

    /// <summary>
    /// Gets the control type.
    /// </summary>
    public override Type ControlType
    {
        get
        {
            return typeof(ChartTitle);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // The chart translator is the parent here, the same parent used by the legend, so the
        // title is resolved directly within the chart.
        return new Type[] {
                                 typeof(ChartTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // A one-entry array is returned, so the title text is the only verification offered.
        return new Type[]{typeof(ChartTitleTextVerification)
                          };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // The out parameter is cleared and false is returned, so no descriptor is created.
        recordedDescriptor = null;
        return false;
    }
}
}
