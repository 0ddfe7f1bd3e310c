/*
 * Describes x-axis labels to the recording and verification tooling. Elements tagged axislabel2d
 * are matched only when an axisx2d element sits at the hierarchy offset in the constraint, which
 * ties the generic label tag to the x axis. They are mapped to ChartXAxisLabel and located under
 * the x-axis translator. They are offered color and text verifications, and captured commands are
 * never recorded.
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
    public class ChartXAxisLabelTranslator : RadControlActionTranslatorBase, IVerificationProvider
{
    /// <summary>
    /// Cache for Locators. It is filled once, with the axis constraint already attached.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Gets the find expressions to locate this control.
    /// </summary>
    public override IFindExpression[] Locators
    {
        get
        {
          // The build runs only while the field is null, so the constraint is added exactly once
          // per translator instance.
          if (this.findExpressions == null)
          {

            // Default find expression for the control.
            XamlFindExpression fex = new XamlFindExpression("XamlTagBase=axislabel2d");

            // Require the x axis five levels up.
            fex.AddHierarchyConstraint(new HierarchyConstraint(new XamlFindExpression("XamlTagBase=axisx2d"), new int[] { -5 }));

            // The array is assigned only after the constraint is in place, so the cached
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
            return typeof(ChartXAxisLabel);
        }
    }

    /// <summary>
    /// Gets the native parent type
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // Each read allocates a new array naming the x-axis translator as the parent.
        return new Type[] {
                                 typeof(ChartXAxisTranslator)
                             };
      }
    }

    public Type[] GetVerifications()
    {
        // Two checks are returned, color before text.
        return new Type[]{ typeof(XAxisLabelColorVerification),
            typeof(XAxisLabelTextVerification)
        };
    }

    public override bool TranslateCommand(ArtOfTest.WebAii.Silverlight.FrameworkElement translatorLocatorElement, ArtOfTest.WebAii.Design.Translation.Silverlight.XamlCapturedCommand command, out ArtOfTest.Common.Design.Extensibility.Descriptors.ActionDescriptor recordedDescriptor)
    {
        // The out parameter must be assigned, and returning false means no recorded descriptor
        // results.
        recordedDescriptor = null;
        return false;
    }
}
}
