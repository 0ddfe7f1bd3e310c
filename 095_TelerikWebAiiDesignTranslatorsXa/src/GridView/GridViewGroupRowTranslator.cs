namespace Telerik.WebAii.Design.Translators.Xaml.GridView
{
  using System;

  using ArtOfTest.Common;
  using ArtOfTest.Common.Design.Extensibility;
  using ArtOfTest.Common.Design.Extensibility.Descriptors;
  using ArtOfTest.WebAii.Controls.Xaml.Silverlight;
  using ArtOfTest.WebAii.Design.Translation.Silverlight;
  using ArtOfTest.WebAii.Silverlight;

  using Telerik.WebAii.Controls.Xaml;
  using Telerik.WebAii.Design.Translators.Xaml.Common;

  /// <summary>
  /// Translator for GridViewGroupRow
  /// </summary>
  public class GridViewGroupRowTranslator : RadControlActionTranslatorBase, IVerificationProvider
  {
    /// <summary>
    /// Built once on first access and reused for every later lookup.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Locator of the GridViewGroupRow element
    /// </summary>
    public override IFindExpression[] Locators
    {
      get
      {
        // Lazy creation without a lock; a race only builds an equal array twice.
        if (this.findExpressions == null)
        {
          // Matches by XAML tag base, so subclassed group rows are located as well.
          XamlFindExpression findExpressionRadEditor = new XamlFindExpression("XamlTagBase=gridviewgrouprow");

          this.findExpressions = new XamlFindExpression[] { findExpressionRadEditor };
        }

        return this.findExpressions;
      }
    }

    /// <summary>
    /// System.Type of the element representing the GridViewGroupRow
    /// </summary>
    public override System.Type ControlType
    {
      get
      {
        return typeof(IGridViewGroupRow);
      }
    }

    /// <summary>
    /// Name of the RadControl translator
    /// </summary>
    /// <remarks>
    /// Title that will be shown in the Control Map dialogs
    /// </remarks>
    public override string Name
    {
      get
      {
        return "GridViewGroupRow";
      }
    }

    /// <summary>
    /// Parent RadControl translator elements required to resolve the translator 
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // A group row resolves only beneath an element found by the grid translator.
        return new Type[] { typeof(GridView.GridViewTranslator) };
      }
    }

    #region IVerificationProvider members
    /// <summary>
    /// Query the provider for a collection of verification descriptors supported by its translator
    /// </summary>
    /// <returns>An array of <see cref="ArtOfTest.Common.Design.Translation.Descriptors.IVerificationDescriptor"/> instances representing the verifications supported.</returns>
    public Type[] GetVerifications()
    {
      // The count and index checks and the expanded-state check are the only verifications offered
      // for group rows.
      return new Type[] { 
        typeof(GroupRowIntegerPropertyVerification),
        typeof(GroupRowIsOrIsNotVerification),
      };
    }
    #endregion
    #region ITranslator members
    /// <summary>
    /// Identify a captured command and generate an ActionDescriptor representing it
    /// </summary>
    /// <param name="translatorLocatorElement">The type of DomElement for which this translator was registered.</param>
    /// <param name="command">The captured command.</param>
    /// <param name="recordedDescriptor">The generated ActionDescriptor or null.</param>
    /// <returns>True if the action could be identified, false otherwise.</returns>
    public override bool TranslateCommand(FrameworkElement translatorLocatorElement, XamlCapturedCommand command, out ActionDescriptor recordedDescriptor)
    {
      // Group rows record no actions of their own; the out value is always null when false is
      // returned.
      recordedDescriptor = null;
      return false;
    }
    #endregion
  }
}
