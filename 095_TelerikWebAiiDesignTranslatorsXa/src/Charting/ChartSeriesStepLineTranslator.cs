/*
 * Describes step line series to the recording and verification tooling. Elements tagged stepline
 * are matched only when a steplineseries element sits at the hierarchy offset given in the
 * constraint. They are mapped to ChartSeriesStepLine and located under the chart panel translator.
 * They are offered color, series-type and label-text verifications, and captured commands are
 * never turned into recorded steps.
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
    public class ChartSeriesStepLineTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Cache for Locators. It is filled once, with the hierarchy constraint already attached.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
          // Construction runs only while the field is null. Later reads return the cached array
          // and skip rebuilding the constraint.
          if (this.findExpressions == null)
          {

            // Default find expression for the control.
            XamlFindExpression fex = new XamlFindExpression("XamlTagBase=stepline");

            // Require the step line series four levels up.
            fex.AddHierarchyConstraint(new HierarchyConstraint(new XamlFindExpression("XamlTagBase=steplineseries"), new int[] { -4 }));

            // The array is stored only after the constraint has been added, so the cached
            // expression always carries it.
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
            return typeof(ChartSeriesStepLine);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // A new one-element array is returned on each read, naming the chart panel translator as
        // parent.
        return new Type[] {
                                 typeof(ChartPanelTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // Three checks are listed, with color first, then series type and label text.
        return new Type[]{typeof(StepLineSeriesColorVerification),
                          typeof(StepLineSeriesTypeVerification),
                          typeof(StepLineSeriesLabelTextVerification)
                          };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // Null plus false means no descriptor is produced for any captured command.
        recordedDescriptor = null;
        return false;
    }
}
}
