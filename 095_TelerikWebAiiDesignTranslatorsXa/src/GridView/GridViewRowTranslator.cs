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
  /// Translator for GridViewRow
  /// </summary>
  public class GridViewRowTranslator : RadControlActionTranslatorBase, IVerificationProvider
  {
    /// <summary>
    /// Built once on first access and reused for every later lookup.
    /// </summary>
    private IFindExpression[] findExpressions;

    /// <summary>
    /// Locator of the GridViewRow element
    /// </summary>
    public override IFindExpression[] Locators
    {
      get
      {
        if (this.findExpressions == null)
        {
          // Matches by XAML tag base, so derived row types are found too.
          XamlFindExpression findExpressionRadEditor = new XamlFindExpression("XamlTagBase=gridviewrow");

          this.findExpressions = new XamlFindExpression[] { findExpressionRadEditor };
        }

        return this.findExpressions;
      }
    }

    /// <summary>
    /// System.Type of the element representing the GridViewRow
    /// </summary>
    public override System.Type ControlType
    {
      get
      {
        return typeof(IGridViewRow);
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
        return "GridViewRow";
      }
    }

    /// <summary>
    /// Parent RadControl translator elements required to resolve the translator 
    /// </summary>
    public override Type[] ParentLocators
    {
      get
      {
        // Rows can sit under the grid or under either virtualizing panel, so all three parents
        // must be listed. If one is dropped, rows hosted by that panel stop resolving.
        return new Type[] {
          typeof(GridView.GridViewTranslator), typeof(GridViewVirtualizingPanelTranslator), typeof(TreeListViewVirtualizingPanelTranslator) 
        };
      }
    }

    #region IVerificationProvider members
    /// <summary>
    /// Query the provider for a collection of verification descriptors supported by its translator
    /// </summary>
    /// <returns>An array of <see cref="ArtOfTest.Common.Design.Translation.Descriptors.IVerificationDescriptor"/> instances representing the verifications supported.</returns>
    public Type[] GetVerifications()
    {
      // Index and state checks are the only verifications offered for rows.
      return new Type[] { 
        typeof(RowIntegerPropertyVerification),
        typeof(RowIsOrIsNotVerification),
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
      // Row clicks are never recorded as steps; only the verifications above are offered.
      recordedDescriptor = null;
      return false;
    }
    #endregion
  }
}
