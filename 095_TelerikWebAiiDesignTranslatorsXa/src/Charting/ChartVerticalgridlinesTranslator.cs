/*
 * Describes vertical grid lines to the recording and verification tooling. Elements tagged
 * verticalgridline2d are matched, mapped to ChartVerticalGridLines and located under the chart
 * area translator. They are offered a single color verification. Captured commands are never
 * turned into recorded steps.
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
    public class ChartVerticalGridlinesTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Holds the locator array after the first read of Locators.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
          // The explicit null check builds the array once. No hierarchy constraint is attached,
          // unlike the step line and x-axis label locators.
          if (this.findExpressions == null)
          {
            XamlFindExpression fex = new XamlFindExpression("XamlTagBase=verticalgridline2d");
            // Storing the array here means later reads return this same instance.
            this.findExpressions = new XamlFindExpression[] { fex };
          }
          return this.findExpressions;
        }
    }

    /// <summary>
    /// Gets the control type.
    /// </summary>
    public override Type ControlType
    {
        get
        {
            return typeof(ChartVerticalGridLines);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // The chart area translator is the parent here, rather than the chart panel used by the
        // series translators.
        return new Type[] {
                                 typeof(ChartAreaTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // Only the grid line color is offered for verification.
        return new Type[]{typeof(VerticalGridlineColorVerification)
                          };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // The out value is set to null and false is returned, so no step is recorded.
        recordedDescriptor = null;
        return false;
    }
}
}
